/*
 * A column of command buttons for the map's GMF data view. Each click handler raises
 * OnInputButtonPressed with a PropertyChangedEventArgs whose property name is a fixed command
 * string, and code elsewhere decides what that string means. The Back button first reports "NONE"
 * and then calls GoToPage to return to "MapInformationMain".
 */
using GARMETIX.Spectrum.UI;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.NavigationPages
{
    internal class MapGMFData : ButtonPage
    {
        private IContainer components = null;
        private NFCButton button0;
        private TableLayoutPanel tableLayoutPanel1;
        private NFCButton button5;
        private NFCButton button2;
        private NFCButton button3;
        internal NFCButton button1;
        private NFCButton button4;

        public MapGMFData() => InitializeComponent();
        /// <summary>
        /// The string given as the property name is the command that listeners receive. The
        /// handlers for button1 to button4 follow the same pattern.
        /// </summary>
        private void button0_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("GMF Get Latest"));

        private void button1_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("GMF Circle Search"));

        private void button2_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("Search UI"));

        private void button3_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("GMF Freq Search"));

        private void button4_Click(object sender, EventArgs e) => OnInputButtonPressed(new PropertyChangedEventArgs("GMF Clear"));

        private void button5_Click(object sender, EventArgs e)
        {
            // "NONE" is reported first, and only then does GoToPage switch to the page named
            // "MapInformationMain".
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
        /// The table has one column and 11 rows. Buttons sit in the even rows (0 to 10), and the
        /// odd rows are 5-pixel spacers. From top to bottom the order is button0, button3, button1,
        /// button2, button4, button5.
        /// </summary>
        private void InitializeComponent()
        {
            button0 = new NFCButton();
            button1 = new NFCButton();
            tableLayoutPanel1 = new TableLayoutPanel();
            button4 = new NFCButton();
            button5 = new NFCButton();
            button2 = new NFCButton();
            button3 = new NFCButton();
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
            button0.Text = "Get Latest Files";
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
            button1.Location = new System.Drawing.Point(0, 110);
            button1.Margin = new Padding(0);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 50);
            button1.TabIndex = 1;
            button1.Text = "Frequency Range Search";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(button4, 0, 8);
            tableLayoutPanel1.Controls.Add(button5, 0, 10);
            tableLayoutPanel1.Controls.Add(button0, 0, 0);
            tableLayoutPanel1.Controls.Add(button1, 0, 4);
            tableLayoutPanel1.Controls.Add(button2, 0, 6);
            tableLayoutPanel1.Controls.Add(button3, 0, 2);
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
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(75, 330);
            tableLayoutPanel1.TabIndex = 2;
            // 
            // button4
            // 
            button4.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            button4.Dock = DockStyle.Fill;
            button4.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            button4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            button4.FlatStyle = FlatStyle.Flat;
            button4.ForeColor = System.Drawing.Color.Black;
            button4.Location = new System.Drawing.Point(0, 220);
            button4.Margin = new Padding(0);
            button4.Name = "button4";
            button4.Size = new System.Drawing.Size(75, 50);
            button4.TabIndex = 7;
            button4.Text = "Clear CALVEFEN Data";
            button4.UseVisualStyleBackColor = false;
            button4.Click += new EventHandler(button4_Click);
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
            button2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            button2.Dock = DockStyle.Fill;
            button2.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            button2.FlatStyle = FlatStyle.Flat;
            button2.ForeColor = System.Drawing.Color.Black;
            button2.Location = new System.Drawing.Point(0, 165);
            button2.Margin = new Padding(0);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(75, 50);
            button2.TabIndex = 2;
            button2.Text = "Detailed Search";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            // 
            // button3
            // 
            button3.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            button3.Dock = DockStyle.Fill;
            button3.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            button3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
            button3.FlatStyle = FlatStyle.Flat;
            button3.ForeColor = System.Drawing.Color.Black;
            button3.Location = new System.Drawing.Point(0, 55);
            button3.Margin = new Padding(0);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(75, 50);
            button3.TabIndex = 6;
            button3.Text = "Single Frequency Search";
            button3.UseVisualStyleBackColor = false;
            button3.Click += new EventHandler(button3_Click);
            // 
            // MapGMFData
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Controls.Add(tableLayoutPanel1);
            Name = "MapGMFData";
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
