/*
 * These tests run the real main window against FoxhuntTestNode simulators on loopback ports,
 * adding nodes the way Add New Node adds them. Node finds a free port and starts a simulator that
 * reports a bearing toward Target. Start clears the static node list, builds and shows the window,
 * creates the node data set, connects each port, and pumps messages until every node has SA data,
 * a placed marker and a DF bearing. Each test installs the pump context, then closes its
 * simulators and restores the context in finally.
 */
using System;
using System.Threading;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;
using GARMETIX.Spectrum.Foxhunt.Core.TestNode;
using GARMETIX.Spectrum.Foxhunt.RT;
using GARMETIX.Spectrum.Foxhunt.RT.Classes;
using GARMETIX.Spectrum.Tests.FoxhuntCore;
using GMap.NET;
using Xunit;

namespace GARMETIX.Spectrum.Tests.LiveNode
{
    /// <summary>
    /// The main window with simulated nodes (Foxhunt.Core's test node) on loopback, added as Add New Node adds them.
    /// </summary>
    [Collection("FoxhuntRT windows")]
    public class LiveNodeTests
    {
        /// <summary>
        /// Static is included because NodeObjects is a static field of FoxhuntRTMain.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;
        /// <summary>
        /// The point every simulated node aims its bearing at.
        /// </summary>
        private static readonly PointLatLng Target = new PointLatLng(38.75, -77.00);

        // A node that listens on the first free data port from 'first' (NetClient takes ports up to 32767 only).
        private static FoxhuntTestNode Node(int first, double lat, double lng, out int port)
        {
            // Ports are tried upward from first. port is the out parameter, so the caller receives
            // the port that worked.
            for (port = first; ; port++)
            {
                TcpListener probe = new TcpListener(IPAddress.Any, port);
                try
                {
                    probe.Start();
                    probe.Stop();
                    // The bearing is computed from the node's position to Target, so all nodes
                    // point at the same place.
                    return new FoxhuntTestNode(port, lat, lng, new GMapRFIMarker(Target).GetBearing(lat, lng), 0, 200);
                }
                catch (SocketException) when (port < first + 20)
                {
                }
            }
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Methods are looked up by name only on FoxhuntRTMain, so the name must not be
            // overloaded.
            return typeof(FoxhuntRTMain).GetMethod(method, Private).Invoke(target, args);
        }

        private static FoxhuntRTMain Start(params int[] ports)
        {
            // The node list is static and outlives each window, so it is cleared before nodes from
            // earlier tests are counted.
            IList nodes = (IList)typeof(FoxhuntRTMain).GetField("NodeObjects", Private).GetValue(null);
            nodes.Clear();
            FoxhuntRTMain main = new FoxhuntRTMain();
            main.Application_LoadingWorker(p => { }, s => { });
            main.Show();
            Call(main, "NodeDataView_CreateDataSet");
            foreach (int port in ports)
                Call(main, "Node_Connection_Connect", "127.0.0.1", port, port, port, "Node " + port, false, 0);
            // A latitude of 0 and a bearing of double.MinValue mean no position or bearing has
            // arrived yet. 20 is the limit passed to Pump.
            PlaybackTests.Pump(() => nodes.Cast<NodeObjectLive>().All(n => n.SettingsHelper.LastSA != null && n.MapInterface.Marker.Position.Lat != 0
                && n.MapInterface.CurrentDF.RelativeBearing != double.MinValue), 20);
            return main;
        }

        /// <summary>
        /// Add New Node: the link connects, the handshake fills the node row, the node's frames reach its panels and
        /// its map marker, and a frequency entered in the settings grid goes to the node and comes back in its data.
        /// </summary>
        [Fact]
        public void NodeLinkHandshakesFillsThePanelsAndSendsASettingChange()
        {
            FoxhuntTestNode sim = Node(9621, 38.80, -77.05, out int port);
            SynchronizationContext runner = PlaybackTests.UsePumpContext();
            try
            {
                using (FoxhuntRTMain main = Start(port))
                {
                    // Only one node was connected, so it is at index 0.
                    NodeObjectLive node = (NodeObjectLive)((IList)typeof(FoxhuntRTMain).GetField("NodeObjects", Private).GetValue(null))[0];
                    Assert.Equal("Connected", node.DataSetRow["Connection Status"]);
                    Assert.Equal("Sim DF", node.DataSetRow["DF Type"]);
                    Assert.Equal("Sim 1.0", node.DataSetRow["Software Version"]);
                    Assert.Equal(new PointLatLng(38.80, -77.05), node.MapInterface.Marker.Position);
                    // Target lies south-east of this node, so the bearing is near 142, compared to
                    // whole degrees.
                    Assert.Equal(142.0, node.MapInterface.CurrentDF.RelativeBearing, 0);
                    Assert.Equal(118.0, node.SettingsHelper.LastDF.CenterFreq);

                    ((NodeSettingsLive)node.SettingsHelper).dfFrequency = "120.5";
                    PlaybackTests.Pump(() => node.SettingsHelper.LastDF.CenterFreq == 120.5, 10);
                    Assert.Equal(120.5, node.SettingsHelper.LastDF.CenterFreq);
                    Assert.Equal("Good", node.DataSetRow["DF Status"]);
                    // All node links are disconnected while the window is still open, before it is
                    // disposed.
                    Call(main, "Menu_File_DisconnectFromAllNodes_Click", null, EventArgs.Empty);
                }
            }
            finally
            {
                sim.Close();
                PlaybackTests.RestoreContext(runner);
            }
        }

