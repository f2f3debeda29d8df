/*
 * A column of GPS controls for the map. button0 and button5 each report "NONE" and then go to
 * another page through GoToPage. button1 reports "Clear GPS". button2 is a checkable box that
 * reports a track-on or track-off command depending on its Checked state.
 */
using GARMETIX.Spectrum.UI;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.NavigationPages
{
    internal class MapGPSData : ButtonPage
    {
        private IContainer components = null;
        private NFCButton button0;
        private NFCButton button1;
        private TableLayoutPanel tableLayoutPanel1;
        private NFCButton button5;
        internal NFCCheckedBox button2;

        public MapGPSData() => InitializeComponent();
        private void button0_Click(object sender, EventArgs e)
        {
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("MapGPSModes");
        }

        private void button1_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("Clear GPS"));

        private void button2_Click(object sender, EventArgs e)
        {
            // Picks one of two commands from Checked, so the command sent depends on the box's
            // state when this handler runs.
            if (button2.Checked)
                OnInputButtonPressed(new PropertyChangedEventArgs("GPS Track On"));
            else
                OnInputButtonPressed(new PropertyChangedEventArgs("GPS Track Off"));
        }

        private void button5_Click(object sender, EventArgs e)
        {
            OnInputButtonPressed(new PropertyChangedEventArgs("NONE"));
            GoToPage("MapInformationMain");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The controls fill rows 0, 2, 4 and 10, and rows 6 and 8 stay empty, which keeps Back at
        /// the bottom. button2 uses Appearance.Button, so the checkbox looks like the other buttons
        /// and shows CheckedBackColor while it is checked.
        /// </summary>
        private void InitializeComponent()
        {
            button0 = new NFCButton();
            button1 = new NFCButton();
            tableLayoutPanel1 = new TableLayoutPanel();
            button5 = new NFCButton();
            button2 = new NFCCheckedBox();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // button0
            // 
            button0.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            button0.Dock = DockStyle.Fill;
            button0.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            button0.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            button0.FlatStyle = FlatStyle.Flat;
            button0.ForeColor = System.Drawing.Color.Black;
            button0.Location = new System.Drawing.Point(0, 0);
            button0.Margin = new Padding(0);
            button0.Name = "button0";
            button0.Size = new System.Drawing.Size(75, 50);
            button0.TabIndex = 0;
            button0.Text = "GPS Format";
            button0.UseVisualStyleBackColor = true;
            button0.Click += new EventHandler(button0_Click);
            // 
            // button1
            // 
            button1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            button1.Dock = DockStyle.Fill;
            button1.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            button1.FlatStyle = FlatStyle.Flat;
            button1.ForeColor = System.Drawing.Color.Black;
            button1.Location = new System.Drawing.Point(0, 55);
            button1.Margin = new Padding(0);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 50);
            button1.TabIndex = 1;
            button1.Text = "Clear GPS Track";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(button5, 0, 10);
            tableLayoutPanel1.Controls.Add(button0, 0, 0);
            tableLayoutPanel1.Controls.Add(button1, 0, 2);
            tableLayoutPanel1.Controls.Add(button2, 0, 4);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 11;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
            tableLayoutPanel1.Size = new System.Drawing.Size(75, 330);
            tableLayoutPanel1.TabIndex = 2;
            // 
            // button5
            // 
            button5.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            button5.Dock = DockStyle.Fill;
            button5.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            button5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            button5.FlatStyle = FlatStyle.Flat;
            button5.ForeColor = System.Drawing.Color.Black;
            button5.Location = new System.Drawing.Point(0, 275);
            button5.Margin = new Padding(0);
            button5.Name = "button5";
            button5.Size = new System.Drawing.Size(75, 55);
            button5.TabIndex = 5;
            button5.Text = "Back";
            button5.UseVisualStyleBackColor = true;
            button5.Click += new EventHandler(button5_Click);
            // 
            // button2
            // 
            button2.Appearance = System.Windows.Forms.Appearance.Button;
            button2.AutoSize = true;
            button2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            button2.Dock = DockStyle.Fill;
            button2.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            button2.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            button2.FlatStyle = FlatStyle.Flat;
            button2.ForeColor = System.Drawing.Color.Black;
            button2.Location = new System.Drawing.Point(0, 110);
            button2.Margin = new Padding(0);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(75, 50);
            button2.TabIndex = 6;
            button2.Text = "Track Map With GPS";
            button2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            button2.UseVisualStyleBackColor = false;
            button2.Click += new EventHandler(button2_Click);
            // 
            // MapGPSData
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Controls.Add(tableLayoutPanel1);
            Name = "MapGPSData";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
