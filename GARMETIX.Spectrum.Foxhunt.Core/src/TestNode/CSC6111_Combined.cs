using System;
using System.Threading;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using ProtoBuf;
using System.Linq;
namespace GARMETIX.Spectrum.Foxhunt.Core.TestNode {
/// <summary>
/// Simulated field node. It listens on a port and sends GPS, DF and SA readings from fake
/// instruments on three staggered timers.
/// </summary>
public class FoxhuntTestNode {
/// <summary>
/// The angles are read on every DF tick, so a change takes effect on the next DF send.
/// </summary>
public double Latitude;public double Longitude;public double AngleOfAttack;
public double AngleDeviation;private readonly Timer Timer1;private readonly Timer Timer2;
private readonly Timer Timer3;private readonly int UpdateRate;
private static int RandomSeed=10;private FakeDirectionFinder DF;private FakeGPS GPS;
private NodeInterface Interface;private FakeSpectrumAnalyzer SA;
public FoxhuntTestNode(int port,double lat,double lng,double angleOfAttack,double angleDeviation,int updateRateMS) {
Latitude=lat;Longitude=lng;AngleOfAttack=angleOfAttack;AngleDeviation=angleDeviation;UpdateRate=updateRateMS;
GPS=new FakeGPS(Latitude,Longitude,0);
// Because the seed is static and post-incremented, each node built in this process gets its own
// seed: 10, 11, 12 and so on.
DF=new FakeDirectionFinder(118.0,"AM","MS1000",RandomSeed++);
SA=new FakeSpectrumAnalyzer(118.0,.02,0.000020,0);
// No receiver is passed, so RX is null on this node. RX_ commands and the RX part of SB throw, and
// the catch in MessageReceivedEvent absorbs the exception.
Interface=new NodeInterface(port,Latitude,Longitude,DF,SA,GPS,null);
Interface.StartListeningForConnections();
// The three timers share one period but start 0, 330 and 660 ms apart. This spreads the GPS, DF
// and SA sends across the period so they do not fire together.
Timer1=new Timer(TimerTick1,null,0,UpdateRate);
Timer2=new Timer(TimerTick2,null,330,UpdateRate);
// Enabled is set only after the timers exist. A tick that runs before this assignment sees false
// and sends nothing.
Timer3=new Timer(TimerTick3,null,660,UpdateRate);Enabled=true;
}
/// <summary>
/// Setting this to false pauses all three sends while the timers keep running.
/// </summary>
public bool Enabled {get;set;}
/// <summary>
/// The timers are not stopped here. Later ticks still call the send methods, and any exception they
/// raise is swallowed in the tick handlers.
/// </summary>
public void Close() {Interface.CloseNode();}
/// <summary>
/// Exceptions are swallowed so a failed send does not escape a thread-pool timer callback, where an
/// unhandled exception ends the process.
/// </summary>
public void TimerTick1(object state) {try {if(Enabled) {Interface.SendGPSData(this,GPS.GetDataObject());}} catch {} }
public void TimerTick2(object state) {try {if(Enabled) {Interface.SendDFData(this,DF.GetDataObject(AngleOfAttack,AngleDeviation,60,5));}} catch {} }
public void TimerTick3(object state) {try {if(Enabled) {Interface.SendSAData(this,SA.GetDataObject());}} catch {} }
}
}
namespace GARMETIX.Spectrum.Foxhunt.Core.TestNode {
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using System.IO;
/// <summary>
/// Bridges the fake instruments and the network connection. It serializes readings with
/// protobuf-net and applies tuning commands received from the client.
/// </summary>
internal class NodeInterface {
private readonly FakeGPS GPS;private FakeDirectionFinder DF;private double Latitude;private double Longitude;
private NetNode Connection=new NetNode();private FakeRadioReceiver RX;private FakeSpectrumAnalyzer SA;
public NodeInterface(int port,double lat,double lng,FakeDirectionFinder df,FakeSpectrumAnalyzer sa,FakeGPS gps,FakeRadioReceiver rx) {
// Constructor for test node that uses fake simulated instruments
Connection.Port=port;Latitude=lat;Longitude=lng;DF=df;SA=sa;GPS=gps;RX=rx;
// Initialize the Net Connection
Connection.MessageReceived-=MessageReceivedEvent;Connection.MessageReceived+=MessageReceivedEvent;
Connection.NodeStatusChanged-=NodeStatusChangedEvent;Connection.NodeStatusChanged+=NodeStatusChangedEvent;
}
public void CloseNode() {Connection.CloseConnection(false);}
public void StartListeningForConnections() {Connection.StartListening();}
/// <summary>
/// The first argument of SendChatMessage tags the payload type. Here 1 = SA data, 2 = DF data, 3 =
/// GPS, 9 = RX data, 12 = SA alert and 255 = handshake. The client must use the same numbers.
/// </summary>
internal void SendDFData(object sender,DFData d) {MemoryStream stream=new MemoryStream();Serializer.Serialize(stream,d);Connection.SendChatMessage(MessageHeader.DFData,stream.ToArray());}
internal void SendGPSData(object sender,GPSData d) {MemoryStream stream=new MemoryStream();Serializer.Serialize(stream,d);Connection.SendChatMessage(MessageHeader.GPSData,stream.ToArray());}
/// <summary>
/// The client requests this with "Handshake". The reply reports this node's position and the
/// simulated instrument types.
/// </summary>
internal void SendHandshake() {
// Populate the Handshake Object that will be sent to the client
var ShData=new NetHandshake{ProgramState="Connected",SpectrumAnalyzerType="Sim SA",DirectionFinderType="Sim DF",GPSType="Sim GPS",Version="Sim 1.0",
CodeConformance="Sim 1.0",Latitude=Latitude,Longitude=Longitude,AudioSamplesPerSecond=0
};
// Serialize the handshake object and send it to the client
MemoryStream stream=new MemoryStream();Serializer.Serialize(stream,ShData);Connection.SendChatMessage(MessageHeader.Handshake,stream.ToArray());
}
internal void SendRXData(object sender,RXData d) {MemoryStream stream=new MemoryStream();Serializer.Serialize(stream,d);Connection.SendChatMessage(MessageHeader.RXData,stream.ToArray());}
internal void SendSAAlert(object sender,string alert) {MemoryStream stream=new MemoryStream();Serializer.Serialize(stream,alert);Connection.SendChatMessage(MessageHeader.SAAlert,stream.ToArray());}
internal void SendSAData(object sender,SAData d) {MemoryStream stream=new MemoryStream();Serializer.Serialize(stream,d);Connection.SendChatMessage(MessageHeader.SAData,stream.ToArray());}
private void MessageReceivedEvent(ByteMessageEventArgs e) {
// extract the message object from the event args
var stream=new MemoryStream(e.Message.ToArray());stream.SetLength(e.Length);
// Add All Known Handlers
try {
NetChatMessage command=Serializer.Deserialize<NetChatMessage>(stream);
// Unknown message names match no case and are ignored. A missing or malformed value surfaces as an
// exception that the outer catch swallows.
switch (command.Message) {
// ------------------[ Sim node commands ]-----------------------------
case "Handshake":
// Client Handshake Request
SendHandshake();break;
case "SA_CF":
// Change SA Center Frequency
SA.CenterFreq=command.ValDouble;
break;
case "SA_SF":
// Change SA Span Frequency
SA.Span=command.ValDouble;
break;
case "SA_RBW":
// Change SA RBW
SA.RBW=command.ValDouble;
break;
case "SA_PU":
// Change SA Power Units
SA.Units=command.ValString;
break;
case "SA_RL":
// Change SA Reference Level
SA.RefLevel=command.ValInt;
break;
case "SA_ATT":
// Change SA Attenuation
SA.Attenuation=command.ValInt;
break;
case "SA_PA":
// Change SA Pre Amp
SA.PreAmp=command.ValBool;
break;
case "SA_TT":
// Change SA Trace Type
SA.TraceType=command.ValString;
break;
case "SA_DM":
// Change SA Detection Mode
SA.DetectionMode=command.ValString;
break;
case "DF_F":
// Change DF Frequency
DF.CenterFreq=command.ValDouble;
break;
case "DF_RM":
// Change DF Receiver Mode
DF.ReceiverMode=command.ValString;
break;
case "DF_IT":
// Change DF Integration Time
DF.IntegrationTime=command.ValString;
break;
case "DF_AO":
// Change Antenna Orientation
DF.AntennaOrientation=command.ValString;
break;
case "RX_F":
// Change RX Frequency
RX.CenterFreq=command.ValDouble;
break;
case "RX_RM":
// Change RX Mode
RX.ReceiverMode=command.ValString;
break;
case "RX_BW":
// Change RX Bandwidth
RX.Bandwidth=command.ValString;
break;
case "RX_SQ":
// Change RX RF squelch setting
RX.RFSquelchSetting=command.ValInt;
break;
// Fields are applied in order, DF then SA then RX. If one assignment throws, the earlier ones stay
// applied and the rest are skipped. RX bandwidth and squelch are not in the bundle and keep their
// values.
case "SB":
// Apply a settings bundle received over the Net Connection
// DF settings
DF.CenterFreq=command.ValSettingsBundle.dfCenterFreq;
DF.ReceiverMode=command.ValSettingsBundle.dfReceiverMode;
DF.IntegrationTime=command.ValSettingsBundle.dfIntegrationTime;
DF.AntennaOrientation=command.ValSettingsBundle.dfAntennaOrientation;
// SA settings
SA.CenterFreq=command.ValSettingsBundle.saCenterFreq;
SA.Span=command.ValSettingsBundle.saSpan;
SA.RBW=command.ValSettingsBundle.saRBW;
SA.Units=command.ValSettingsBundle.saUnits;
SA.RefLevel=command.ValSettingsBundle.saRefLevel;
SA.Attenuation=command.ValSettingsBundle.saAttenuation;
SA.PreAmp=command.ValSettingsBundle.saPreAmp;
SA.TraceType=command.ValSettingsBundle.saTraceType;
SA.DetectionMode=command.ValSettingsBundle.saDetectionMode;
// RX settings
RX.CenterFreq=command.ValSettingsBundle.rxFrequency;
RX.ReceiverMode=command.ValSettingsBundle.rxReceiverMode;
break;
}
} catch {}
}
private void NodeStatusChangedEvent(StatusUpdateEventArgs e) {
}
}
}
namespace GARMETIX.Spectrum.Foxhunt.Core.SplashScreen {
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Microsoft.VisualBasic.ApplicationServices;
public class SplashLoader:WindowsFormsApplicationBase {
private readonly Action<Action<int>,Action<string>> doWork;private readonly Form form;private SplashScreen splash;
/// <summary>
/// The chained constructor first builds a splash without a subtitle. This body then replaces it
/// with one that carries SubTitle, so only the second instance is used.
/// </summary>
public SplashLoader(Form ApplicationForm,string VersionNumber,string SubTitle,Action<Action<int>,Action<string>> WorkAction):this(ApplicationForm,VersionNumber,WorkAction) {
form=ApplicationForm;splash=new SplashScreen(VersionNumber){SubTitle=SubTitle};doWork=WorkAction;
}
public SplashLoader(Form ApplicationForm,string VersionNumber,Action<Action<int>,Action<string>> WorkAction) {
form=ApplicationForm;splash=new SplashScreen(VersionNumber);doWork=WorkAction;
}
protected override void OnCreateMainForm() {
// The splash screen is created before this runs, so it stays visible while doWork executes.
// MainForm is assigned only after doWork returns, which means an exception in doWork leaves no
// main form.
doWork(value => splash.Progress=value,value=>splash.Status=value);MainForm=form;
}
/// <summary>
/// TopMost keeps the splash above other windows during loading.
/// </summary>
protected override void OnCreateSplashScreen() {SplashScreen=splash;SplashScreen.TopMost=true;}
}
}
namespace GARMETIX.Spectrum.Foxhunt.Core.Properties {
using System;
/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class Resources {
private static global::System.Resources.ResourceManager resourceMan;
private static global::System.Globalization.CultureInfo resourceCulture;
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
internal Resources() {
}
/// <summary>
/// Returns the cached ResourceManager instance used by this class.
/// </summary>
[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
internal static global::System.Resources.ResourceManager ResourceManager {
get {
// The manager is created on first use and cached for all later lookups.
if (object.ReferenceEquals(resourceMan, null)) {
global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GARMETIX.Spectrum.Foxhunt.Core.Properties.Resources", typeof(Resources).Assembly);
resourceMan = temp;
}
return resourceMan;
}
}
/// <summary>
/// Overrides the current thread's CurrentUICulture property for all
/// resource lookups using this strongly typed resource class.
/// </summary>
[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
internal static global::System.Globalization.CultureInfo Culture {
get {
return resourceCulture;
}
set {
resourceCulture = value;
}
}
/// <summary>
/// Looks up a localized resource of type System.Byte[].
/// </summary>
internal static byte[] AppDeleter {
get {
// A null resourceCulture makes the lookup use the current thread's CurrentUICulture. A missing
// resource name yields null.
object obj = ResourceManager.GetObject("AppDeleter", resourceCulture);
return ((byte[])(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap arrow {
get {
object obj = ResourceManager.GetObject("arrow", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap ButtonBackDown {
get {
object obj = ResourceManager.GetObject("ButtonBackDown", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap ButtonBackUp {
get {
object obj = ResourceManager.GetObject("ButtonBackUp", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap ButtonFFDown {
get {
object obj = ResourceManager.GetObject("ButtonFFDown", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap ButtonFFUp {
get {
object obj = ResourceManager.GetObject("ButtonFFUp", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap ButtonForwardDown {
get {
object obj = ResourceManager.GetObject("ButtonForwardDown", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap ButtonForwardUp {
get {
object obj = ResourceManager.GetObject("ButtonForwardUp", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap ButtonPauseDown {
get {
object obj = ResourceManager.GetObject("ButtonPauseDown", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap ButtonPauseUp {
get {
object obj = ResourceManager.GetObject("ButtonPauseUp", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap ButtonPlayDown {
get {
object obj = ResourceManager.GetObject("ButtonPlayDown", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap ButtonPlayUp {
get {
object obj = ResourceManager.GetObject("ButtonPlayUp", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap ButtonSave {
get {
object obj = ResourceManager.GetObject("ButtonSave", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap GARMETIXSpectr {
get {
object obj = ResourceManager.GetObject("GARMETIXSpectr", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap GARMETIXSpectr_Logo {
get {
object obj = ResourceManager.GetObject("GARMETIXSpectr_Logo", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap GARMETIXSpectr_Text {
get {
object obj = ResourceManager.GetObject("GARMETIXSpectr_Text", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap FOXHUNT_LOGO {
get {
object obj = ResourceManager.GetObject("FOXHUNT_LOGO", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap foxhuntMesh {
get {
object obj = ResourceManager.GetObject("foxhuntMesh", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap LogoGARMETIX {
get {
object obj = ResourceManager.GetObject("LogoGARMETIX", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap LogoFoxhunt {
get {
object obj = ResourceManager.GetObject("LogoFoxhunt", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap LogoLoaderBlack {
get {
object obj = ResourceManager.GetObject("LogoLoaderBlack", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap LogoLoaderWhite {
get {
object obj = ResourceManager.GetObject("LogoLoaderWhite", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap LogoSplash {
get {
object obj = ResourceManager.GetObject("LogoSplash", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap specEngLettering {
get {
object obj = ResourceManager.GetObject("specEngLettering", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
/// <summary>
/// Looks up a localized resource of type System.Drawing.Bitmap.
/// </summary>
internal static System.Drawing.Bitmap specEngLogoWhite {
get {
object obj = ResourceManager.GetObject("specEngLogoWhite", resourceCulture);
return ((System.Drawing.Bitmap)(obj));
}
}
}
}
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface {
using System.Timers;
using System.ComponentModel;
public class FastForwardKeeper {
public System.ComponentModel.BackgroundWorker FFBackgroundWorker=new System.ComponentModel.BackgroundWorker();
public System.Timers.Timer FFTimer=new System.Timers.Timer();
/// <summary>
/// MapUpdateInterval is in milliseconds. System.Timers.Timer rejects values of zero or less with an
/// ArgumentException.
/// </summary>
public FastForwardKeeper(int MapUpdateInterval) {FFTimer.Interval=MapUpdateInterval;}
/// <summary>
/// This is true from RunWorkerAsync until the worker's work completes.
/// </summary>
public bool Working {get {return FFBackgroundWorker.IsBusy;}}
}
public class PlaybackEventArgs {
public PlaybackEventArgs(PlaybackAction action) {Action=action;}
/// <summary>
/// With the one-argument constructor, Position stays 0.
/// </summary>
public PlaybackEventArgs(PlaybackAction action,Int64 position) {Action=action;Position=position;}
public PlaybackAction Action{get;set;}
public Int64 Position{get;set;}
}
public class PlaybackViewEventArgs {
/// <summary>
/// PerformHardSearch and HideDFMessage are passed through unchanged for the receiver of this event
/// to act on.
/// </summary>
public PlaybackViewEventArgs(Int64 CurrentPosition,bool HideDFMessage,bool PerformHardSearch) {this.CurrentPosition=CurrentPosition;this.HideDFMessage=HideDFMessage;this.PerformHardSearch=PerformHardSearch;}
public Int64 CurrentPosition{get;set;}
public bool HideDFMessage{get;set;}
public bool PerformHardSearch{get;set;}
}
}
