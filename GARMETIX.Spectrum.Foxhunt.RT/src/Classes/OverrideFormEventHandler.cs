namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
  /// <summary>
  /// Raised by the override forms with the nodes concerned and, on success, the user to send.
  /// </summary>
  public delegate void OverrideFormEventHandler(OverrideFormEventArgs e);
}
