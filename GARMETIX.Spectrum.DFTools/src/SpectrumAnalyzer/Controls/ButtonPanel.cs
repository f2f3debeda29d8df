/*
 * Shows one of a fixed, ordered set of button pages at a time inside a WinForms user control. The
 * constructor fills the page list, and the Load event shows the first page. Callers pick a page by
 * index or by name, and a name can come with an argument for that page. A chosen page is added to
 * the control's children only when it is first shown, then docked to fill while every other
 * registered page is hidden. ActivePage remembers the current page so IsActive can answer name
 * queries.
 */
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls
{
    internal class ButtonPanel : UserControl
    {
        private ButtonPage ActivePage;

        private System.ComponentModel.IContainer components;

        readonly IList<ButtonPage> _pages = new List<ButtonPage>();


        public ButtonPanel()
        {
            InitializeComponent();

            // Order matters: the first page added (index 0) is the one shown when the control
            // loads.
            Pages.Add(new Main());
            Pages.Add(new FrequencyMain());
            Pages.Add(new NavigationPages.RBW());
            Pages.Add(new AmplitudeMain());
            Pages.Add(new Attenuation());
            Pages.Add(new NavigationPages.Units());
            Pages.Add(new TraceMain());
            Pages.Add(new Trace1());
            Pages.Add(new Trace2());
            Pages.Add(new Detection());
            Pages.Add(new MarkersMain());
            Pages.Add(new M1());
            Pages.Add(new M2());
            Pages.Add(new M3());
            Pages.Add(new M4());
            Pages.Add(new MarkerPosition());
            Pages.Add(new IQMenuMain());
            Pages.Add(new SpanMk4DF());
            Pages.Add(new TriggerMain());
            Pages.Add(new AttenuationMain());
            Pages.Add(new SH_Attenuation());
        }


        private void ButtonPanel_Load(object sender, EventArgs e)
        {
            // If no pages are registered, nothing is shown and ActivePage stays null, so IsActive
            // returns false.
            if (_pages.Count != 0)
            {
                SetActivePage(0);
            }
        }


        internal IList<ButtonPage> Pages
        {
            get { return _pages; }
        }


        /// <summary>
        /// Searches in order and returns the first page whose Name matches, so a duplicate name
        /// resolves to the earlier page. Returns null when nothing matches.
        /// </summary>
        internal ButtonPage FindPage(string pageName)
        {
            foreach (ButtonPage page in _pages)
            {
                if (page.Name == pageName)
                {
                    return page;
                }
            }

            return null;
        }


        private void SetActivePage(int pageIndex)
        {
            // A bad index throws instead of silently leaving the previous page shown.
            if (pageIndex < 0 || pageIndex >= _pages.Count)
            {
                throw new ArgumentOutOfRangeException("pageIndex");
            }

            ButtonPage page = _pages[pageIndex];

            SetActivePage(page);
        }


        internal void SetActivePage(string newPageName)
        {
            ButtonPage page = FindPage(newPageName);

            if (page == null)
                throw new Exception(string.Format("Can't find page names {0}",newPageName));

            SetActivePage(page);
        }



        internal void SetActivePage(string newPageName,string argument)
        {
            ButtonPage page = FindPage(newPageName);

            if (page == null)
                throw new Exception(string.Format("Can't find page names {0}", newPageName));

            // The argument is set before the page is shown and stays on the page object
            // afterwards.
            page.Argument = argument;

            SetActivePage(page);
        }



        private void SetActivePage(ButtonPage newPage)
        {
            // Pages join the control tree only on first activation, so pages that are never
            // visited are never added as children.
            if (!Contains(newPage))
            {
                Controls.Add(newPage);
            }

            newPage.Visible = true;
            newPage.Dock = DockStyle.Fill;

            // Compares by reference, so only the exact instance being shown stays visible.
            foreach (ButtonPage page in _pages)
            {
                if ((object)page != (object)newPage)
                {
                    page.Visible = false;
                }
            }

            ActivePage = newPage;
        }


        /// <summary>
        /// Compares names rather than instances, and returns false until a page has been activated.
        /// </summary>
        public bool IsActive(string pageName)
        {
            if (ActivePage == null)
                return false;
            else
                return pageName == ActivePage.Name;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ButtonPanel";
            this.Size = new System.Drawing.Size(75, 330);
            this.Load += new System.EventHandler(this.ButtonPanel_Load);
            this.ResumeLayout(false);
        }
    }
}
