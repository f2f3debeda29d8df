namespace GARMETIX.Spectrum.UI.SmartList
{
    /// <summary>
    /// The program imports this namespace (Foxhunt.RT SettingsContainer) but uses no type from it;
    /// a namespace exists in an assembly only through a type, so this empty one holds it.
    /// </summary>
    internal static class SmartListNamespace
    {
    }
}
