using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.NavigationPages
{
    /// <summary>
    /// A page of the side button panel. Each button raises InputButtonPressed with its key;
    /// navigation buttons raise "NONE" and switch the panel to another page by name.
    /// </summary>
    internal class ButtonPage : UserControl
    {
        public delegate void InputEventHandler(object sender, PropertyChangedEventArgs e);

        public event InputEventHandler InputButtonPressed;

        private TableLayoutPanel table;
        private readonly List<NFCCheckedBox> group = new List<NFCCheckedBox>();

        protected virtual void OnInputButtonPressed(PropertyChangedEventArgs e)
        {
            if (InputButtonPressed != null)
                InputButtonPressed(this, e);
        }

        /// <summary>
        /// Shows another page of the panel this page sits in.
        /// </summary>
        protected void GoToPage(string pageName)
        {
            ButtonPanel panel = Parent as ButtonPanel;
            if (panel != null)
                panel.SetActivePage(pageName);
        }

        /// <summary>
        /// Lays the page out as one column of equal rows with 5-pixel gaps, as MapGPSData does.
        /// </summary>
        protected void LayOutRows(int rows)
        {
            Name = GetType().Name;
            table = new TableLayoutPanel { ColumnCount = 1, RowCount = 2 * rows - 1, Dock = DockStyle.Fill, Margin = new Padding(0) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            for (int r = 0; r < rows; r++)
            {
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / rows));
                if (r < rows - 1)
                    table.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            }
            Controls.Add(table);
            Size = new Size(75, 330);
        }

        private T Place<T>(T button, int row, string text) where T : ButtonBase
        {
            button.BackColor = Color.FromArgb(224, 224, 224);
            button.Dock = DockStyle.Fill;
            button.FlatAppearance.BorderColor = Color.Black;
            button.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            button.FlatStyle = FlatStyle.Flat;
            button.ForeColor = Color.Black;
            button.Margin = new Padding(0);
            button.Name = "button" + row.ToString();
            button.Text = text;
            table.Controls.Add(button, 0, 2 * row);
            return button;
        }

        /// <summary>
        /// A button raising its key (none when null); with a page name it raises "NONE" and goes to that page.
        /// </summary>
        protected NFCButton Button(int row, string text, string key, string page = null)
        {
            NFCButton button = Place(new NFCButton(), row, text);
            button.Click += (s, e) =>
            {
                if (key != null)
                    OnInputButtonPressed(new PropertyChangedEventArgs(key));
                if (page != null)
                    GoToPage(page);
            };
            return button;
        }

        /// <summary>
        /// A toggle raising onKey when it becomes checked and offKey when unchecked.
        /// </summary>
        protected NFCCheckedBox Toggle(int row, string text, string onKey, string offKey)
        {
            NFCCheckedBox box = Place(new NFCCheckedBox(), row, text);
            box.Appearance = Appearance.Button;
            box.TextAlign = ContentAlignment.MiddleCenter;
            box.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            // Mono draws flat button check boxes without CheckedBackColor; the back colour shows the state.
            box.CheckedChanged += (s, e) => box.BackColor = box.Checked ? box.FlatAppearance.CheckedBackColor : Color.FromArgb(224, 224, 224);
            box.Click += (s, e) => OnInputButtonPressed(new PropertyChangedEventArgs(box.Checked ? onKey : offKey));
            return box;
        }

        /// <summary>
        /// One of a set of choices: checking it (by click or in code) unchecks the others of the
        /// page; a click raises its key and leaves it checked.
        /// </summary>
        protected NFCCheckedBox Choice(int row, string text, string key)
        {
            NFCCheckedBox box = Toggle(row, text, key, key);
            group.Add(box);
            box.Click += (s, e) => box.Checked = true;
            box.CheckedChanged += (s, e) =>
            {
                if (box.Checked)
                    foreach (NFCCheckedBox other in group)
                        if (other != box)
                            other.Checked = false;
            };
            return box;
        }
    }
}
