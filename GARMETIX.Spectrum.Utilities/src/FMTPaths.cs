using System;
using System.IO;

namespace GARMETIX.Spectrum.Utilities;
/// <summary>
/// Provides paths to files and folders used by the FMT applications - Type C
/// </summary>
public static class FMTPaths
{
    /// <summary>
    /// Path to the file that all FMT applications are installed.
    /// Main fodlers is type A and type B config and data files are dumped here when not in a production enveroment.
    /// </summary>
    public static readonly string LocalAppFolder;

    /// <summary>
    /// Path when in a production enveroment
    /// </summary>
    public static readonly string LocalDocumentFolder;

    /// <summary>
    /// Path to the event log file.
    /// </summary>
    public static readonly string LoggingFilename;
    /// <summary>
    /// Constructor that builds the path during the first called to this class. 
    /// </summary>
    static FMTPaths()
    {
        // Runs once, before the first use of any field. Both folders end with a separator so file
        // names can be appended directly. Nothing here creates the folders.
        LocalAppFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                  + Path.DirectorySeparatorChar
                  + "GARMETIX"
                  + Path.DirectorySeparatorChar
                  + "FMT"
                  + Path.DirectorySeparatorChar;
        LocalDocumentFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)
                  + Path.DirectorySeparatorChar
                  + "GARMETIX"
                  + Path.DirectorySeparatorChar
                  + "FMT"
                  + Path.DirectorySeparatorChar;
        // Built from LocalAppFolder, so it must stay after that assignment, e.g.
        // ...\AppData\Local\GARMETIX\FMT\Logs\EventLog.txt.
        LoggingFilename = LocalAppFolder + "Logs" + Path.DirectorySeparatorChar + "EventLog.txt";
    }
}
