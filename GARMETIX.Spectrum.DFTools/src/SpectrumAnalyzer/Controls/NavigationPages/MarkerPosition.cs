namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    /// <summary>
    /// Moves the marker named by Argument ("M1" to "M4"); Back returns to that marker's page.
    /// </summary>
    internal class MarkerPosition : ButtonPage
    {
        public MarkerPosition()
        {
            AddButton(0, "Left", (sender, e) => OnInputButtonPressed(Argument + " To Left"));
            AddButton(1, "Right", (sender, e) => OnInputButtonPressed(Argument + " To Right"));
            AddButton(2, "To Center", (sender, e) => OnInputButtonPressed(Argument + " To Center"));
            AddButton(3, "Center = Marker", (sender, e) => OnInputButtonPressed(Argument + " Adjust Center"));
            AddButton(5, "Back", (sender, e) => To(Argument)(sender, e));
        }
    }
}
