/*
 * Entry point that hands one Timer service instance to the service control manager through
 * ServiceBase.Run.
 */
using System.ServiceProcess;

namespace DalneMex.Service
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[] 
            { 
                new Timer() 
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
