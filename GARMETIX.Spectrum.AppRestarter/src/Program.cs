/*
 * Waits for the process with the given PID to exit, then starts the given program, with the
 * optional argument string if one is passed. The wait allows ten seconds, then attempts a kill and
 * waits again.
 */
using System;
using System.Diagnostics;

namespace GARMETIX.Spectrum.AppRestarter
{
    class Program
    {
        /// <summary>
        /// Counts force-close attempts across recursive calls; the post-increment makes the first
        /// message read #1.
        /// </summary>
        private static int kills = 1;

        static void Main(string[] args)
        {
            Console.WriteLine("Restarting Application:");
            Console.WriteLine("\tPID: " + args[0]);
            Console.WriteLine("\tPath: " + args[1]);
            Console.WriteLine("\tArgs: " + (args.Length > 2 ? args[2] : ""));
            Console.WriteLine("");

            // Any other argument count starts nothing.
            if (args.Length == 2)
            {
                WaitForProcessToEnd(Convert.ToInt32(args[0]));
                Process.Start(args[1]);
            }
            else if (args.Length == 3)
            {
                WaitForProcessToEnd(Convert.ToInt32(args[0]));
                Process.Start(args[1], args[2]);
            }
        }

        private static void WaitForProcessToEnd(int pid)
        {
            Process p = null;
            try
            {
                p = Process.GetProcessById(pid);
            }
            catch
            {
                // GetProcessById throws when no process has this PID, so the wait ends at once.
                return;
            }

            if (p.WaitForExit(10000))
                return;

            try
            {
                p.Kill();
            }
            catch { }

            Console.WriteLine("Process did not end gracefully: Force close attempt #" + kills++);
            // Repeats the ten-second wait after each kill attempt until the PID is gone.
            WaitForProcessToEnd(pid);
        }
    }
}
