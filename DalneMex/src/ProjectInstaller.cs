using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace DalneMex
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nach dem Install wird der Service automatisch gestartet
        /// </summary>
        private void serviceInstaller_Committed(object sender, InstallEventArgs e)
        {
            // Must match the ServiceName set on the installer. The lookup below ignores case.
            String serviceName = "DalneMex";

            // Dier Liste der verfügbaren Services laden und auf unseren Servicenamen überprüfen
            ServiceController[] services = ServiceController.GetServices();
            // The service must be present in this list first, because reading Status for a service
            // that does not exist throws.
            bool serviceFound = false;
            foreach (ServiceController service in services)
                if (String.Compare(serviceName, service.ServiceName, true) == 0)
                    serviceFound = true;

            // Wenn unser Service gefunden wurde, und er angehalten ist starten wir ihn wieder
            if (serviceFound)
            {
                ServiceController controller = new ServiceController(serviceName);
                // A start is only requested when the service is stopped. The call does not wait
                // for it to reach Running.
                if (controller.Status == ServiceControllerStatus.Stopped)
                    controller.Start();
            }
        }

        private void serviceInstaller_BeforeUninstall(object sender, InstallEventArgs e)
        {
            String serviceName = "DalneMex";

            // Dier Liste der verfügbaren Services laden und auf unseren Servicenamen überprüfen
            ServiceController[] services = ServiceController.GetServices();
            bool serviceFound = false;
            foreach (ServiceController service in services)
                if (String.Compare(serviceName, service.ServiceName, true) == 0)
                    serviceFound = true;

            // Wenn unser Service gefunden wurde, und er läuft stoppen wir ihn
            if (serviceFound)
            {
                ServiceController controller = new ServiceController(serviceName);
                // A stop is only requested when the service is Running, so a service that is
                // starting or pausing is left alone.
                if (controller.Status == ServiceControllerStatus.Running)
                    controller.Stop();
            }
        }

        private void serviceInstaller_BeforeRollback(object sender, InstallEventArgs e)
        {
            // Rollback reuses the uninstall step, so a running service is stopped before the
            // installation is undone.
            serviceInstaller_BeforeUninstall(sender, e);
        }
    }
}
