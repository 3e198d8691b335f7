using Client.Base.Data;
using DataAccess;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Client.Base.Tests
{
    public class DataRequestTests
    {
        [Fact]
        public void QueryForDataTableGivesNullWhenTheServerCannotBeReached()
        {
            // A port that was free a moment ago has nothing listening on it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            DataRequest.ServerUrl = "http://127.0.0.1:" + port;

            Assert.Null(DataRequest.QueryForDataTable("/tms/client/subscribe/query", "{}", DataColumnUtils.IsSelectedDefaultFalse, true));
        }
    }
}