        /// <summary>
        /// View: Zoom And Center To Nodes centres the map between two live nodes; Zoom In and Zoom Out step the zoom by one.
        /// </summary>
        [Fact]
        public void ViewMenuCentresTheMapBetweenTheNodesAndStepsTheZoom()
        {
            int[] ports = new int[2];
            // Both searches start at 9621, so the second gets a different port only if the first
            // simulator already holds its own.
            FoxhuntTestNode[] sims = { Node(9621, 38.80, -77.05, out ports[0]), Node(9621, 38.70, -76.95, out ports[1]) };
            SynchronizationContext runner = PlaybackTests.UsePumpContext();
            try
            {
                using (FoxhuntRTMain main = Start(ports))
                {
                    DirectionFinderMap map = (DirectionFinderMap)typeof(FoxhuntRTMain).GetField("ControlMap", Private).GetValue(main);
                    Call(main, "Menu_View_ZoomAndCenterToNodes_Click", null, EventArgs.Empty);
                    // The nodes at (38.80, -77.05) and (38.70, -76.95) have their midpoint at
                    // (38.75, -77.00), which is Target, compared to 6 digits.
                    Assert.Equal(Target.Lat, map.MapPosition.Lat, 6);
                    Assert.Equal(Target.Lng, map.MapPosition.Lng, 6);
                    double zoom = map.MapZoomLevel;
                    Call(main, "Menu_View_ZoomIn_Click", null, EventArgs.Empty);
                    // One Zoom In raises the level by 1, and the two Zoom Outs after it leave it 1
                    // below the start.
                    Assert.Equal(zoom + 1, map.MapZoomLevel);
                    Call(main, "Menu_View_ZoomOut_Click", null, EventArgs.Empty);
                    Call(main, "Menu_View_ZoomOut_Click", null, EventArgs.Empty);
                    Assert.Equal(zoom - 1, map.MapZoomLevel);
                    Call(main, "Menu_File_DisconnectFromAllNodes_Click", null, EventArgs.Empty);
                }
            }
            finally
            {
                foreach (FoxhuntTestNode sim in sims)
                    sim.Close();
                PlaybackTests.RestoreContext(runner);
            }
        }

        /// <summary>
        /// Source Detection > Start with three live nodes aimed at one place: the multisite heat map the 2 s plotter
        /// draws is lit where their bearings cross and dark at the nodes.
        /// </summary>
        [Fact]
        public void ThreeLiveNodesLightTheHeatMapWhereTheirBearingsCross()
        {
            int[] ports = new int[3];
            // The three nodes sit around Target on different sides, so their bearings cross near
            // it.
            FoxhuntTestNode[] sims = { Node(9621, 38.80, -77.05, out ports[0]), Node(9621, 38.70, -77.04, out ports[1]), Node(9621, 38.76, -76.92, out ports[2]) };
            SynchronizationContext runner = PlaybackTests.UsePumpContext();
            try
            {
                using (FoxhuntRTMain main = Start(ports))
                {
                    DirectionFinderMap map = (DirectionFinderMap)typeof(FoxhuntRTMain).GetField("ControlMap", Private).GetValue(main);
                    GMapCustomImage heat = (GMapCustomImage)typeof(DirectionFinderMap).GetField("multisiteHeatMap", Private).GetValue(map);
                    // HeatMapFraction gives the point's position as a 0 to 1 fraction of the
                    // image. Scaling by size − 1 and rounding turns it into a pixel that stays
                    // inside the bitmap.
                    Func<PointLatLng, Color> at = p =>
                    {
                        PointF f = (PointF)typeof(DirectionFinderMap).GetMethod("HeatMapFraction", Private).Invoke(map, new object[] { p });
                        Bitmap image = (Bitmap)heat.Image;
                        return image.GetPixel((int)Math.Round(f.X * (image.Width - 1)), (int)Math.Round(f.Y * (image.Height - 1)));
                    };

                    Call(main, "Menu_SourceDetection_Start_Click", null, EventArgs.Empty);
                    // The image in place before the start is kept so the wait lasts until the
                    // plotter has drawn a new one.
                    Image before = heat.Image;
                    PlaybackTests.Pump(() => heat.Image != before && at(Target).A != 0, 15);
                    Assert.NotEqual(0, at(Target).A);
                    // A node's own position has alpha 0, meaning nothing is drawn there.
                    Assert.Equal(0, at(new PointLatLng(38.80, -77.05)).A);
                    Call(main, "Menu_File_DisconnectFromAllNodes_Click", null, EventArgs.Empty);
                }
            }
            finally
            {
                foreach (FoxhuntTestNode sim in sims)
                    sim.Close();
                PlaybackTests.RestoreContext(runner);
            }
        }
    }
}
