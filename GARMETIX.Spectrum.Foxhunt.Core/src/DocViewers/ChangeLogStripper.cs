using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.DocViewers
{
    public static class ChangeLogStripper
    {
        public static void ConvertRTFtoTXT(string rtf, string path)
        {
            RichTextBox rt = new RichTextBox();
            rt.Rtf = rtf;
            int n = rt.Text.IndexOf("\nv"); // strip out the first line to display only the change log
            // If no line starts with "v", no file is written.
            if (n > -1)
                System.IO.File.WriteAllText(path, rt.Text.Remove(0, n + 1));
        }
    }
}
