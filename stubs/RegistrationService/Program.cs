// Stand-in for the hosted registration web service (users, sessions, licences) that
// Belrelio.SaaS's UserService calls. Start: RegistrationService [--port N] (default 8733);
// it listens on 127.0.0.1 only until Ctrl+C.
using System;
using System.Threading;

namespace Belrelio.Stubs.RegistrationService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 8733;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);

            using (RegistrationServer server = new RegistrationServer(port))
            {
                server.Start();
                Console.WriteLine("Registration service stand-in at " + server.Address);
                Console.WriteLine("Point the client at it: BELRELIO_REGISTRATION_SERVICE=" + server.Address);
                ManualResetEventSlim stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.Wait();
            }
        }
    }
}
