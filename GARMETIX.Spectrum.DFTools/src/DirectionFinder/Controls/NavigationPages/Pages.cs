/*
 * Builds each page of the side panel from the ButtonPage helpers. LayOutRows names a page after
 * its class, and those class names are what the page argument of Button must match for navigation
 * to work. Buttons, toggles and choices fill the even rows of the table; the odd rows are fixed
 * 5-pixel gaps. The receiver, mode, bandwidth and video gain pages share base classes and differ
 * only in a "Dial" or "Map" prefix and a back target, so the compass and the map each get their
 * own chain of pages. The internal fields let owners set a button's checked state, visibility or
 * text.
 */
using System;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.NavigationPages
{
    // The pages ButtonPanel lists (MapGMFData and MapGPSData have files of their own). Each
    // button raises the key the compass and map Event_PageChanged handlers switch on; "NONE" goes
    // with a change of page.

    #region Compass (Dial) pages

    internal class DialMain : ButtonPage
    {
        internal NFCButton button0, button1, button2, button3;

        public DialMain()
        {
            // Six rows, although only four are used, so buttons keep the height they have on the
            // other pages: (330 − 5·5) / 6 ≈ 50.8 px per row.
            LayOutRows(6);
            // "NONE" goes to the handlers first, then the panel switches to DialReceiverMain.
            button0 = Button(0, "Receiver", "NONE", "DialReceiverMain");
            button1 = Button(1, "Clear Histogram", "Clear Histogram");
            button2 = Button(2, "Compass Mode", "Compass Mode");
            button3 = Button(3, "Debug", "NONE", "DialDebug");
        }
    }

    internal class DialDebug : ButtonPage
    {
        internal NFCCheckedBox button0, button1, button2;
        internal NFCButton button5;

        public DialDebug()
        {
            LayOutRows(6);
            // On and off send the same key, so the key alone doesn't say the new state; the
            // toggle's Checked does.
            button0 = Toggle(0, "Bearing Stats", "BEARING STATS", "BEARING STATS");
            button1 = Toggle(1, "Debug String", "DEBUG STRING", "DEBUG STRING");
            button2 = Toggle(2, "Modulate Indicator", "Modulate Indicator", "Modulate Indicator");
            // Row 5 is the last of six, so Back sits at the bottom and rows 3 and 4 stay empty.
            button5 = Button(5, "Back", "NONE", "DialMain");
        }
    }

    /// <summary>
    /// Receiver settings; the gain row shows only with ShowGainSettings.
    /// </summary>
    internal class ReceiverMainPage : ButtonPage
    {
        internal NFCButton button0, button1, button3, button4, button5, button6, button7;
        internal NFCCheckedBox button2;

        /// <summary>
        /// prefix builds the child page names, e.g. "Dial" + "ReceiverMode" gives
        /// "DialReceiverMode"; back names the page that the Back button returns to.
        /// </summary>
        protected ReceiverMainPage(string prefix, string back)
        {
            // Eight rows: (330 − 7·5) / 8 ≈ 36.9 px each.
            LayOutRows(8);
            button0 = Button(0, "Frequency", "Frequency");
            button1 = Button(1, "Mode / BW", "NONE", prefix + "ReceiverMode");
            button2 = Toggle(2, "RX ATT", "RX ATT", "RX ATT");
            button3 = Button(3, "Squelch", "Signal Squelch");
            button4 = Button(4, "Integration Time", "Integration Time");
            button5 = Button(5, "Antenna Orientation", "Antenna Orientation");
            button6 = Button(6, "Video Gain", "NONE", prefix + "VideoGain");
            button7 = Button(7, "Back", "NONE", back);
        }

        /// <summary>
        /// Hides only the Video Gain button; its percent row keeps its share of the height, so a
        /// blank gap stays above Back.
        /// </summary>
        public bool ShowGainSettings
        {
            get { return button6.Visible; }
            set { button6.Visible = value; }
        }
    }

    internal class DialReceiverMain : ReceiverMainPage
    {
        public DialReceiverMain() : base("Dial", "DialMain") { }
    }

    internal class MapHardwareMain : ReceiverMainPage
    {
        public MapHardwareMain() : base("Map", "MapMain") { }
    }

    internal class ReceiverModePage : ButtonPage
    {
        internal NFCCheckedBox button0, button1, button2, button3;
        internal NFCButton button4, button5;

        protected ReceiverModePage(string prefix, string back)
        {
            LayOutRows(6);
            // The four modes form one group, so checking one unchecks the other three; Bandwidth
            // and Back are plain buttons outside the group.
            button0 = Choice(0, "AM", "ReceiverMode AM");
            button1 = Choice(1, "CW", "ReceiverMode CW");
            button2 = Choice(2, "FM Narrow", "ReceiverMode FMN");
            button3 = Choice(3, "FM Wide", "ReceiverMode FMW");
            // Always opens the first bandwidth page, e.g. "MapBandwidth1".
            button4 = Button(4, "Bandwidth", "NONE", prefix + "Bandwidth1");
            button5 = Button(5, "Back", "NONE", back);
        }
    }

    internal class DialReceiverMode : ReceiverModePage
    {
        public DialReceiverMode() : base("Dial", "DialReceiverMain") { }
    }

    internal class MapReceiverMode : ReceiverModePage
    {
        public MapReceiverMode() : base("Map", "MapHardwareMain") { }
    }

    /// <summary>
    /// Four bandwidths; the two pages together hold 1 kHz to 200 kHz.
    /// </summary>
    internal class BandwidthPage : ButtonPage
    {
        internal NFCCheckedBox button0, button1, button2, button3;
        internal NFCButton button4, button5;

        /// <summary>
        /// Only kHz[0] to kHz[3] are read, so the array needs at least four entries. For 5 the text
        /// is "5 kHz" and the key is "BW 5kHz", with no space before the unit.
        /// </summary>
        protected BandwidthPage(int[] kHz, string otherText, string other, string back)
        {
            LayOutRows(6);
            NFCCheckedBox[] boxes = new NFCCheckedBox[4];
            // The group list belongs to each page instance, so a choice on one bandwidth page
            // never unchecks a choice on the other.
            for (int i = 0; i < 4; i++)
                boxes[i] = Choice(i, kHz[i].ToString() + " kHz", "BW " + kHz[i].ToString() + "kHz");
            button0 = boxes[0]; button1 = boxes[1]; button2 = boxes[2]; button3 = boxes[3];
            button4 = Button(4, otherText, "NONE", other);
            button5 = Button(5, "Back", "NONE", back);
        }
    }

    internal class DialBandwidth1 : BandwidthPage
    {
        /// <summary>
        /// More and Less swap between the two pages of a pair; both pages return to the same mode
        /// page.
        /// </summary>
        public DialBandwidth1() : base(new[] { 1, 2, 5, 10 }, "More", "DialBandwidth2", "DialReceiverMode") { }
    }

    internal class DialBandwidth2 : BandwidthPage
    {
        public DialBandwidth2() : base(new[] { 20, 50, 100, 200 }, "Less", "DialBandwidth1", "DialReceiverMode") { }
    }

    internal class MapBandwidth1 : BandwidthPage
    {
        public MapBandwidth1() : base(new[] { 1, 2, 5, 10 }, "More", "MapBandwidth2", "MapReceiverMode") { }
    }

    internal class MapBandwidth2 : BandwidthPage
    {
        public MapBandwidth2() : base(new[] { 20, 50, 100, 200 }, "Less", "MapBandwidth1", "MapReceiverMode") { }
    }

    internal class VideoGainPage : ButtonPage
    {
        internal NFCButton button0, button1, button2, button5;

        protected VideoGainPage(string back)
        {
            LayOutRows(6);
            // Sends a key on each press; this page keeps no gain value of its own.
            button0 = Button(0, "Gain +1", "GAIN +1");
            button1 = Button(1, "Gain -1", "GAIN -1");
            button2 = Button(2, "VATN", "VATN");
            button5 = Button(5, "Back", "NONE", back);
        }
    }

    internal class DialVideoGain : VideoGainPage
    {
        public DialVideoGain() : base("DialReceiverMain") { }
    }

    internal class MapVideoGain : VideoGainPage
    {
        public MapVideoGain() : base("MapHardwareMain") { }
    }

    #endregion

    #region Map pages

    internal class MapMain : ButtonPage
    {
        internal NFCButton button0, button1, button2, button5;

        public MapMain()
        {
            LayOutRows(6);
            button0 = Button(0, "Receiver", "NONE", "MapHardwareMain");
            button1 = Button(1, "Map Info", "NONE", "MapInformationMain");
            button2 = Button(2, "Source Detection", "NONE", "MapSourceDetectionMain");
            // The text names the view a press switches to, and is the key itself.
            button5 = Button(5, "Satellite View", null);
            // Text is read when the click happens, so whatever text the owner has set by then is
            // the key that gets sent.
            button5.Click += (s, e) => OnInputButtonPressed(new System.ComponentModel.PropertyChangedEventArgs(button5.Text));
        }
    }

    internal class MapSourceDetectionMain : ButtonPage
    {
        internal NFCButton button0, button1, button2, button3, button4, button5;

        public MapSourceDetectionMain()
        {
            LayOutRows(6);
            // Start/Stop and Known Source/Cancel Known Source: the map sets the text to the action
            // a press takes.
            button0 = Button(0, "Start", null);
            // The key follows the current text, e.g. "Start" sends "SD Start" and "Stop" sends "SD
            // Stop".
            button0.Click += (s, e) => OnInputButtonPressed(new System.ComponentModel.PropertyChangedEventArgs("SD " + button0.Text));
            button1 = Button(1, "Clear", "SD Clear");
            button2 = Button(2, "Reset", "SD Reset");
            button3 = Button(3, "Known Source", null);
            // Any text other than "Known Source" sends "SD Stop Known Source".
            button3.Click += (s, e) => OnInputButtonPressed(new System.ComponentModel.PropertyChangedEventArgs(
                button3.Text == "Known Source" ? "SD Known Source" : "SD Stop Known Source"));
            button4 = Button(4, "Settings", "NONE", "MapSourceDetectionSettings");
            button5 = Button(5, "Back", "NONE", "MapMain");
        }
    }

    internal class MapSourceDetectionSettings : ButtonPage
    {
        internal NFCButton button0, button1, button5;

        public MapSourceDetectionSettings()
        {
            LayOutRows(6);
            button0 = Button(0, "Search Area", "NONE", "MapSearchAreaSize");
            button1 = Button(1, "Colorization", "NONE", "MapColorizationPercentage");
            button5 = Button(5, "Back", "NONE", "MapSourceDetectionMain");
        }
    }

    internal class MapSearchAreaSize : ButtonPage
    {
        internal NFCCheckedBox button0, button1, button2, button3, button4;
        internal NFCButton button5;

        public MapSearchAreaSize()
        {
            LayOutRows(6);
            // Five exclusive area choices; only the clicked one stays checked, and its key carries
            // the area figure.
            button0 = Choice(0, "25 km²", "Search 25");
            button1 = Choice(1, "100 km²", "Search 100");
            button2 = Choice(2, "225 km²", "Search 225");
            button3 = Choice(3, "400 km²", "Search 400");
            button4 = Choice(4, "1600 km²", "Search 1600");
            button5 = Button(5, "Back", "NONE", "MapSourceDetectionSettings");
        }
    }

    internal class MapColorizationPercentage : ButtonPage
    {
        internal NFCCheckedBox button0, button1, button2, button3, button4;
        internal NFCButton button5;

        public MapColorizationPercentage()
        {
            LayOutRows(6);
            // Keys follow the text, e.g. "70%" sends "Color 70%".
            button0 = Choice(0, "50%", "Color 50%");
            button1 = Choice(1, "60%", "Color 60%");
            button2 = Choice(2, "70%", "Color 70%");
            button3 = Choice(3, "80%", "Color 80%");
            button4 = Choice(4, "90%", "Color 90%");
            button5 = Button(5, "Back", "NONE", "MapSourceDetectionSettings");
        }
    }

    internal class MapInformationMain : ButtonPage
    {
        internal NFCButton button0, button1, button2, button4, button5;
        internal NFCCheckedBox button3;

        public MapInformationMain()
        {
            LayOutRows(6);
            // This button both raises a key and changes page. Button raises the key first, so
            // handlers get "CALVEFEN Data" before MapGMFData is shown.
            button0 = Button(0, "GMF Data", "CALVEFEN Data", "MapGMFData");
            button1 = Button(1, "Markers", "NONE", "MapMarkers");
            button2 = Button(2, "GPS", "NONE", "MapGPSData");
            // Unlike the debug toggles, this one has two keys: "Measure Distance" when it becomes
            // checked and "Stop Measure Distance" when it is unchecked.
            button3 = Toggle(3, "Measure Distance", "Measure Distance", "Stop Measure Distance");
            button4 = Button(4, "Pre-Fetch", "Pre-Fetch");
            button5 = Button(5, "Back", "NONE", "MapMain");
        }
    }

    internal class MapMarkers : ButtonPage
    {
        internal NFCButton button0, button1, button2, button3, button4, button5;

        public MapMarkers()
        {
            LayOutRows(6);
            button0 = Button(0, "New Marker", "Marker New");
            button1 = Button(1, "Clear Markers", "Marker Clear");
            button2 = Button(2, "Export", "Marker Export");
            button3 = Button(3, "Import", "Marker Import");
            // This key has no "Marker " prefix, unlike the four buttons above it.
            button4 = Button(4, "KML Markers", "KML Markers");
            button5 = Button(5, "Back", "NONE", "MapInformationMain");
        }
    }

    internal class MapGPSModes : ButtonPage
    {
        internal NFCCheckedBox button0, button1, button2;
        internal NFCButton button5;

        public MapGPSModes()
        {
            LayOutRows(6);
            // Keys don't always repeat the text: "DDD MM SS.ss" sends "GPS DDD MM SSss", without
            // the dot, and handlers must match it exactly.
            button0 = Choice(0, "DDD MM SS.ss", "GPS DDD MM SSss");
            button1 = Choice(1, "DDD MM.mmmm", "GPS DDD MM.mmmm");
            button2 = Choice(2, "DDD.dddd", "GPS DDD.dddd");
            // Back returns to MapGPSData.
            button5 = Button(5, "Back", "NONE", "MapGPSData");
        }
    }

    #endregion
}
