// Stand-in for the SCADA server (DIAViewServer.exe) that the HMI client connects to: hosts
// ProjectService, UtilityService and FileManageService with BasicHttp on 127.0.0.1, at the port
// after the client's configured port (as the client's Http binding computes it), until "stop" or
// the end of its input.
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace DIAViewServer
{
    public static class Program
    {
        /// <summary>
        /// Arguments: [--port N] (the client's port; default 8000) [--project project.json] [--files folder].
        /// </summary>
        public static int Main(string[] args)
        {
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var port = 8000;
            var projectFile = Path.Combine(baseDirectory, "project.json");
            var files = Path.Combine(baseDirectory, "ProjectFiles");
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port":
                        port = int.Parse(args[i + 1]);
                        break;
                    case "--project":
                        projectFile = args[i + 1];
                        break;
                    case "--files":
                        files = args[i + 1];
                        break;
                }
            }

            var project = new ServerProject(projectFile, files);
            var address = "http://127.0.0.1:" + (port + 1) + "/";
            var hosts = new[]
            {
                Open(new ServiceHost(new ProjectServiceHost(project)), typeof(IProjectServiceHost), address + "ProjectService", TransferMode.Streamed),
                Open(new ServiceHost(new UtilityServiceHost()), typeof(LantaDex.HMI.ClientService.UtilityServiceReference.UtilityService), address + "UtilityService", TransferMode.Buffered),
                Open(new ServiceHost(new FileManageServiceHost(files)), typeof(LantaDex.HMI.ClientService.FileManageServiceReference.FileManageService), address + "FileManageService", TransferMode.Streamed)
            };
            Console.WriteLine("DIAViewServer ready on " + address);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "stop")
            {
            }

            foreach (var host in hosts)
            {
                host.Close();
            }

            Console.WriteLine("DIAViewServer stopped");
            return 0;
        }

        private static ServiceHost Open(ServiceHost host, Type contract, string address, TransferMode transferMode)
        {
            var binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                TransferMode = transferMode
            };
            var endpoint = host.AddServiceEndpoint(contract, binding, address);
            if (Type.GetType("Mono.Runtime") != null)
            {
                endpoint.Behaviors.Add(new MonoKnownTypes());
            }
            var debug = host.Description.Behaviors.Find<ServiceDebugBehavior>();
            if (debug != null)
            {
                debug.IncludeExceptionDetailInFaults = true;
            }

            host.Open();
            return host;
        }
    }
}
