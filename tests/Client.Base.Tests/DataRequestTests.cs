using Client.Base.Data;
using DataAccess;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Client.Base.Tests
{
    public class DataRequestTests
    {
        /// <summary>
        /// A loopback port that nothing listens on at the moment.
        /// </summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void QueryForDataTableGivesNullWhenTheServerCannotBeReached()
        {
            DataRequest.ServerUrl = "http://127.0.0.1:" + FreePort();

            Assert.Null(DataRequest.QueryForDataTable("/tms/client/subscribe/query", "{}", DataColumnUtils.IsSelectedDefaultFalse, true));
        }
    }
}
