using System.ComponentModel;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.DMM.Controls.NavigationPages
{
    /// <summary>
    /// One page of side buttons. A button raises InputButtonPressed with its title, or moves the
    /// panel to another page. Name is the page's class name, which the panel looks pages up by.
    /// </summary>
    internal class ButtonPage : UserControl
    {
        public delegate void EventHandler(object sender, PropertyChangedEventArgs e);

        public event EventHandler InputButtonPressed;

        protected void OnInputButtonPressed(PropertyChangedEventArgs e)
        {
            InputButtonPressed?.Invoke(this, e);
        }

        protected void GoToPage(string pageName)
        {
            (Parent as ButtonPanel)?.SetActivePage(pageName);
        }
    }
}
