namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
  /// <summary>
  /// Raised by RecordingSetupForm with the chosen nodes and recording settings.
  /// </summary>
  public delegate void RecordingSetupFormEventHandler(RecordingSetupFormEventArgs e);
}
