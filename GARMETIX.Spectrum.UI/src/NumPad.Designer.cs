using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    partial class NumPad
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private NFCButton NewKey(string text, object tag, System.EventHandler click)
        {
            NFCButton key = new NFCButton();
            key.Dock = DockStyle.Fill;
            key.FlatStyle = FlatStyle.Flat;
            key.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            key.Margin = new Padding(2);
            key.Tag = tag;
            key.Text = text;
            key.UseVisualStyleBackColor = false;
            key.Click += click;
            return key;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.titleLabel = new Label();
            this.displayLabel = new Label();
            this.unitsLabel = new Label();
            this.keys = new TableLayoutPanel();
            this.unitRow = new TableLayoutPanel();
            this.keys.SuspendLayout();
            this.unitRow.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Dock = DockStyle.Top;
            this.titleLabel.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.titleLabel.Height = 24;
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // displayLabel
            // 
            this.displayLabel.BackColor = Color.Black;
            this.displayLabel.Dock = DockStyle.Fill;
            this.displayLabel.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold);
            this.displayLabel.ForeColor = Color.White;
            this.displayLabel.Name = "displayLabel";
            this.displayLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // unitsLabel
            // 
            this.unitsLabel.Dock = DockStyle.Fill;
            this.unitsLabel.Font = new Font("Microsoft Sans Serif", 12F);
            this.unitsLabel.Name = "unitsLabel";
            this.unitsLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // keys: 7 8 9 ← / 4 5 6 Clear / 1 2 3 ± / 0 . Cancel Enter
            // 
            this.keys.ColumnCount = 4;
            this.keys.RowCount = 5;
            for (int i = 0; i < 4; i++)
                this.keys.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.keys.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            for (int i = 0; i < 4; i++)
                this.keys.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.keys.Controls.Add(this.displayLabel, 0, 0);
            this.keys.SetColumnSpan(this.displayLabel, 3);
            this.keys.Controls.Add(this.unitsLabel, 3, 0);
            string digits = "789456123";
            for (int i = 0; i < digits.Length; i++)
                this.keys.Controls.Add(NewKey(digits[i].ToString(), digits[i], this.Key_Click), i % 3, 1 + i / 3);
            this.keys.Controls.Add(NewKey("←", '\b', this.Key_Click), 3, 1);
            this.keys.Controls.Add(NewKey("Clear", null, this.KeyClear_Click), 3, 2);
            this.keys.Controls.Add(NewKey("±", '-', this.Key_Click), 3, 3);
            this.keys.Controls.Add(NewKey("0", '0', this.Key_Click), 0, 4);
            this.keyPoint = NewKey(".", '.', this.Key_Click);
            this.keys.Controls.Add(this.keyPoint, 1, 4);
            this.keys.Controls.Add(NewKey("Cancel", null, this.KeyCancel_Click), 2, 4);
            this.keys.Controls.Add(NewKey("Enter", null, this.KeyEnter_Click), 3, 4);
            this.keys.Dock = DockStyle.Fill;
            this.keys.Name = "keys";
            // 
            // unitRow: GHz MHz kHz Hz, shown on frequency pads
            // 
            this.unitRow.ColumnCount = 4;
            this.unitRow.RowCount = 1;
            string[] prefixes = { "G", "M", "k", "" };
            for (int i = 0; i < prefixes.Length; i++)
            {
                this.unitRow.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
                this.unitRow.Controls.Add(NewKey(prefixes[i] + "Hz", prefixes[i], this.KeyUnit_Click), i, 0);
            }
            this.unitRow.Dock = DockStyle.Bottom;
            this.unitRow.Height = 48;
            this.unitRow.Name = "unitRow";
            // 
            // NumPad
            // 
            this.Controls.Add(this.keys);
            this.Controls.Add(this.unitRow);
            this.Controls.Add(this.titleLabel);
            this.Name = "NumPad";
            this.Padding = new Padding(4);
            this.Size = new Size(300, 300);
            this.keys.ResumeLayout(false);
            this.unitRow.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Label titleLabel;
        private Label displayLabel;
        private Label unitsLabel;
        private TableLayoutPanel keys;
        private TableLayoutPanel unitRow;
        private NFCButton keyPoint;
    }
}
