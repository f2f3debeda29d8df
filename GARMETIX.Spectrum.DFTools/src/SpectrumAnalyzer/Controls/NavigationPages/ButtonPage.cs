using GARMETIX.Spectrum.UI;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    /// <summary>
    /// One page of the 75 x 330 menu column: up to six buttons, button0 at the top and button5 (Back
    /// or a view toggle) at the bottom. A page is found by its Name, which is its class name. Each
    /// button raises its command through InputButtonPressed or moves to another page.
    /// </summary>
    internal class ButtonPage : UserControl
    {
        public delegate void EventHandler(object sender, PropertyChangedEventArgs e);
        public event EventHandler InputButtonPressed;

        private TableLayoutPanel tableLayoutPanel1;

        public ButtonPage()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            SuspendLayout();
            // Six percent rows with 5-pixel gaps between them, as on the other menu pages.
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowCount = 11;
            for (int i = 0; i < 11; i++)
                tableLayoutPanel1.RowStyles.Add(i % 2 == 0 ? new RowStyle(SizeType.Percent, 16.66667F) : new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            Controls.Add(tableLayoutPanel1);
            Name = GetType().Name;
            Size = new Size(75, 330);
            ResumeLayout(false);
        }

        /// <summary>
        /// Set by ButtonPanel.SetActivePage before the page is shown.
        /// </summary>
        public string Argument { get; set; }

        /// <summary>
        /// The page that Back returns to.
        /// </summary>
        public string HomePage { get; set; }

        protected void OnInputButtonPressed(PropertyChangedEventArgs e)
        {
            InputButtonPressed?.Invoke(this, e);
        }

        protected void OnInputButtonPressed(string command)
        {
            OnInputButtonPressed(new PropertyChangedEventArgs(command));
        }

        /// <summary>
        /// A click handler that closes any open number pad ("NONE") and shows the page.
        /// </summary>
        protected System.EventHandler To(string pageName)
        {
            return (sender, e) =>
            {
                OnInputButtonPressed("NONE");
                GoToPage(pageName);
            };
        }

        /// <summary>
        /// A click handler that raises the command.
        /// </summary>
        protected System.EventHandler Send(string command)
        {
            return (sender, e) => OnInputButtonPressed(command);
        }

        /// <summary>
        /// A click handler for a toggle that raises onCommand when it becomes checked, else offCommand.
        /// </summary>
        protected System.EventHandler Toggle(string onCommand, string offCommand)
        {
            return (sender, e) => OnInputButtonPressed(((CheckBox)sender).Checked ? onCommand : offCommand);
        }

        protected void GoToPage(string pageName)
        {
            ((ButtonPanel)Parent).SetActivePage(pageName);
        }

        protected void GoToPage(string pageName, string argument)
        {
            ((ButtonPanel)Parent).SetActivePage(pageName, argument);
        }

        /// <summary>
        /// A push button in row 0 to 5.
        /// </summary>
        protected NFCButton AddButton(int row, string text, System.EventHandler click)
        {
            var button = new NFCButton();
            button.FlatAppearance.BorderColor = Color.Black;
            button.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            button.FlatStyle = FlatStyle.Flat;
            return (NFCButton)AddControl(button, row, text, click);
        }

        /// <summary>
        /// A toggle in row 0 to 5. With autoCheck false a click does not change Checked: the
        /// control sets it from the setting it shows (an option button of a group).
        /// </summary>
        protected NFCCheckedBox AddCheckBox(int row, string text, System.EventHandler click, bool autoCheck = true)
        {
            var box = new NFCCheckedBox();
            box.Appearance = Appearance.Button;
            box.AutoCheck = autoCheck;
            box.FlatAppearance.BorderColor = Color.Black;
            box.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            box.FlatStyle = FlatStyle.Flat;
            box.TextAlign = ContentAlignment.MiddleCenter;
            AddControl(box, row, text, click);
            // Mono draws a flat button-style check box without its CheckedBackColor: the back
            // colour shows the state instead.
            box.CheckedChanged += (sender, e) => box.BackColor = box.Checked ? box.FlatAppearance.CheckedBackColor : Color.FromArgb(224, 224, 224);
            return box;
        }

        /// <summary>
        /// Checking one box of the group unchecks the others.
        /// </summary>
        protected void MakeGroup(params NFCCheckedBox[] boxes)
        {
            foreach (var box in boxes)
            {
                box.CheckedChanged += (sender, e) =>
                {
                    if (!((CheckBox)sender).Checked)
                        return;
                    foreach (var other in boxes)
                        if (other != sender)
                            other.Checked = false;
                };
            }
        }

        private ButtonBase AddControl(ButtonBase button, int row, string text, System.EventHandler click)
        {
            button.BackColor = Color.FromArgb(224, 224, 224);
            button.Dock = DockStyle.Fill;
            button.ForeColor = Color.Black;
            button.Margin = new Padding(0);
            button.Name = "button" + row;
            button.TabIndex = row;
            button.Text = text;
            button.UseVisualStyleBackColor = true;
            if (click != null)
                button.Click += click;
            tableLayoutPanel1.Controls.Add(button, 0, row * 2);
            return button;
        }
    }
}
