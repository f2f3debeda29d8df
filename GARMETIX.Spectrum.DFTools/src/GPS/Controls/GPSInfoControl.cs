/*
 * Fills itself with a bare property grid. Owners show an object by setting
 * propertyGrid1.SelectedObject.
 */
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.GPS.Controls
{
    /// <summary>
    /// Read-only property view of the selected GPS item.
    /// </summary>
    public class GPSInfoControl : UserControl
    {
        public PropertyGrid propertyGrid1;

        public GPSInfoControl()
        {
            propertyGrid1 = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
            Controls.Add(propertyGrid1);
        }

        public void Reset()
        {
            // With no selected object, the grid is blank.
            propertyGrid1.SelectedObject = null;
        }
    }
}
