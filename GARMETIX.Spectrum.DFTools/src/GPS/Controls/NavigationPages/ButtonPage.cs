using System.ComponentModel;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.GPS.Controls.NavigationPages
{
    /// <summary>
    /// A page of GPS view buttons; each press raises InputButtonPressed with the button's key.
    /// </summary>
    public class ButtonPage : UserControl
    {
        public delegate void EventHandler(object sender, PropertyChangedEventArgs e);

        public event EventHandler InputButtonPressed;

        protected void OnInputButtonPressed(PropertyChangedEventArgs e)
        {
            if (InputButtonPressed != null)
                InputButtonPressed(this, e);
        }
    }
}
