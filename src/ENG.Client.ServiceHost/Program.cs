/*
 * Opens one ServiceHost for each type in the proxy assembly that carries ServiceBehaviorAttribute.
 * Each host listens over net.tcp with security off, with an endpoint for each service-contract
 * interface of that type. Types are taken in name order, so each service gets the same port on
 * every run. Each host's base address is printed to standard output, and the process then waits
 * until standard input ends before aborting every host it opened.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy;

namespace Welbetor.IA.iPCS.ChronusENG.Client.ServiceHost
{
    /// <summary>
    /// Opens every service of the proxy assembly and keeps them open until standard input ends.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // A missing BaseAddress setting gives null, and the Uri constructor then throws before
            // any host exists.
            Uri baseAddress = new Uri(ConfigurationManager.AppSettings["BaseAddress"]);
            List<System.ServiceModel.ServiceHost> hosts = new List<System.ServiceModel.ServiceHost>();
            try
            {
                // Mono's net.tcp can't share a port between hosts: each service takes the next port after BaseAddress's.
                foreach (Type service in typeof(NativeMethods).Assembly.GetTypes().Where(t => t.IsDefined(typeof(ServiceBehaviorAttribute), false)).OrderBy(t => t.Name))
                {
                    UriBuilder address = new UriBuilder(baseAddress) { Port = baseAddress.Port + hosts.Count };
                    address.Path = address.Path.TrimEnd('/') + "/" + service.Name;
                    System.ServiceModel.ServiceHost host = new System.ServiceModel.ServiceHost(service, address.Uri);
                    NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
                    foreach (Type contract in service.GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false)))
                    {
                        host.AddServiceEndpoint(contract, binding, string.Empty);
                    }

                    // The host is added before Open, so one that fails to open is still aborted in
                    // the finally block.
                    hosts.Add(host);
                    host.Open();
                    Console.WriteLine(host.BaseAddresses[0]);
                }

                Console.Out.Flush();
                Console.In.ReadToEnd();
            }
            finally
            {
                // Mono hangs on Close(): abort.
                foreach (System.ServiceModel.ServiceHost host in hosts)
                {
                    host.Abort();
                }
            }
        }
    }
}
