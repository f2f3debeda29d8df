/*
 * Waits for the process whose PID is the first argument to exit, force-killing it after each
 * 10-second wait, then deletes the file named by the second argument.
 */
using System;

namespace GARMETIX.Spectrum.AppDeleter
{
    class Program
    {
        /// <summary>
        /// Starts at 1 so the first message reads "#1".
        /// </summary>
        private static int kills = 1;

        static void Main(string[] args)
        {
            if (args.Length < 2)
                return;

            Console.WriteLine("Removing Application:");
            Console.WriteLine("\tPID: " + args[0]);
            Console.WriteLine("\tPath: " + args[1]);
            Console.WriteLine();

            // More than two arguments only prints the details.
            if (args.Length == 2)
            {
                WaitForProcessToEnd(Convert.ToInt32(args[0]));

                try
                {
                    System.IO.File.Delete(args[1]);
                }
                catch { }
            }
        }

        private static void WaitForProcessToEnd(int pid)
        {
            System.Diagnostics.Process p = null;
            try
            {
                p = System.Diagnostics.Process.GetProcessById(pid);
            }
            catch
            {
                // A failed lookup means no such process is running, so there is nothing to wait
                // for.
                return;
            }

            if (!p.WaitForExit(10000))
            {
                try
                {
                    p.Kill();
                }
                catch { }

                Console.WriteLine("Process did not end gracefully: Force close attempt #" + kills++);

                // Each retry looks the PID up again; once the process is gone, that lookup fails
                // and the recursion stops.
                WaitForProcessToEnd(pid);
            }
        }
    }
}
