/*
 * Hosts three navigation button pages and shows one at a time, docked to fill the panel. On Load
 * the first page in the list is shown. A page becomes a child control only when it is first
 * activated. Activation by index or by page Name both end in the page-based overload, which also
 * records the active page for IsActive.
 */
namespace GARMETIX.Spectrum.DFTools.DMM.Controls
{
  using GARMETIX.Spectrum.DFTools.DMM.Controls.NavigationPages;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Windows.Forms;

  internal class ButtonPanel : UserControl
  {
    /// <summary>
    /// List order sets the index used by SetActivePage(int), so index 0 (DMMMain) is the page shown
    /// on Load.
    /// </summary>
    private IList<ButtonPage> _pages = new List<ButtonPage>();
    /// <summary>
    /// Null until the first activation, so IsActive returns false before Load.
    /// </summary>
    private ButtonPage ActivePage;
    private IContainer components;

    public ButtonPanel()
    {
      this.InitializeComponent();
      _pages.Add(new DMMMain());
      _pages.Add(new DMMHistory());
      _pages.Add(new DMMHWMain());
    }

    private void ButtonPanel_Load(object sender, EventArgs e)
    {
      // With no pages the panel stays empty instead of failing the range check in
      // SetActivePage(int).
      if (this._pages.Count == 0)
        return;
      this.SetActivePage(0);
    }

    internal IList<ButtonPage> Pages
    {
      get
      {
        return this._pages;
      }
    }

    /// <summary>
    /// Linear search by control Name. The first match wins if names repeat, and it returns null
    /// when nothing matches.
    /// </summary>
    internal ButtonPage FindPage(string pageName)
    {
      foreach (ButtonPage page in this._pages)
      {
        if (page.Name == pageName)
          return page;
      }
      return null;
    }

    private void SetActivePage(int pageIndex)
    {
      if (pageIndex < 0 || pageIndex >= this._pages.Count)
        throw new ArgumentOutOfRangeException(nameof (pageIndex));
      this.SetActivePage(this._pages[pageIndex]);
    }

    /// <summary>
    /// An unknown name throws here rather than returning quietly.
    /// </summary>
    internal void SetActivePage(string newPageName)
    {
      ButtonPage page = this.FindPage(newPageName);
      if (page == null)
        throw new Exception(string.Format("Can't find page names {0}", newPageName));
      this.SetActivePage(page);
    }

    /// <summary>
    /// Pages are added to Controls lazily and are only hidden later, never removed, so each page
    /// stays a child once it has been shown.
    /// </summary>
    private void SetActivePage(ButtonPage newPage)
    {
      if (!this.Contains(newPage))
        this.Controls.Add(newPage);
      newPage.Visible = true;
      newPage.Dock = DockStyle.Fill;
      // Hides every other page so only newPage remains visible.
      foreach (ButtonPage page in this._pages)
      {
        if (page != newPage)
          page.Visible = false;
      }
      this.ActivePage = newPage;
    }

    public bool IsActive(string pageName)
    {
      if (this.ActivePage == null)
        return false;
      return pageName == this.ActivePage.Name;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "ButtonPanel";
      this.Load += new System.EventHandler(this.ButtonPanel_Load);
      this.ResumeLayout(false);
    }
  }
}
