/*
 * Builds one node's panel as a docked stack of collapsible sections (connection buttons, update,
 * recording, audio squelch, property grid, spectrum analyzer, DF compass, radio receiver,
 * multimeter) under a title header. The constructor lays out the controls, keeps the
 * NodeObjectMaster host, sets starting button and panel states, and hooks each button to a handler
 * that forwards the request to the host or one of its callbacks. Public properties expose the
 * inner controls, and the *Enabled setters expand or collapse a section and the matching top-level
 * property-grid category. Setters that touch controls switch to the UI thread through Invoke when
 * called from another thread. A grid edit sets a flag that makes the next RefreshPropertyGrid call
 * go through even while a value is being edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.RT.Classes;
using GARMETIX.Spectrum.Logging;
using GARMETIX.Spectrum.UI.ModifiedPropertyGrid;
using log4net;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
    public class NodeViewer : UserControl
    {
        /// <summary>
        /// Backing state for AudioAvailable; the setter compares against it, so repeated
        /// assignments of the same value do nothing.
        /// </summary>
        private bool _audioAvailable;
        private bool _autoLevelAvailable;
        /// <summary>
        /// Node model that every click handler forwards to; assigned once in the constructor and
        /// never null-checked before use.
        /// </summary>
        private NodeObjectMaster Host;
        /// <summary>
        /// Raised by PropertyValueChanged and cleared by RefreshPropertyGrid, so one refresh after
        /// a user edit is forced through even if the grid is still in edit mode.
        /// </summary>
        private bool RequiresUpdate;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components;

        private Panel panelHeader;
        private Label nodeTitle;
        private CollapsableUpdate    collapsableUpdate1;
        /// <summary>
        /// panel1 to panel8 are 3-pixel docked spacers placed between sections; PlaybackMode
        /// removes three of them along with their sections.
        /// </summary>
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel5;
        private Panel panel6;
        private CollapsableConnectionButtons collapsableConnectionButtons1;
        private CollapsableRecording collapsableRecording1;
        private CollapsableDF collapsableDF1;
        private CollapsableSA collapsableSA1;
        private CollapsablePropertyGrid collapsablePropertyGrid1;
        private CollapsableRX collapsableRX1;
        private Panel panel7;
        private CollapsableAudioControls collapsableAudioControls1;
        private Panel panel4;
        private CollapsableDMM collapsableDMM1;
        private Panel panel8;

        public NodeViewer(NodeObjectMaster host)
        {
            // Must run first, because every property used below reaches into the designer-created
            // sections.
            InitializeComponent();


            Host = host;


            // Both buttons start disabled, and this class never enables them again.
            DisconnectButton.Enabled = false;
            ReconnectButton.Enabled = false;


            // The backing field already defaults to false, so this assignment hits the early
            // return and leaves the stream checkbox in its designer state.
            AudioAvailable                = false;
            // These four setters expand their sections, overriding the Collapsed mode the designer
            // gives the spectrum analyzer, DF and radio receiver panels.
            SpectrumAnalyzerEnabled = true;
            DFDialEnabled           = true;
            RadioReceiverEnabled    = true;
            DMMEnabled              = true;

            // Handlers are wired here rather than in the designer code, so every handler runs
            // against the Host assigned above.
            UpdateButton.Click       += UpdateButton_Click;
            PMUButton.Click          += PMUButton_Click;
            RestartNodeButton.Click  += RestartNodeButton_Click;
            ReconnectButton.Click    += ReconnectButton_Click;
            DisconnectButton.Click   += DisconnectButton_Click;
            StreamAudioButton.Click  += StreamAudioCheckbox_Click;
            ApplyAllButton.Click     += ApplyAllButton_Click;
            AutoLevelButton.Click    += AutoLevelButton_Click;
            PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
        }

        public Button ApplyAllButton => collapsablePropertyGrid1.applyAllButton;

        public bool AudioAvailable
        {
            get => _audioAvailable;
            set
            {
                if (value == _audioAvailable)
                    return;

                _audioAvailable = value;

                // When audio goes away mid-stream, the checkbox is cleared on the UI thread and
                // the host is told to stop; the host call itself runs on whatever thread set the
                // property.
                if (!_audioAvailable && StreamAudioButton.Checked)
                {
                    if (StreamAudioButton.InvokeRequired)
                        // ReSharper disable once RedundantLambdaParameterType - must be specified as MethodInvoker.
                        StreamAudioButton.Invoke((MethodInvoker) (() => { StreamAudioButton.Checked = false; }));
                    else
                        StreamAudioButton.Checked = false;
                    Host.EndAudioStreaming(true);
                }

                // Invoke blocks until the UI thread has applied Enabled; the return keeps the line
                // below from touching the control off-thread.
                if (StreamAudioButton.InvokeRequired)
                {
                    // ReSharper disable once RedundantLambdaParameterType - must be specified as MethodInvoker.
                    StreamAudioButton.Invoke((MethodInvoker) (() => { StreamAudioButton.Enabled = _audioAvailable; }));
                    return;
                }

                StreamAudioButton.Enabled = _audioAvailable;
            }
        }

        public Media.AudioSquelch AudioSquelchControl =>
            collapsableAudioControls1.audioSquelch1;

        public bool AudioSquelchEnabled
        {
            // Write-only: squelch state is shown only through the section's title text.
            set => collapsableAudioControls1.Title =
                value ? "Audio Squelch (Enabled)" : "Audio Squelch (Disabled)";
        }

        public bool AutoLevelAvailable
        {
            get => _autoLevelAvailable;
            set
            {
                if (value == _autoLevelAvailable)
                    return;

                _autoLevelAvailable = value;

                // Same pattern as AudioAvailable: skip unchanged values, then set Enabled on the
                // UI thread.
                if (AutoLevelButton.InvokeRequired)
                {
                    // ReSharper disable once RedundantLambdaParameterType - must be specified as MethodInvoker.
                    AutoLevelButton.Invoke((MethodInvoker) (() =>
                        {
                            AutoLevelButton.Enabled = _autoLevelAvailable;
                        }
                    ));
                    return;
                }

                AutoLevelButton.Enabled = _autoLevelAvailable;
            }
        }

        public Button AutoLevelButton => collapsablePropertyGrid1.autoLevelButton;

        public Version CurrentVersion
        {
            get => collapsableUpdate1.CurrentVersion;
            set => collapsableUpdate1.CurrentVersion = value;
        }

        public DirectionFinderCompass DFDial => collapsableDF1.dfDial;

        public bool DFDialEnabled
        {
            // A section counts as enabled exactly when it is expanded.
            get => (collapsableDF1.Mode == UI.ExpandCollapseMode.Expanded);
            set
            {
                if (value)
                    collapsableDF1.Mode = UI.ExpandCollapseMode.Expanded;
                else
                    collapsableDF1.Mode = UI.ExpandCollapseMode.Collapsed;

                // Keeps the grid in step with the panel by climbing from the selected item to the
                // root and toggling one top-level category by fixed position: index 1 for the
                // spectrum analyzer, 2 for DF, 3 for the radio receiver, 4 for the multimeter.
                // With no selected item, only the panel changes.
                var temp = PropertyGrid.SelectedGridItem;
                if (temp != null)
                {
                    while (temp.Parent != null)
                        temp = temp.Parent;

                    if (temp != null && temp.GridItems != null && temp.GridItems.Count > 3)
                        temp.GridItems[2].Expanded = value;
                }
            }
        }

        public Button DisconnectButton => collapsableConnectionButtons1.disconnectButton;

        // ReSharper disable once MemberCanBePrivate.Global
        public Version LatestVersion
        {
            get => collapsableUpdate1.NewestVersion;
            set => collapsableUpdate1.NewestVersion = value;
        }

        public string NodeDescription
        {
            set
            {
                // One description feeds both the header label and the spectrum analyzer's node
                // info.
                nodeTitle.Text     = value;
                collapsableSA1.NodeInfo = value;
            }
            get => nodeTitle.Text;
        }

        public Button PMUButton => collapsableConnectionButtons1.pmuButton;

        public CustomPropertyGrid PropertyGrid => collapsablePropertyGrid1.PropertyGrid;

        public DFTools.RadioReceiver.Controls.CommReceiverControl RadioReceiver => collapsableRX1.rxControl;

        public DFTools.DMM.Controls.DMMControlFull DMM => collapsableDMM1.dmmControl;
            

        public bool RadioReceiverEnabled
        {
            get => (collapsableRX1.Mode == UI.ExpandCollapseMode.Expanded);
            set
            {
                if (value)
                    collapsableRX1.Mode = UI.ExpandCollapseMode.Expanded;
                else
                    collapsableRX1.Mode = UI.ExpandCollapseMode.Collapsed;

                var temp = PropertyGrid.SelectedGridItem;
                if (temp != null)
                {
                    while (temp.Parent != null)
                        temp = temp.Parent;

                    if (temp != null && temp.GridItems != null && temp.GridItems.Count > 4)
                        temp.GridItems[3].Expanded = value;
                }
            }
        }

        public bool DMMEnabled
        {
            get => (collapsableDMM1.Mode == UI.ExpandCollapseMode.Expanded);
            set
            {
                if (value)
                    collapsableDMM1.Mode = UI.ExpandCollapseMode.Expanded;
                else
                    collapsableDMM1.Mode = UI.ExpandCollapseMode.Collapsed;

                var temp = PropertyGrid.SelectedGridItem;
                if (temp != null)
                {
                    while (temp.Parent != null)
                        temp = temp.Parent;

                    if (temp != null && temp.GridItems != null && temp.GridItems.Count > 5)
                        temp.GridItems[4].Expanded = value;
                }
            }
        }

        public Button ReconnectButton => collapsableConnectionButtons1.reconnectButton;

        public RecordingInformation Recording
        {
            set => collapsableRecording1.Recording = value;
        }

        public bool RecordingNow
        {
            get => collapsableRecording1.RecordingNow;
            set => collapsableRecording1.RecordingNow = value;
        }

        public Button RestartNodeButton => collapsableConnectionButtons1.restartNodeButton;

        // ReSharper disable once CommentTypo
        // ReSharper disable once IdentifierTypo
        public SpectrumAnalyzerControl SpecAn => collapsableSA1.specAn;
        
         

        public bool SpectrumAnalyzerEnabled
        {
            get => (collapsableSA1.Mode == UI.ExpandCollapseMode.Expanded);
            set
            {
                if (value)
                    collapsableSA1.Mode = UI.ExpandCollapseMode.Expanded;
                else
                    collapsableSA1.Mode = UI.ExpandCollapseMode.Collapsed;

                var temp = PropertyGrid.SelectedGridItem;
                if (temp != null)
                {
                    while (temp.Parent != null)
                        temp = temp.Parent;

                    if (temp != null && temp.GridItems != null && temp.GridItems.Count > 2)
                        temp.GridItems[1].Expanded = value;
                }
            }
        }

        public CheckBox StreamAudioButton => collapsablePropertyGrid1.streamAudio;

        public UserInformation User
        {
            set => collapsableRecording1.User = value;
        }

        private Button UpdateButton => collapsableUpdate1.updateButton;

        /// <summary>
        /// Removes the connection, update and recording sections and their spacers from the layout;
        /// Controls.Remove does not dispose them, and no code here adds them back.
        /// </summary>
        public void PlaybackMode()
        {
            Controls.Remove(panel1);
            Controls.Remove(panel2);
            Controls.Remove(panel3);
            Controls.Remove(collapsableConnectionButtons1);
            Controls.Remove(collapsableUpdate1);
            Controls.Remove(collapsableRecording1);
        }

        public void PopSAIn()
        {
            collapsableSA1.PopIn();
        }


        /// <summary>
        /// Refreshes unless the user is editing a grid value; vital forces it, and a pending edit
        /// flag forces it once. Example: vital false, grid in edit mode, no pending edit means
        /// nothing happens; after a PropertyValueChanged the same call refreshes and clears the
        /// flag.
        /// </summary>
        public void RefreshPropertyGrid(bool vital)
        {
            if (RequiresUpdate || vital || !PropertyGrid.IsInEditMode())
            {
                if (RequiresUpdate)
                {
                    RequiresUpdate = false;
                }

                // Invoke needs a created handle, so before the handle exists the refresh runs
                // directly on the calling thread.
                if (PropertyGrid.IsHandleCreated && PropertyGrid.InvokeRequired)
                {
                    PropertyGrid.Invoke((MethodInvoker) (() => { PropertyGrid.Refresh(); }));
                    return;
                }

                PropertyGrid.Refresh();
            }
        }

        public void SettingsSource(object so)
        {
            // Whatever object is passed becomes the grid's subject; its properties are what
            // RefreshPropertyGrid redraws.
            PropertyGrid.SelectedObject = so;
        }

        #region Event Handlers

        private void ApplyAllButton_Click(object sender, EventArgs e)
        {
            Host.GetSettingsForAllNodes();
        }


        /// <summary>
        /// Auto level applies only to NodeObjectLive hosts; a click with any other host type does
        /// nothing.
        /// </summary>
        void AutoLevelButton_Click(object sender, EventArgs e)
        {
            // ReSharper disable once InvertIf
            if (Host is NodeObjectLive host)
            {
                if (host.Version < new Version("2.6.0.0"))
                {
                    MessageBox.Show(
                        "You must update the Foxhunt node to Version 2.6 or higher to enable the use of this feature.",
                        "Node Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                host.RequestAutoLevel();
            }
        }

        /// <summary>
        /// A connected node is disconnected through the host; otherwise the click is passed to the
        /// DisconnectAction callback, if one is set.
        /// </summary>
        private void DisconnectButton_Click(object sender, EventArgs e)
        {
            if (Host.IsConnected)
            {
                Host.DisconnectFromNode(true, true);
                return;
            }

            Host.DisconnectAction?.Invoke(Host, true);
        }

        private void PMUButton_Click(object sender, EventArgs e)
        {
        }

        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            RequiresUpdate = true;
        }

        private void ReconnectButton_Click(object sender, EventArgs e)
        {
            // The callback receives the current connection state so it can decide how to
            // reconnect.
            Host.ReconnectAction?.Invoke(Host, Host.IsConnected);
        }

        private void RestartNodeButton_Click(object sender, EventArgs e)
        {
            // The restart is requested only when the user answers Yes.
            if (DialogResult.Yes == MessageBox.Show("Restarting the Foxhunt node may take several minutes. "
                                                                + "Are you sure you want to restart the Foxhunt node?",
                                    "Are you sure?", MessageBoxButtons.YesNo))
                Host.RequestRestart();
        }

        /// <summary>
        /// CheckBox toggles Checked before raising Click, so Checked here is the new state chosen
        /// by the user.
        /// </summary>
        private void StreamAudioCheckbox_Click(object sender, EventArgs e)
        {
            if (StreamAudioButton.Checked)
            {
                // The counter is reset before streaming starts, so each new stream begins from
                // zero.
                Host.AudioResetCounter = 0;
                Host.BeginAudioStreaming();
                collapsableAudioControls1.Mode = UI.ExpandCollapseMode.Expanded;
            }
            else
            {
                Host.EndAudioStreaming(true);
                collapsableAudioControls1.Mode = UI.ExpandCollapseMode.Collapsed;
            }

            // The callback gets the host's own streaming state read after the start or stop, not
            // the checkbox value.
            Host.ListenAction?.Invoke(Host, Host.IsStreamingAudio);
        }

        private void UpdateButton_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show("Updating the Foxhunt node may take several minutes. "
                                                                + "Are you sure you want to update the Foxhunt node?",
                                    "Are you sure?", MessageBoxButtons.YesNo))
            {
                // The button stays disabled after the request; nothing in this class enables it
                // again.
                UpdateButton.Enabled = false;
                Host.RequestUpdate();
            }
        }

        #endregion

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // ReSharper disable once InvertIf
            if (disposing && components != null)
                components.Dispose();
            
            // Runs after the designer components are released, so the base class finishes the
            // control's own cleanup.
            base.Dispose(disposing);
        }

        #region Designer Code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NodeViewer));
            this.panelHeader = new System.Windows.Forms.Panel();
            this.nodeTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.collapsablePropertyGrid1 = new GARMETIX.Spectrum.Foxhunt.RT.Controls.CollapsablePropertyGrid();
            this.collapsableAudioControls1 = new GARMETIX.Spectrum.Foxhunt.RT.Controls.CollapsableAudioControls();
            this.collapsableSA1 = new GARMETIX.Spectrum.Foxhunt.RT.Controls.CollapsableSA();
            this.collapsableDF1 = new GARMETIX.Spectrum.Foxhunt.RT.Controls.CollapsableDF();
            this.collapsableRecording1 = new GARMETIX.Spectrum.Foxhunt.RT.Controls.CollapsableRecording();
            this.collapsableUpdate1 = new GARMETIX.Spectrum.Foxhunt.RT.Controls.CollapsableUpdate();
            this.collapsableConnectionButtons1 = new GARMETIX.Spectrum.Foxhunt.RT.Controls.CollapsableConnectionButtons();
            this.collapsableRX1 = new GARMETIX.Spectrum.Foxhunt.RT.Controls.CollapsableRX();
            this.collapsableDMM1 = new GARMETIX.Spectrum.Foxhunt.RT.Controls.CollapsableDMM();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
            this.panelHeader.Controls.Add(this.nodeTitle);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(386, 23);
            this.panelHeader.TabIndex = 6;
            // 
            // nodeTitle
            // 
            this.nodeTitle.AutoSize = true;
            this.nodeTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nodeTitle.Location = new System.Drawing.Point(3, 3);
            this.nodeTitle.Name = "nodeTitle";
            this.nodeTitle.Size = new System.Drawing.Size(113, 16);
            this.nodeTitle.TabIndex = 0;
            this.nodeTitle.Text = "Node/Site Title";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 72);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(386, 3);
            this.panel1.TabIndex = 8;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 96);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(386, 3);
            this.panel2.TabIndex = 9;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 120);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(386, 3);
            this.panel3.TabIndex = 10;
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 417);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(386, 3);
            this.panel5.TabIndex = 12;
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(0, 441);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(386, 3);
            this.panel6.TabIndex = 13;
            // 
            // panel7
            // 
            this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel7.Location = new System.Drawing.Point(0, 393);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(386, 3);
            this.panel7.TabIndex = 22;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 144);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(386, 3);
            this.panel4.TabIndex = 24;
            // 
            // collapsablePropertyGrid1
            // 
            this.collapsablePropertyGrid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsablePropertyGrid1.DisableExpandCollapse = true;
            this.collapsablePropertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.collapsablePropertyGrid1.Location = new System.Drawing.Point(0, 147);
            this.collapsablePropertyGrid1.Mode = GARMETIX.Spectrum.UI.ExpandCollapseMode.Expanded;
            this.collapsablePropertyGrid1.Name = "collapsablePropertyGrid1";
            this.collapsablePropertyGrid1.Size = new System.Drawing.Size(386, 246);
            this.collapsablePropertyGrid1.TabIndex = 20;
            this.collapsablePropertyGrid1.Title = "Node Properties";
            this.collapsablePropertyGrid1.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(206)))), ((int)(((byte)(241)))));
            // 
            // collapsableAudioControls1
            // 
            this.collapsableAudioControls1.BackColor = System.Drawing.SystemColors.Control;
            this.collapsableAudioControls1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsableAudioControls1.DisableExpandCollapse = false;
            this.collapsableAudioControls1.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsableAudioControls1.Location = new System.Drawing.Point(0, 123);
            this.collapsableAudioControls1.Mode = GARMETIX.Spectrum.UI.ExpandCollapseMode.Collapsed;
            this.collapsableAudioControls1.Name = "collapsableAudioControls1";
            this.collapsableAudioControls1.Size = new System.Drawing.Size(386, 21);
            this.collapsableAudioControls1.TabIndex = 23;
            this.collapsableAudioControls1.Title = "Audio Squelch (Disabled)";
            this.collapsableAudioControls1.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(206)))), ((int)(((byte)(241)))));
            // 
            // collapsableSA1
            // 
            this.collapsableSA1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsableSA1.DisableExpandCollapse = false;
            this.collapsableSA1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.collapsableSA1.Location = new System.Drawing.Point(0, 396);
            this.collapsableSA1.Mode = GARMETIX.Spectrum.UI.ExpandCollapseMode.Collapsed;
            this.collapsableSA1.Name = "collapsableSA1";
            this.collapsableSA1.Size = new System.Drawing.Size(386, 21);
            this.collapsableSA1.TabIndex = 19;
            this.collapsableSA1.Title = "Spectrum Analyzer";
            this.collapsableSA1.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(206)))), ((int)(((byte)(241)))));
            // 
            // collapsableDF1
            // 
            this.collapsableDF1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsableDF1.DisableExpandCollapse = false;
            this.collapsableDF1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.collapsableDF1.Location = new System.Drawing.Point(0, 420);
            this.collapsableDF1.Mode = GARMETIX.Spectrum.UI.ExpandCollapseMode.Collapsed;
            this.collapsableDF1.Name = "collapsableDF1";
            this.collapsableDF1.Size = new System.Drawing.Size(386, 21);
            this.collapsableDF1.TabIndex = 18;
            this.collapsableDF1.Title = "DF Compass";
            this.collapsableDF1.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(206)))), ((int)(((byte)(241)))));
            // 
            // collapsableRecording1
            // 
            this.collapsableRecording1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsableRecording1.DisableExpandCollapse = false;
            this.collapsableRecording1.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsableRecording1.Location = new System.Drawing.Point(0, 99);
            this.collapsableRecording1.Mode = GARMETIX.Spectrum.UI.ExpandCollapseMode.Collapsed;
            this.collapsableRecording1.Name = "collapsableRecording1";
            this.collapsableRecording1.Recording = null;
            this.collapsableRecording1.RecordingNow = false;
            this.collapsableRecording1.Size = new System.Drawing.Size(386, 21);
            this.collapsableRecording1.TabIndex = 17;
            this.collapsableRecording1.Title = "Recording Information: None Scheduled";
            this.collapsableRecording1.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(206)))), ((int)(((byte)(241)))));
            this.collapsableRecording1.User = null;
            // 
            // collapsableUpdate1
            // 
            this.collapsableUpdate1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsableUpdate1.CurrentVersion = ((global::System.Version)(resources.GetObject("collapsableUpdate1.CurrentVersion")));
            this.collapsableUpdate1.DisableExpandCollapse = false;
            this.collapsableUpdate1.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsableUpdate1.Location = new System.Drawing.Point(0, 75);
            this.collapsableUpdate1.Mode = GARMETIX.Spectrum.UI.ExpandCollapseMode.Collapsed;
            this.collapsableUpdate1.Name = "collapsableUpdate1";
            this.collapsableUpdate1.NewestVersion = ((global::System.Version)(resources.GetObject("collapsableUpdate1.NewestVersion")));
            this.collapsableUpdate1.Size = new System.Drawing.Size(386, 21);
            this.collapsableUpdate1.TabIndex = 7;
            this.collapsableUpdate1.Title = "Version: Up To Date";
            this.collapsableUpdate1.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(206)))), ((int)(((byte)(241)))));
            // 
            // collapsableConnectionButtons1
            // 
            this.collapsableConnectionButtons1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsableConnectionButtons1.DisableExpandCollapse = false;
            this.collapsableConnectionButtons1.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsableConnectionButtons1.Location = new System.Drawing.Point(0, 23);
            this.collapsableConnectionButtons1.Mode = GARMETIX.Spectrum.UI.ExpandCollapseMode.Expanded;
            this.collapsableConnectionButtons1.Name = "collapsableConnectionButtons1";
            this.collapsableConnectionButtons1.Size = new System.Drawing.Size(386, 49);
            this.collapsableConnectionButtons1.TabIndex = 16;
            this.collapsableConnectionButtons1.Title = "Connection and Power Functions";
            this.collapsableConnectionButtons1.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(206)))), ((int)(((byte)(241)))));
            // 
            // collapsableRX1
            // 
            this.collapsableRX1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsableRX1.DisableExpandCollapse = false;
            this.collapsableRX1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.collapsableRX1.Location = new System.Drawing.Point(0, 444);
            this.collapsableRX1.Mode = GARMETIX.Spectrum.UI.ExpandCollapseMode.Collapsed;
            this.collapsableRX1.Name = "collapsableRX1";
            this.collapsableRX1.Size = new System.Drawing.Size(386, 21);
            this.collapsableRX1.TabIndex = 21;
            this.collapsableRX1.Title = "Radio Receiver";
            this.collapsableRX1.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(206)))), ((int)(((byte)(241)))));
            // 
            // collapsableDMM1
            // 
            this.collapsableDMM1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.collapsableDMM1.DisableExpandCollapse = false;
            this.collapsableDMM1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.collapsableDMM1.Location = new System.Drawing.Point(0, 468);
            this.collapsableDMM1.Mode = GARMETIX.Spectrum.UI.ExpandCollapseMode.Expanded;
            this.collapsableDMM1.Name = "collapsableDMM1";
            this.collapsableDMM1.Size = new System.Drawing.Size(329, 276);
            this.collapsableDMM1.TabIndex = 30;
            this.collapsableDMM1.Title = "Digital Multimeter";
            this.collapsableDMM1.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(206)))), ((int)(((byte)(241)))));
            // 
            // panel8
            // 
            this.panel8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel8.Location = new System.Drawing.Point(0, 465);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(386, 3);
            this.panel8.TabIndex = 31;
            // 
            // NodeViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(386, 380);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.collapsablePropertyGrid1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.collapsableAudioControls1);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.collapsableSA1);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.collapsableDF1);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.collapsableRecording1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.collapsableUpdate1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.collapsableConnectionButtons1);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.collapsableRX1);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.collapsableDMM1);
            this.Name = "NodeViewer";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.Size = new System.Drawing.Size(325, 573);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
