using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.Internals;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms.ToolTips;
using GMap.NET.ObjectModel;
using GARMETIX.Spectrum.UI;
using UnitsNet.Units;
using GARMETIX.Spectrum.DFTools.Properties;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using System.Linq;
using System.Resources;
using UnitsNet;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    internal class ToolTipContent : GARMETIX.Spectrum.UI.SuperContextMenu.PopedContainer
    {
        public Action<int> MarkerSelected;

        private int _shownMarker = 0;
        private DirectionFinderMap host;
        private Control shownCustomTextControl1 = null;
        private Control shownCustomTextControl2 = null;
        private Control shownCustomTextControl3 = null;
        private Control shownCustomTextControl4 = null;
        private Control shownCustomTextControl5 = null;

        private IContainer components = null;

        public ToolTipContent(List<GMapMarker> Markers, DirectionFinderMap Host) : this(Markers, Host, null)
        {
        }

        private List<GMapMarker> markers = new List<GMapMarker>();

        public ToolTipContent(List<GMapMarker> Markers, DirectionFinderMap Host, Action<int> markerSelected)
        {
            InitializeComponent();
            host = Host;
            MarkerSelected = markerSelected;
            if (Markers.Count > 0)
            {
                markers = Markers;
                markers.Sort((m1, m2) => {
                    int ret = -1;
                    GMapCALVEFENMarker m1CALVEFEN = m1 as GMapCALVEFENMarker;
                    GMapCALVEFENMarker m2CALVEFEN = m2 as GMapCALVEFENMarker;
                    GMapNodeMarker m1Node = m1 as GMapNodeMarker;
                    GMapNodeMarker m2Node = m2 as GMapNodeMarker;
                    if (m1CALVEFEN == null && m2CALVEFEN == null)
                    {
                        if (m1Node == null && m2Node == null)
                            ret = 0;
                        else if (m1Node == null)
                            ret = 1;
                        else if (m2Node == null)
                            ret = -1;
                        else
                            ret = m1Node.NodeID.CompareTo(m2Node.NodeID);
                    }
                    else
                    {
                        if (m1CALVEFEN == null)
                        {
                            if (m1Node == null)
                                ret = 1;
                            else
                                ret = -1;
                        }
                        else if (m2CALVEFEN == null)
                        {
                            if (m2Node == null)
                                ret = -1;
                            else
                                ret = 1;
                        }
                        else
                            ret = m1CALVEFEN.Frequency.CompareTo(m2CALVEFEN.Frequency);
                    }
                    
                    return ret;
                });
                Size s = new Size(195, 0);
                foreach (GMapMarker m in markers)
                {
                    GMapNodeMarker NM = m as GMapNodeMarker;
                    if (NM != null)
                        labelText.Text = NM.ToolTipText;
                    else
                        labelText.Text = m.ToolTipText;
                    int imageSpace = 21;
                    if (m is GMapCustomMarker)
                        imageSpace = 115;
                    Size mSize = labelText.Size;
                    if (mSize.Width > s.Width)
                        s.Width = mSize.Width;
                    if (mSize.Height + imageSpace> s.Height)
                        s.Height = mSize.Height + imageSpace;
                }
                Size = s + new Size(30, 28) + new Size(0, 59);
                buttonBack.Enabled = buttonNext.Enabled = !(markers.Count == 1);
                ShownMarker = 0;
            }
        }

        private int ShownMarker
        {
            get
            {
                return _shownMarker;
            }
            set
            {
                if (value < 0)
                    value = markers.Count - 1;
                else if (value >= markers.Count)
                    value = 0;
                _shownMarker = value;

                if(shownCustomTextControl1 != null || shownCustomTextControl2 != null)
                {
                    tabNotes.Controls.Remove(shownCustomTextControl1);
                    tabNotes.Controls.Remove(shownCustomTextControl2);
                    tabNotes.Controls.Remove(shownCustomTextControl3);
                    tabNotes.Controls.Remove(shownCustomTextControl4);
                    tabLocation.Controls.Remove(shownCustomTextControl5);
                }
                shownCustomTextControl1 = null;
                shownCustomTextControl2 = null;

                RLOSState RLOS = markers[_shownMarker].Tag as RLOSState;
                if (RLOS != null)
                {
                    cbRLOS.Checked = RLOS.Enabled;
                    wmAntHeight.Text = RLOS.Height.ToString();
                    panelColor.BackColor = RLOS.Marker.Color;
                }

                GMapCALVEFENMarker am = markers[_shownMarker] as GMapCALVEFENMarker;
                if (am != null)
                {
                    if (tabControl1.TabPages.Contains(tabNotes))
                        tabControl1.TabPages.Remove(tabNotes);

                    labelTitle.Text = am.Type + " Record";
                    labelText.Text = am.ToolTipText;
                    image.Image = am.mImage;
                    buttonClose.Visible = false;
                    if (MarkerSelected != null)
                    {
                        MarkerSelected(am.SiteID);
                        GMapCALVEFENMarker.SelectedSiteID = am.SiteID;
                        host.gmf.Markers.Remove(am);
                        host.gmf.Markers.Add(am);
                    }
                }
                else
                {
                    GMapNodeMarker nm = markers[_shownMarker] as GMapNodeMarker;
                    if (nm != null)
                    {
                        if (tabControl1.TabPages.Contains(tabNotes))
                            tabControl1.TabPages.Remove(tabNotes);

                        labelTitle.Text = "Node Site Record";
                        labelText.Text = nm.ToolTipText;
                        image.Image = nm.mImage;
                        buttonClose.Visible = false;

                    }
                    else
                    {
                        GMapKMLPointMarker pm = markers[_shownMarker] as GMapKMLPointMarker;
                        if (pm != null)
                        {
                            if (tabControl1.TabPages.Contains(tabNotes))
                                tabControl1.TabPages.Remove(tabNotes);

                            labelTitle.Text = "KML Record";
                            labelText.Text = pm.IdentBox.Text;
                            image.Image = pm.Bitmap;

                            tabNotes.Controls.Add(pm.IdentBox);
                            pm.IdentBox.Size = tbIdent.Size;
                            pm.IdentBox.Location = tbIdent.Location;
                            shownCustomTextControl2 = pm.IdentBox;

                            buttonClose.Visible = true;
                        }
                        else
                        {
                            GMapCustomMarker cm = markers[_shownMarker] as GMapCustomMarker;
                            if (cm != null)
                            {
                                if (!tabControl1.TabPages.Contains(tabNotes))
                                    tabControl1.TabPages.Add(tabNotes);

                                labelTitle.Text = "Custom Marker";
                                labelText.Text = cm.ToolTipText;
                                image.Image = Properties.Resources.bigMarkerGreen;

                                tabNotes.Controls.Add(cm.CommentsBox);
                                cm.CommentsBox.Size = tbComments.Size;
                                cm.CommentsBox.Location = tbComments.Location;
                                shownCustomTextControl1 = cm.CommentsBox;

                                tabNotes.Controls.Add(cm.IdentBox);
                                cm.IdentBox.Size = tbIdent.Size;
                                cm.IdentBox.Location = tbIdent.Location;
                                shownCustomTextControl2 = cm.IdentBox;

                                tabNotes.Controls.Add(cm.BearingBox);
                                cm.BearingBox.Size = tbBearing.Size;
                                cm.BearingBox.Location = tbBearing.Location;
                                shownCustomTextControl3 = cm.BearingBox;

                                tabNotes.Controls.Add(cm.FanOutBox);
                                cm.FanOutBox.Size = tbArc.Size;
                                cm.FanOutBox.Location = tbArc.Location;
                                shownCustomTextControl4 = cm.FanOutBox;

                                tabLocation.Controls.Add(cm.EditButton);
                                cm.EditButton.Size = btEdit.Size;
                                cm.EditButton.Location = btEdit.Location;
                                cm.EditButton.Text = "Edit";
                                shownCustomTextControl5 = cm.EditButton;

                                buttonClose.Visible = true;
                            }
                        }
                    }
                }
                labelCounter.Text = (_shownMarker + 1).ToString() + " of " + markers.Count.ToString();
            }
        }

        public void AddArrow (Image image, int size)
        {
            bottomEdge.Image = image;
            bottomEdge.Height = size;
            Height += size;
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            ShownMarker--;
        }

        private void buttonClose_Click(object sender, EventArgs e) 
        {
            GMapCustomMarker cm = markers[_shownMarker] as GMapCustomMarker;
            if (cm != null)
            {
                cm.ClearBearing();
                host.customArcs.Markers.Remove(cm.ArcMarker);
                cm.ArcMarker.Dispose();
                host.custom.Markers.Remove(cm);
                host.mouseOveredMarkers.Remove(cm);
                if (cm.Tag != null && cm.Tag is RLOSState)
                {
                    RLOSState RLOS = cm.Tag as RLOSState;
                    host.rlos.Markers.Remove(RLOS.Marker);
                }
                markers.Remove(cm);
            }
            else
                return;

            if (markers.Count == 0)
                HostContainer.Close();
            else
            {
                ShownMarker++;
                ShownMarker--;
            }
            buttonBack.Enabled = buttonNext.Enabled = !(markers.Count == 1);
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            ShownMarker++;
        }

        private void cbRLOS_Click(object sender, EventArgs e)
        {
            GMapMarker showing = markers[_shownMarker];
            RLOSState RLOS = showing.Tag as RLOSState;
            if (RLOS != null)
            {
                RLOS.Enabled = cbRLOS.Checked;
                RLOS.Marker.Position = showing.Position;
                RLOS.Marker.ShouldBePlotted = cbRLOS.Checked;
                host.Refresh();
            }
        }

        private void panelColor_Click(object sender, EventArgs e)
        {
            ColorDialog MyDialog = new ColorDialog();
            MyDialog.AllowFullOpen = true;
            MyDialog.Color = panelColor.BackColor;

            if (MyDialog.ShowDialog() == DialogResult.OK)
            {
                panelColor.BackColor = MyDialog.Color;
                RLOSState RLOS = markers[_shownMarker].Tag as RLOSState;
                if (RLOS != null)
                {
                    RLOS.Marker.Color = Color.FromArgb(50, MyDialog.Color);
                    host.Refresh();
                }
            }
            
        }

        private void wmAntHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar))
                e.Handled = true;

            if (e.KeyChar == 8)
                e.Handled = false;

            if (!e.Handled)
            {
                RLOSState RLOS = markers[_shownMarker].Tag as RLOSState;
                if (RLOS != null)
                {
                    int height;
                    if (!int.TryParse(wmAntHeight.Text, out height))
                        RLOS.UpdateRLOS(0);
                    else
                        RLOS.UpdateRLOS(height);
                    host.Refresh();
                }
            }
        }

        private void wmAntHeight_TextChanged(object sender, EventArgs e)
        {
            RLOSState RLOS = markers[_shownMarker].Tag as RLOSState;
            if (RLOS != null)
            {
                int height;
                if (!int.TryParse(wmAntHeight.Text, out height))
                    RLOS.UpdateRLOS(0);
                else
                    RLOS.UpdateRLOS(height);
                host.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            buttonNext = new NFCButton();
            buttonBack = new NFCButton();
            panelLine2 = new Panel();
            labelCounter = new Label();
            labelTitle = new Label();
            labelText = new Label();
            panelLine = new Panel();
            panelText = new Panel();
            tabControl1 = new TabControl();
            tabLocation = new TabPage();
            tabRLOS = new TabPage();
            panelColor = new Panel();
            wmAntHeight = new WaterMarkTextBox();
            cbRLOS = new CheckBox();
            label1 = new Label();
            label2 = new Label();
            tabNotes = new TabPage();
            tbArc = new WaterMarkTextBox();
            label3 = new Label();
            tbBearing = new WaterMarkTextBox();
            tbIdent = new WaterMarkTextBox();
            labelIdent = new Label();
            labelBearing = new Label();
            buttonClose = new NFCButton();
            image = new PictureBox();
            bottomEdge = new PictureBox();
            panel1 = new Panel();
            tbComments = new WaterMarkTextBox();
            btEdit = new NFCButton();
            panelText.SuspendLayout();
            tabControl1.SuspendLayout();
            tabLocation.SuspendLayout();
            tabRLOS.SuspendLayout();
            tabNotes.SuspendLayout();
            ((ISupportInitialize)image).BeginInit();
            ((ISupportInitialize)bottomEdge).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // buttonNext
            // 
            buttonNext.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            buttonNext.BackColor = Color.FromArgb(224, 224, 224);
            buttonNext.FlatAppearance.BorderColor = Color.Black;
            buttonNext.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            buttonNext.FlatStyle = FlatStyle.Flat;
            buttonNext.ForeColor = Color.Black;
            buttonNext.Location = new Point(152, 211);
            buttonNext.Margin = new Padding(0);
            buttonNext.Name = "buttonNext";
            buttonNext.Size = new Size(69, 23);
            buttonNext.TabIndex = 0;
            buttonNext.Text = "Next";
            buttonNext.UseVisualStyleBackColor = false;
            buttonNext.Click += buttonNext_Click;
            // 
            // buttonBack
            // 
            buttonBack.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            buttonBack.BackColor = Color.FromArgb(224, 224, 224);
            buttonBack.FlatAppearance.BorderColor = Color.Black;
            buttonBack.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            buttonBack.FlatStyle = FlatStyle.Flat;
            buttonBack.ForeColor = Color.Black;
            buttonBack.Location = new Point(79, 211);
            buttonBack.Margin = new Padding(0);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new Size(69, 23);
            buttonBack.TabIndex = 1;
            buttonBack.Text = "Back";
            buttonBack.UseVisualStyleBackColor = false;
            buttonBack.Click += buttonBack_Click;
            // 
            // panelLine2
            // 
            panelLine2.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            panelLine2.BackColor = Color.Gray;
            panelLine2.Location = new Point(1, 206);
            panelLine2.Name = "panelLine2";
            panelLine2.Size = new Size(223, 1);
            panelLine2.TabIndex = 2;
            // 
            // labelCounter
            // 
            labelCounter.Location = new Point(5, 4);
            labelCounter.Name = "labelCounter";
            labelCounter.Size = new Size(61, 19);
            labelCounter.TabIndex = 3;
            labelCounter.Text = "1 of 1";
            labelCounter.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTitle
            // 
            labelTitle.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            labelTitle.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labelTitle.Location = new Point(72, 3);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(128, 18);
            labelTitle.TabIndex = 4;
            labelTitle.Text = "GMF Record";
            labelTitle.TextAlign = ContentAlignment.TopRight;
            // 
            // labelText
            // 
            labelText.AutoSize = true;
            labelText.Dock = DockStyle.Fill;
            labelText.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelText.Location = new Point(3, 3);
            labelText.Name = "labelText";
            labelText.Size = new Size(28, 15);
            labelText.TabIndex = 5;
            labelText.Text = "Text";
            // 
            // panelLine
            // 
            panelLine.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            panelLine.BackColor = Color.Gray;
            panelLine.Location = new Point(0, 26);
            panelLine.Name = "panelLine";
            panelLine.Size = new Size(225, 1);
            panelLine.TabIndex = 3;
            // 
            // panelText
            // 
            panelText.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            panelText.Controls.Add(tabControl1);
            panelText.Location = new Point(1, 27);
            panelText.Name = "panelText";
            panelText.Padding = new Padding(2, 3, 0, 0);
            panelText.Size = new Size(223, 177);
            panelText.TabIndex = 7;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabLocation);
            tabControl1.Controls.Add(tabRLOS);
            tabControl1.Controls.Add(tabNotes);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.ItemSize = new Size(71, 23);
            tabControl1.Location = new Point(2, 3);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(221, 174);
            tabControl1.SizeMode = TabSizeMode.Fixed;
            tabControl1.TabIndex = 10;
            // 
            // tabLocation
            // 
            tabLocation.Controls.Add(btEdit);
            tabLocation.Controls.Add(labelText);
            tabLocation.Location = new Point(4, 27);
            tabLocation.Name = "tabLocation";
            tabLocation.Padding = new Padding(3);
            tabLocation.Size = new Size(213, 143);
            tabLocation.TabIndex = 0;
            tabLocation.Text = "Location";
            tabLocation.UseVisualStyleBackColor = true;
            // 
            // tabRLOS
            // 
            tabRLOS.Controls.Add(panelColor);
            tabRLOS.Controls.Add(wmAntHeight);
            tabRLOS.Controls.Add(cbRLOS);
            tabRLOS.Controls.Add(label1);
            tabRLOS.Controls.Add(label2);
            tabRLOS.Location = new Point(4, 27);
            tabRLOS.Name = "tabRLOS";
            tabRLOS.Padding = new Padding(3);
            tabRLOS.Size = new Size(213, 143);
            tabRLOS.TabIndex = 1;
            tabRLOS.Text = "RLOS";
            tabRLOS.UseVisualStyleBackColor = true;
            // 
            // panelColor
            // 
            panelColor.BackColor = Color.Red;
            panelColor.Location = new Point(169, 49);
            panelColor.Name = "panelColor";
            panelColor.Size = new Size(36, 20);
            panelColor.TabIndex = 12;
            panelColor.Click += panelColor_Click;
            // 
            // wmAntHeight
            // 
            wmAntHeight.Font = new Font("Microsoft Sans Serif", 8.25F);
            wmAntHeight.Location = new Point(169, 24);
            wmAntHeight.MaxLength = 5;
            wmAntHeight.Name = "wmAntHeight";
            wmAntHeight.Size = new Size(36, 20);
            wmAntHeight.TabIndex = 12;
            wmAntHeight.Text = "0";
            wmAntHeight.TextAlign = HorizontalAlignment.Center;
            wmAntHeight.WaterMarkColor = Color.Gray;
            wmAntHeight.WaterMarkText = "Ht";
            wmAntHeight.TextChanged += wmAntHeight_TextChanged;
            wmAntHeight.KeyPress += wmAntHeight_KeyPress;
            // 
            // cbRLOS
            // 
            cbRLOS.AutoSize = true;
            cbRLOS.CheckAlign = ContentAlignment.MiddleRight;
            cbRLOS.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cbRLOS.Location = new Point(87, 4);
            cbRLOS.Name = "cbRLOS";
            cbRLOS.Size = new Size(96, 19);
            cbRLOS.TabIndex = 10;
            cbRLOS.Text = "Show RLOS:";
            cbRLOS.TextAlign = ContentAlignment.MiddleRight;
            cbRLOS.UseVisualStyleBackColor = true;
            cbRLOS.Click += cbRLOS_Click;
            // 
            // label1
            // 
            label1.Font = new Font("Arial", 9F);
            label1.Location = new Point(6, 26);
            label1.Name = "label1";
            label1.Size = new Size(159, 15);
            label1.TabIndex = 9;
            label1.Text = "Height AMSL in Feet:";
            label1.TextAlign = ContentAlignment.TopRight;
            // 
            // label2
            // 
            label2.Font = new Font("Arial", 9F);
            label2.Location = new Point(6, 51);
            label2.Name = "label2";
            label2.Size = new Size(159, 15);
            label2.TabIndex = 13;
            label2.Text = "Color of RLOS Area:";
            label2.TextAlign = ContentAlignment.TopRight;
            // 
            // tabNotes
            // 
            tabNotes.Controls.Add(tbComments);
            tabNotes.Controls.Add(tbArc);
            tabNotes.Controls.Add(label3);
            tabNotes.Controls.Add(tbBearing);
            tabNotes.Controls.Add(tbIdent);
            tabNotes.Controls.Add(labelIdent);
            tabNotes.Controls.Add(labelBearing);
            tabNotes.Location = new Point(4, 27);
            tabNotes.Name = "tabNotes";
            tabNotes.Padding = new Padding(3);
            tabNotes.Size = new Size(213, 143);
            tabNotes.TabIndex = 2;
            tabNotes.Text = "Notes";
            tabNotes.UseVisualStyleBackColor = true;
            // 
            // tbArc
            // 
            tbArc.Font = new Font("Microsoft Sans Serif", 8.25F);
            tbArc.Location = new Point(169, 54);
            tbArc.MaxLength = 1;
            tbArc.Name = "tbArc";
            tbArc.Size = new Size(36, 20);
            tbArc.TabIndex = 16;
            tbArc.Text = "000";
            tbArc.TextAlign = HorizontalAlignment.Center;
            tbArc.Visible = false;
            tbArc.WaterMarkColor = Color.Gray;
            tbArc.WaterMarkText = "";
            // 
            // label3
            // 
            label3.Font = new Font("Arial", 9F);
            label3.Location = new Point(41, 56);
            label3.Name = "label3";
            label3.Size = new Size(125, 15);
            label3.TabIndex = 15;
            label3.Text = "Bearing Beam Width:";
            label3.TextAlign = ContentAlignment.TopRight;
            // 
            // tbBearing
            // 
            tbBearing.Font = new Font("Microsoft Sans Serif", 8.25F);
            tbBearing.Location = new Point(169, 30);
            tbBearing.MaxLength = 1;
            tbBearing.Name = "tbBearing";
            tbBearing.Size = new Size(36, 20);
            tbBearing.TabIndex = 14;
            tbBearing.Text = "000";
            tbBearing.TextAlign = HorizontalAlignment.Center;
            tbBearing.Visible = false;
            tbBearing.WaterMarkColor = Color.Gray;
            tbBearing.WaterMarkText = "";
            // 
            // tbIdent
            // 
            tbIdent.Font = new Font("Microsoft Sans Serif", 8.25F);
            tbIdent.Location = new Point(169, 6);
            tbIdent.MaxLength = 1;
            tbIdent.Name = "tbIdent";
            tbIdent.Size = new Size(36, 20);
            tbIdent.TabIndex = 13;
            tbIdent.Text = "0";
            tbIdent.TextAlign = HorizontalAlignment.Center;
            tbIdent.Visible = false;
            tbIdent.WaterMarkColor = Color.Gray;
            tbIdent.WaterMarkText = "";
            // 
            // labelIdent
            // 
            labelIdent.Font = new Font("Arial", 9F);
            labelIdent.Location = new Point(41, 8);
            labelIdent.Name = "labelIdent";
            labelIdent.Size = new Size(125, 15);
            labelIdent.TabIndex = 8;
            labelIdent.Text = "Marker Identifier:";
            labelIdent.TextAlign = ContentAlignment.TopRight;
            // 
            // labelBearing
            // 
            labelBearing.Font = new Font("Arial", 9F);
            labelBearing.Location = new Point(41, 32);
            labelBearing.Name = "labelBearing";
            labelBearing.Size = new Size(125, 15);
            labelBearing.TabIndex = 9;
            labelBearing.Text = "Bearing:";
            labelBearing.TextAlign = ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            buttonClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            buttonClose.BackColor = Color.FromArgb(255, 228, 204);
            buttonClose.FlatAppearance.BorderColor = Color.Black;
            buttonClose.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            buttonClose.FlatStyle = FlatStyle.Flat;
            buttonClose.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonClose.ForeColor = Color.Black;
            buttonClose.Location = new Point(6, 211);
            buttonClose.Margin = new Padding(0);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(69, 23);
            buttonClose.TabIndex = 8;
            buttonClose.Text = "Remove";
            buttonClose.UseVisualStyleBackColor = false;
            buttonClose.Click += buttonClose_Click;
            // 
            // image
            // 
            image.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            image.BackColor = Color.Transparent;
            image.Image = Resources.GARMETIX;
            image.Location = new Point(201, 3);
            image.Name = "image";
            image.Size = new Size(20, 23);
            image.TabIndex = 6;
            image.TabStop = false;
            // 
            // bottomEdge
            // 
            bottomEdge.Dock = DockStyle.Bottom;
            bottomEdge.Location = new Point(0, 238);
            bottomEdge.Name = "bottomEdge";
            bottomEdge.Size = new Size(225, 0);
            bottomEdge.TabIndex = 11;
            bottomEdge.TabStop = false;
            // 
            // panel1
            // 
            panel1.Controls.Add(buttonClose);
            panel1.Controls.Add(labelTitle);
            panel1.Controls.Add(buttonNext);
            panel1.Controls.Add(labelCounter);
            panel1.Controls.Add(buttonBack);
            panel1.Controls.Add(panelText);
            panel1.Controls.Add(panelLine2);
            panel1.Controls.Add(image);
            panel1.Controls.Add(panelLine);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(225, 238);
            panel1.TabIndex = 12;
            // 
            // tbComments
            // 
            tbComments.Font = new Font("Microsoft Sans Serif", 8.25F);
            tbComments.Location = new Point(3, 79);
            tbComments.MaxLength = 32000;
            tbComments.Multiline = true;
            tbComments.Name = "tbComments";
            tbComments.Size = new Size(202, 52);
            tbComments.TabIndex = 18;
            tbComments.TextAlign = HorizontalAlignment.Center;
            tbComments.Visible = false;
            tbComments.WaterMarkColor = Color.Gray;
            tbComments.WaterMarkText = "Comments";
            // 
            // btEdit
            // 
            btEdit.BackColor = Color.FromArgb(224, 224, 224);
            btEdit.FlatAppearance.BorderColor = Color.Black;
            btEdit.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            btEdit.FlatStyle = FlatStyle.Flat;
            btEdit.ForeColor = Color.Black;
            btEdit.Location = new Point(164, 5);
            btEdit.Margin = new Padding(0);
            btEdit.Name = "btEdit";
            btEdit.Size = new Size(43, 26);
            btEdit.TabIndex = 6;
            btEdit.Text = "Edit";
            btEdit.UseVisualStyleBackColor = false;
            btEdit.Visible = false;
            // 
            // ToolTipContent
            // 
            BackColor = SystemColors.Control;
            Controls.Add(panel1);
            Controls.Add(bottomEdge);
            Name = "ToolTipContent";
            Size = new Size(225, 238);
            panelText.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            tabLocation.ResumeLayout(false);
            tabLocation.PerformLayout();
            tabRLOS.ResumeLayout(false);
            tabRLOS.PerformLayout();
            tabNotes.ResumeLayout(false);
            tabNotes.PerformLayout();
            ((ISupportInitialize)image).EndInit();
            ((ISupportInitialize)bottomEdge).EndInit();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private GARMETIX.Spectrum.UI.NFCButton buttonNext;
        private GARMETIX.Spectrum.UI.NFCButton buttonBack;
        private Panel panelLine2;
        private Label labelCounter;
        private Label labelTitle;
        private Label labelText;
        private Panel panelLine;
        private PictureBox image;
        private Panel panelText;
        private NFCButton buttonClose;
        private PictureBox bottomEdge;
        private Panel panel1;
        private Label labelBearing;
        private Label labelIdent;
        private CheckBox cbRLOS;
        private Label label1;
        private Panel panelColor;
        private Label label2;
        private TabControl tabControl1;
        private TabPage tabLocation;
        private TabPage tabRLOS;
        private TabPage tabNotes;
        private WaterMarkTextBox wmAntHeight;
        private WaterMarkTextBox tbArc;
        private Label label3;
        private WaterMarkTextBox tbBearing;
        private WaterMarkTextBox tbIdent;
        private WaterMarkTextBox tbComments;
        private NFCButton btEdit;
    }
}
