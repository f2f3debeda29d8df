using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GemBox.Spreadsheet;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
    public static class ExcelDump
    {
        public static void ToFile(string filename, byte[] samples, double[] refTones, float[] signal, float[] idata, float[] qdata)
        {
            GemBox.Spreadsheet.SpreadsheetInfo.SetLicense("GEMBOX-LICENSE-KEY");
            var ef = new ExcelFile();

            // Raw Bytes sheet
            var ws_raw = ef.Worksheets.Add("Raw Bytes");
            ws_raw.Cells[0, 0].Value = "Byte Number";
            ws_raw.Cells[0, 1].Value = "Value (hex)";
            ws_raw.Cells[0, 2].Value = "Value (int)";
            for (int n = 0; n < samples.Length; n++)
            {
                // Row 0 holds the headers, so byte n lands on row n + 1.
                ws_raw.Cells[n + 1, 0].Value = n;
                // "X4" pads each byte to four hex digits, so 0x1F is written as "001F".
                ws_raw.Cells[n + 1, 1].Value = samples[n].ToString("X4");
                ws_raw.Cells[n + 1, 2].Value = samples[n].ToString();
            }
            for (int n = 0; n < 3; n++)
            {
                ws_raw.Columns[n].Style.HorizontalAlignment = HorizontalAlignmentStyle.Center;
            }
            ws_raw.Columns[0].SetWidth(99, LengthUnit.Pixel);
            ws_raw.Columns[1].SetWidth(80, LengthUnit.Pixel);
            ws_raw.Columns[2].SetWidth(80, LengthUnit.Pixel);


            // Data sheet
            var ws_data = ef.Worksheets.Add("Processed Data");
            ws_data.Cells[0, 0].Value = "Sample Number";
            ws_data.Cells[0, 1].Value = "Time (ms)";
            ws_data.Cells[0, 2].Value = "Ref Tone";
            ws_data.Cells[0, 3].Value = "Sig Level (dBm)";
            ws_data.Cells[0, 4].Value = "I";
            ws_data.Cells[0, 5].Value = "Q";
            for (int n = 0; n < refTones.Length; n++)
            {
                ws_data.Cells[n + 1, 0].Value = n;
                // Time is 0.0625 ms times the index, so sample 32 sits at 2 ms.
                ws_data.Cells[n + 1, 1].Value = 0.0625 * n;
                ws_data.Cells[n + 1, 2].Value = refTones[n];
                ws_data.Cells[n + 1, 3].Value = signal[n];
                ws_data.Cells[n + 1, 4].Value = idata[n];
                ws_data.Cells[n + 1, 5].Value = qdata[n];
            }
            // Center content of first 6 columns
            for (int n = 0; n < 6; n++)
            {
                ws_data.Columns[n].Style.HorizontalAlignment = HorizontalAlignmentStyle.Center;
            }
            // Set widths
            ws_data.Columns[0].SetWidth(119, LengthUnit.Pixel);
            ws_data.Columns[1].SetWidth(77, LengthUnit.Pixel);
            ws_data.Columns[2].SetWidth(119, LengthUnit.Pixel);
            ws_data.Columns[3].SetWidth(113, LengthUnit.Pixel);
            ws_data.Columns[4].SetWidth(119, LengthUnit.Pixel);
            ws_data.Columns[5].SetWidth(119, LengthUnit.Pixel);

            // Logic sheet
            var ws_log = ef.Worksheets.Add("Signal Level Logic");
            ws_log.Cells[0, 0].Value = "Sample Number";
            ws_log.Cells[0, 1].Value = "Time (ms)";
            ws_log.Cells[0, 2].Value = "Logic Level";
            for (int n = 0; n < refTones.Length; n++)
            {
                ws_log.Cells[n + 1, 0].Value = n;
                ws_log.Cells[n + 1, 1].Value = 0.0625 * n;
                // A level of exactly zero counts as 1, because only negative levels map to 0.
                ws_log.Cells[n + 1, 2].Value = signal[n] < 0 ? 0 : 1;   // -99 dBm = 0, everything else is a one
            }
            // Center content of first 3 columns
            for (int n = 0; n < 3; n++)
            {
                ws_log.Columns[n].Style.HorizontalAlignment = HorizontalAlignmentStyle.Center;
            }
            // Set widths
            ws_log.Columns[0].SetWidth(119, LengthUnit.Pixel);
            ws_log.Columns[1].SetWidth(77, LengthUnit.Pixel);
            ws_log.Columns[2].SetWidth(82, LengthUnit.Pixel);

            // Reset timing sheet
            var ws_timing = ef.Worksheets.Add("Reset Signal Timing");
            ws_timing.Cells[0, 0].Value = "Sample Number";
            ws_timing.Cells[0, 1].Value = "Time (ms)";
            ws_timing.Cells[0, 2].Value = "Elapsed Samples";
            ws_timing.Cells[0, 3].Value = "Elapsed Time (ms)";
            // A row is written only for samples with a level of zero or above, so row advances
            // separately from n. lastN = -1 marks that no such sample has been seen yet.
            int row = 1;
            int lastN = -1;
            float lastTime = -1;
            for (int n = 0; n < refTones.Length; n++)
            {
                if (signal[n] >= 0)
                {
                    ws_timing.Cells[row, 0].Value = n;
                    ws_timing.Cells[row, 1].Value = 0.0625 * n;
                    // The first qualifying sample has no predecessor, so it gets -1 in both
                    // elapsed columns.
                    if (lastN == -1)
                    {
                        ws_timing.Cells[row, 2].Value = -1;
                        ws_timing.Cells[row, 3].Value = -1;
                    }
                    else
                    {
                        // Example: qualifying samples at n = 16 and n = 48 give 32 elapsed samples
                        // and 2 ms.
                        ws_timing.Cells[row, 2].Value = (n - lastN);
                        ws_timing.Cells[row, 3].Value = (0.0625 * n - lastTime);
                    }
                    row++;
                    lastN = n;
                    lastTime = (0.0625f * n);
                }
            }
            for (int n = 0; n < 4; n++)
            {
                ws_timing.Columns[n].Style.HorizontalAlignment = HorizontalAlignmentStyle.Center;
            }
            ws_timing.Columns[0].SetWidth(119, LengthUnit.Pixel);
            ws_timing.Columns[1].SetWidth(77, LengthUnit.Pixel);
            ws_timing.Columns[2].SetWidth(122, LengthUnit.Pixel);
            ws_timing.Columns[3].SetWidth(133, LengthUnit.Pixel);

            // Excel file save
            ef.Save(filename);
        }
    }
}
