/*
 * Hosts a set of button pages and shows exactly one of them at a time, docked to fill the control.
 * The constructor registers every page in a fixed order, and on Load the first one, DialMain,
 * becomes active. A page is added to Controls only when it is first activated. Each switch hides
 * the other registered pages and records the new page, which IsActive then compares by Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.NavigationPages;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
   internal partial class ButtonPanel : UserControl
   {
      /// <summary>
      /// Null until a page is first activated, so IsActive returns false before Load runs.
      /// </summary>
      private ButtonPage ActivePage;

      private readonly IList<ButtonPage> _pages = new List<ButtonPage>();

      public ButtonPanel()
      {
         InitializeComponent();

         // Order matters: index 0 is shown on Load, and FindPage returns the first page whose Name
         // matches.
         Pages.Add(new DialMain());
         Pages.Add(new DialReceiverMain());
         Pages.Add(new DialReceiverMode());
         Pages.Add(new DialVideoGain());
         Pages.Add(new DialBandwidth1());
         Pages.Add(new DialBandwidth2());
         Pages.Add(new DialDebug());
         Pages.Add(new MapMain());
         Pages.Add(new MapHardwareMain());
         Pages.Add(new MapReceiverMode());
         Pages.Add(new MapVideoGain());
         Pages.Add(new MapBandwidth1());
         Pages.Add(new MapBandwidth2());
         Pages.Add(new MapSourceDetectionMain());
         Pages.Add(new MapInformationMain());
         Pages.Add(new MapSourceDetectionSettings());
         Pages.Add(new MapSearchAreaSize());
         Pages.Add(new MapColorizationPercentage());
         Pages.Add(new MapGMFData());
         Pages.Add(new MapMarkers());
         Pages.Add(new MapGPSData());
         Pages.Add(new MapGPSModes());
      }

      private void ButtonPanel_Load(object sender, EventArgs e)
      {
         // With an empty list nothing is activated and ActivePage stays null.
         if (_pages.Count != 0)
         {
            SetActivePage(_pages[0]);
         }
      }

      internal IList<ButtonPage> Pages
      {
         get
         {
            return _pages;
         }
      }

      internal ButtonPage FindPage(string pageName)
      {
         foreach (ButtonPage page in _pages)
         {
            if (page.Name == pageName)
            {
               return page;
            }
         }
         // A missing name gives null here; the string overload of SetActivePage turns that into an
         // exception.
         return null;
      }

      private void SetActivePage(int pageIndex)
      {
         if ((pageIndex < 0) || (pageIndex >= _pages.Count))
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
         {
            throw new Exception(String.Format("Can't find page names {0}", newPageName));
         }
         SetActivePage(page);
      }

      private void SetActivePage(ButtonPage newPage)
      {
         // Adding the page only when absent avoids adding the same child twice.
         if (!Contains(newPage))
         {
            Controls.Add(newPage);
         }
         newPage.Visible = true;
         newPage.Dock = DockStyle.Fill;

         // Pages in _pages that were never added to Controls are still set hidden here, which does
         // no harm.
         foreach (var page in _pages)
         {
            if (page != newPage)
            {
               page.Visible = false;
            }
         }
         ActivePage = newPage;
      }

      public bool IsActive(string pageName)
      {
         if (ActivePage == null)
         {
            return false;
         }
         return pageName == ActivePage.Name;
      }
   }
}
