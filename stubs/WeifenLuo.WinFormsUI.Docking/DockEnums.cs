// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking): the enums the program names.
using System;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Where a content sits in its DockPanel.
    /// </summary>
    public enum DockState
    {
        Unknown,
        Document,
        DockTop,
        DockLeft,
        DockBottom,
        DockRight
    }

    /// <summary>
    /// Where a content may be docked.
    /// </summary>
    [Flags]
    public enum DockAreas
    {
        DockLeft = 2,
        DockRight = 4,
        DockTop = 8,
        DockBottom = 16,
        Document = 32
    }

    /// <summary>
    /// How documents are shown; the stand-in shows one document area in every style.
    /// </summary>
    public enum DocumentStyle
    {
        DockingMdi,
        DockingSdi
    }
}
