/*
 * Carries the selected node IDs and their recording information; both are set in the constructor
 * and cannot be reassigned from outside.
 */
using System.Collections.Generic;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
  public class RecordingSetupFormEventArgs
  {
    public RecordingSetupFormEventArgs(List<int> nodes, RecordingInformation recordingInfo)
    {
      Nodes = nodes;
      RecordingInfo = recordingInfo;
    }

    public List<int> Nodes { get; private set; }

    public RecordingInformation RecordingInfo { get; private set; }
  }
}
