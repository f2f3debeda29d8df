/*
 * Carries the node IDs an override applies to. The nodes-only constructor marks it unsuccessful,
 * while the constructor taking a user marks it successful and records that user.
 */
using System.Collections.Generic;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
  public class OverrideFormEventArgs
  {
    public OverrideFormEventArgs(List<int> nodes)
    {
      Successful = false;
      Nodes = nodes;
    }

    public OverrideFormEventArgs(List<int> nodes, UserInformation user)
    {
      Successful = true;
      Nodes = nodes;
      User = user;
    }

    public List<int> Nodes {get; set;}

    public bool Successful{get;set;}

    public UserInformation User { get; set; }
  }

}
