/*
 * A WinForms control that holds a fixed list of button pages and shows one of them at a time. The
 * constructor fills the list, and the Load handler shows the first page. Callers can switch pages
 * by index or by name. Each switch adds the page as a child control the first time it is shown,
 * docks it to fill the panel, and hides every other page in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Controls.NavigationPages;

namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Controls
{
    internal class ButtonPanel : UserControl
    {
        #region Private fields

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// List order sets the index that SetActivePage(int) uses, and index 0 is the page shown on
        /// load.
        /// </summary>
        private readonly IList<ButtonPage> _pages = new List<ButtonPage>();

        #endregion

        #region Public constructor

        public ButtonPanel()
        {
            InitializeComponent();
            Pages.Add(new Main());
            Pages.Add(new DemodulationMain());
            Pages.Add(new BandwidthMain());
            Pages.Add(new SearchMain());
            Pages.Add(new SquelchMain());
        }

        #endregion

        #region Event handlers

        private void ButtonPanel_Load(object sender, EventArgs e)
        {
            // With an empty list nothing is shown, because SetActivePage(int) would throw.
            if (_pages.Count > 0)
            {
                SetActivePage(0);
            }
        }

        #endregion

        #region Properties

        internal IList<ButtonPage> Pages { get { return _pages; } }

        #endregion

        #region Public methods

        /// <summary>
        /// Linear search by Name: with duplicate names the first match wins, and it returns null
        /// when nothing matches.
        /// </summary>
        internal ButtonPage FindPage(string pageName)
        {
            foreach (var page in _pages)
            {
                if (page.Name == pageName)
                {
                    return page;
                }
            }

            return null;
        }

        #endregion

        #region Private methods

        private void SetActivePage(int pageIndex)
        {
            // The valid range is 0 to Count-1, so with five pages an index of 5 throws.
            if (pageIndex < 0 || pageIndex >= _pages.Count)
            {
                throw new ArgumentOutOfRangeException("pageIndex");
            }

            var newPage = _pages[pageIndex];
            SetActivePage(newPage);
        }

        internal void SetActivePage(string newPageName)
        {
            var newPage = FindPage(newPageName);
            if (newPage == null)
            {
                // Unlike FindPage, an unknown name throws here instead of giving null.
                throw new Exception(string.Format("Can't find page names {0}", newPageName));
            }

            SetActivePage(newPage);
        }

        private void SetActivePage(ButtonPage newPage)
        {
            // Pages become child controls only when first shown.
            if (!Contains(newPage))
            {
                Controls.Add(newPage);
            }

            newPage.Visible = true;
            newPage.Dock = DockStyle.Fill;

            // After this loop, at most one page from the list is visible.
            foreach (var page in _pages)
            {
                if (page != newPage)
                {
                    page.Visible = false;
                }
            }
        }
        #endregion

        #region IDisposable implementation
        /// <summary>
        /// Pages already added to Controls are disposed by base.Dispose as child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Hooks Load to ButtonPanel_Load, which shows the first page.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ButtonPanel";
            this.Load += new System.EventHandler(this.ButtonPanel_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
