// Stand-in for the program's business server, which can't be had here: the SOAP business service
// and the OData task feed, on 127.0.0.1, answering from the data in BusinessData.txt.
// Start: mono BusinessService.exe [soapPort feedPort]; without arguments the ports come from
// BusinessService.exe.config.
using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Common.SmartePDSService;

namespace BusinessService
{
    public class BusinessServer : IDisposable
    {
        private readonly ServiceHost host;
        private readonly TaskFeed feed;

        public BusinessServer(int intSoapPort, int intFeedPort, string strDataPath)
        {
            BusinessData data = BusinessData.Load(strDataPath);
            host = new ServiceHost(new BusinessServiceImpl(data), new Uri("http://127.0.0.1:" + intSoapPort + "/BusinessService"));
            host.AddServiceEndpoint(typeof(IService), new BasicHttpBinding(), "");
            host.Open();
            feed = new TaskFeed(data, intFeedPort);
        }

        public void Dispose()
        {
            feed.Dispose();
            host.Close();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int intSoapPort = int.Parse(args.Length > 1 ? args[0] : ConfigurationManager.AppSettings["SoapPort"]);
            int intFeedPort = int.Parse(args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["FeedPort"]);
            using (new BusinessServer(intSoapPort, intFeedPort, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BusinessData.txt")))
            {
                Console.WriteLine("Business service: http://127.0.0.1:" + intSoapPort + "/BusinessService");
                Console.WriteLine("Task feed:        http://127.0.0.1:" + intFeedPort + "/TaskFeed/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
