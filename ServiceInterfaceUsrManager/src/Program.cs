using ServiceInterface.UsrManager.ServiceContracts;
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace ServiceInterface.UsrManager
{
    /// <summary>
    /// Self-hosts the UsrManager service at the address in the config file.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// A host of the service with one BasicHttpBinding endpoint at the address, not yet open.
        /// The service's behaviour attributes are added where the runtime has not read them (Mono).
        /// </summary>
        public static ServiceHost CreateHost(string pszAddress)
        {
            ServiceHost oHost = new ServiceHost(typeof(ServiceImplementation.UsrManager));

            foreach (IServiceBehavior oBehavior in typeof(ServiceImplementation.UsrManager).GetCustomAttributes(typeof(IServiceBehavior), true))
            {
                if (!oHost.Description.Behaviors.Contains(oBehavior.GetType()))
                    oHost.Description.Behaviors.Add(oBehavior);
            }
            oHost.AddServiceEndpoint(typeof(IUsrManagerService), new BasicHttpBinding(), pszAddress);
            return oHost;
        }

        public static void Main()
        {
            ServiceHost oHost = CreateHost(ConfigurationManager.AppSettings["ServiceAddress"]);

            oHost.Open();
            Console.WriteLine("UsrManager listening at {0}", oHost.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
