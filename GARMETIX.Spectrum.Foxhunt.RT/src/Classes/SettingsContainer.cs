/*
 * Bundles one live node with flags for which instrument sections are shown, a direction finder
 * squelch, a second trace type, and fresh data objects for the direction finder, receiver,
 * multimeter and spectrum analyzer. All members are public fields with no logic. The constructor
 * sets only Node, so the flags start false and the squelch starts at zero.
 */
using System.Drawing.Design;
using GARMETIX.Spectrum.DFTools;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.RT.Views;
using GARMETIX.Spectrum.UI.ModifiedPropertyGrid;
using GARMETIX.Spectrum.UI.SmartList;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
  public class SettingsContainer
  {
    public bool DFShown;
    public int DFSquelch;
    public NodeObjectLive Node;
    public bool RXShown;
    public bool DMMShown;
    public bool SAShown;
    public SAHardware.TraceType Trace2Type;
    public GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware.DFData DF = new GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware.DFData();
    public GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware.RXData RX = new GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware.RXData();
    public GARMETIX.Spectrum.DFTools.DMM.Hardware.DMMData DMM = new GARMETIX.Spectrum.DFTools.DMM.Hardware.DMMData();
    public GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAData SA = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware.SAData();
    public SettingsContainer(NodeObjectLive no)
    {
      Node = no;
    }
  }
}
