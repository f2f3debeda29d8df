/*
 * Dialog form; InitializeComponent builds its status strip showing a record count.
 */
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Forms
{
    public partial class SearchUIForm : Form
    {
        public SearchUIForm()
        {
            InitializeComponent();
        }
    }
}
