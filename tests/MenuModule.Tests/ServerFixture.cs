using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.ServiceModel.Configuration;
using System.Threading.Tasks;
using BusinessService;
using Xunit;

namespace MenuModule.Tests
{
    /// <summary>
    /// Starts the stand-in business server on the loopback ports that the test configuration's
    /// client endpoint and task feed root name.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        private readonly int intSoapPort = ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints[0].Address.Port;
        private readonly int intFeedPort = new Uri(ConfigurationManager.AppSettings["TaskFeedServiceRoot"]).Port;
        private BusinessServer server;

        public ServerFixture()
        {
            Start();
        }

        public void Start()
        {
            server = new BusinessServer(intSoapPort, intFeedPort, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BusinessData.txt"));
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Starts an agent's asynchronous call and waits for the event args its callback gets.
        /// </summary>
        public static async Task<T> Callback<T>(Action<EventHandler<T>> start) where T : AsyncCompletedEventArgs
        {
            TaskCompletionSource<T> completion = new TaskCompletionSource<T>();
            start((sender, e) => completion.TrySetResult(e));
            Assert.Same(completion.Task, await Task.WhenAny(completion.Task, Task.Delay(30000)));
            return completion.Task.Result;
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
