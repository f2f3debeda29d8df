// Stand-in for the field node program: command line of the node stand-in (see FieldNode).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace FoxhuntNode
{
    internal static class Program
    {
        private const string Usage = "FoxhuntNode --port N --lat DEG --lon DEG --target-lat DEG --target-lon DEG\n" +
            "            [--pin PIN] [--dir FOLDER (default node-PORT)] [--version 3.4] [--deviation DEG] [--ftp-port N] [--audio-port N]\n            [--speed M/S --heading DEG (a node on the move)]";

        private static int Main(string[] args)
        {
            Dictionary<string, string> opt = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
                opt[args[i].TrimStart('-')] = args[i + 1];

            foreach (string key in new[] { "port", "lat", "lon", "target-lat", "target-lon" })
            {
                if (!opt.ContainsKey(key))
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
            }

            Func<string, double> num = key => double.Parse(opt[key], CultureInfo.InvariantCulture);
            int port = int.Parse(opt["port"]);
            string dir = Path.GetFullPath(opt.ContainsKey("dir") ? opt["dir"] : "node-" + port);

            FieldNode node = new FieldNode(port, num("lat"), num("lon"), num("target-lat"), num("target-lon"))
            {
                RecordingsFolder = Path.Combine(dir, "recordings"),
                LogsFolder = Path.Combine(dir, "logs"),
            };
            if (opt.ContainsKey("pin"))
                node.Pin = opt["pin"];
            if (opt.ContainsKey("version"))
                node.Version = opt["version"];
            if (opt.ContainsKey("audio-port"))
                node.AudioPort = int.Parse(opt["audio-port"]);
            if (opt.ContainsKey("speed"))
            {
                node.Speed = num("speed");
                node.GPS.Heading = num("heading");
            }
            if (opt.ContainsKey("deviation"))
                node.BearingDeviation = num("deviation");

            GARMETIX.Spectrum.Logging.Logger.Setup(Path.Combine(node.LogsFolder, "FoxhuntNode.log"));
            node.Start();
            if (opt.ContainsKey("ftp-port"))
                Console.WriteLine("Recordings served on FTP port " + opt["ftp-port"]);

            // Ctrl+C closes the open recording file and tells the clients the node is closing.
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            node.Stop();
            return 0;
        }
    }
}
