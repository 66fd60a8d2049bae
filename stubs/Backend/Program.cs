// Stand-in of the game's backend server (Obtatix) and of the ipinfo country lookup: command-line entry.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Backend
{
    /// <summary>
    /// Runs BackendServer until Ctrl+C or SIGTERM.
    /// Arguments: --urls URL (env BACKEND_URL, default http://127.0.0.1:5080), --data FILE (env
    /// BACKEND_DATA, default backend-data.json next to the program), --store FILE (env
    /// BACKEND_STORE, default obtatix-backend-store.json in the temp folder; "none" keeps players in memory
    /// only).
    /// </summary>
    public class Program
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        public static int Main(string[] args)
        {
            string url = Setting(args, "--urls", "BACKEND_URL", DefaultUrl);
            string data = Setting(args, "--data", "BACKEND_DATA", null);
            string store = Setting(args, "--store", "BACKEND_STORE", Path.Combine(Path.GetTempPath(), "obtatix-backend-store.json"));

            if (store == "none") store = null;

            BackendServer server;
            try
            {
                server = BackendServer.Start(url, data, store);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Backend failed to start: " + e.Message);
                return 1;
            }
            server.Log = Console.Out;
            Console.WriteLine("Backend listening on " + server.Url);
            Console.WriteLine("Data file: " + server.DataFile);
            Console.WriteLine("Store file: " + server.StoreFile);

            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; done.Set(); };
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => { context.Cancel = true; done.Set(); }))
            {
                done.Wait();
            }
            server.Stop();
            Console.WriteLine("Backend stopped");
            return 0;
        }

        /// <summary>
        /// "--name value" or "--name=value" first, then the environment variable, then the default.
        /// </summary>
        private static string Setting(string[] args, string name, string envVar, string defaultValue)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == name && i + 1 < args.Length) return args[i + 1];
                if (args[i].StartsWith(name + "=")) return args[i].Substring(name.Length + 1);
            }
            string env = Environment.GetEnvironmentVariable(envVar);
            return String.IsNullOrEmpty(env) ? defaultValue : env;
        }
    }
}
