using GARMETIX.Spectrum.UI;
using System.Diagnostics;
using System.IO;

namespace GARMETIX.Spectrum.Foxhunt.Core.Deleter
{
	public static class DeleteApplication
	{
		/// <summary>
		/// Start deleter program
		/// </summary>
		public static void Now()
		{
			Process p = Process.GetCurrentProcess();
			string app = PathCreator.GetTempFileName("exe"); // The path to the program to start
			string fileName = p.MainModule.FileName;

			File.WriteAllBytes(app, Properties.Resources.AppDeleter);

			// The helper gets the process id and the quoted executable path; the quotes keep a
			// path with spaces as one argument.
			Process.Start(app, p.Id + " " + "\"" + fileName + "\"");
		}
	}
}
