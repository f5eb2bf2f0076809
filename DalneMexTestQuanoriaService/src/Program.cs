/*
 * Opens a WCF host for Services, which receives the storage folder from the second argument and
 * every argument after it as credentials, then parks the main thread.
 */
namespace DalneMex.Test.QuanoriaService
{
    using System;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading;

    /// <summary>
    /// Hosts the test service: DalneMexTestQuanoriaService.exe address storagePath user:password...
    /// Runs until the process is ended.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Aufruf: DalneMexTestQuanoriaService.exe <Adresse> <Ablageordner> [Benutzer:Passwort ...]");
                Environment.Exit(1);
            }
            var host = new ServiceHost(new Services(args[1], args.Skip(2).ToArray()));
            // The message size limit is raised to int.MaxValue so large uploads are not refused by
            // the binding's default limit.
            host.AddServiceEndpoint(typeof(ServicesSoap), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new Uri(args[0]));
            host.Open();
            Console.WriteLine("Quanoria-Testdienst läuft unter " + args[0]);
            // Sleeping forever keeps the open host serving; the host is never closed.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
