// Stands in for the ČSSZ e-Podání (VREP) gateway: hosts its submission service on
// http://127.0.0.1:<port>/ over BasicHttpBinding, with the "ČSSZ" key that opens the submissions.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using ePodani.Submissions.WS;

namespace Vrep
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: mono Vrep.exe <port> <cssz-cert.pfx> <pfx-password> <data.xml>");
                Environment.Exit(2);
            }
            var service = new SubmissionService(new X509Certificate2(args[1], args[2]), Path.GetFullPath(args[3]));
            var url = "http://127.0.0.1:" + args[0] + "/";
            var host = new ServiceHost(service, new Uri(url));
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max };
            host.AddServiceEndpoint(typeof(ISubmissionService), binding, "");
            host.Open();
            Console.WriteLine("listening on " + url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
