// Stand-in for the maker's updater program, which is not part of this code base and whose download share (--r) is not
// here. It takes the arguments FoxhuntRT's LaunchUpdateHelperVPN passes (--p pid --t name --n program --r download path
// --m), prints them, downloads and installs nothing, waits for the process --p to end and starts the program --n again.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Updater
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            Dictionary<string, string> opt = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
                if (args[i].StartsWith("--"))
                    opt[args[i]] = i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : "";
            foreach (KeyValuePair<string, string> o in opt)
                Console.WriteLine(o.Key + " " + o.Value);
            Console.WriteLine("No update share here: nothing is downloaded.");

            int pid = int.Parse(opt["--p"]);
            // Under Mono, --n is the runtime that runs the program: it is started again with the arguments the process
            // ran with (none on Windows, where --n is the program itself).
            string cmdline = "/proc/" + pid + "/cmdline";
            string arguments = File.Exists(cmdline)
                ? string.Join(" ", File.ReadAllText(cmdline).TrimEnd('\0').Split('\0').Skip(1).Select(a => "\"" + a + "\""))
                : "";

            try
            {
                Process process = Process.GetProcessById(pid);
                while (!process.HasExited)
                    Thread.Sleep(250);
            }
            catch (ArgumentException)
            {
                // Already ended.
            }

            Console.WriteLine("Starting " + opt["--n"] + " " + arguments);
            Process.Start(new ProcessStartInfo(opt["--n"], arguments) { UseShellExecute = false });
        }
    }
}
