using Client.Base.Data;
using Client.Base.Models;
using Common.Utils;
using DataAccess;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;
using static Client.Base.ViewModel.CustomerMessageSubscripUpdateViewModel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Client.Base.Tests
{
    /// <summary>
    /// Each job against its own TMS server stand-in, with the bodies the view models post.
    /// </summary>
    public class SubscriptionJobTests
    {
        public SubscriptionJobTests()
        {
            var url = "http://127.0.0.1:" + DataRequestTests.FreePort();
            new TmsServer.Server().Start(url + "/");
            DataRequest.ServerUrl = url;
        }

        private static int? Add(int? clientId, List<string> phoneList, List<string> emailList, List<string> itemValue)
        {
            var param = new { clientId = clientId, itemValue = itemValue, phoneList = phoneList, emailList = emailList };
            var result = DataRequest.Post<int?>("/tms/client/subscribe/add", JsonConvert.SerializeObject(param));
            Assert.Equal("success", result.Status);
            return result.Data;
        }

        private static ClientSubscribe Get(int? id)
        {
            return DataRequest.Query<ClientSubscribe>("/tms/client/subscribe/get", JsonConvert.SerializeObject(new { id = id })).Data;
        }

        private static DataTable Search(string clientName)
        {
            var param = new { clientName = clientName, managerName = "", pageCount = 0 };
            return DataRequest.QueryForDataTable("/tms/client/subscribe/query", JsonConvert.SerializeObject(param), DataColumnUtils.IsSelectedDefaultFalse, true);
        }

        private static List<string> List(params string[] values)
        {
            return values.ToList();
        }

        [Fact]
        public void SearchGivesTheMatchingRowsWithAnUncheckedSelectionColumnFirst()
        {
            Add(1, List("13812345678"), List(), List("BILL_PUBLISH"));
            Add(2, List(), List("ops@example.com"), List("SKU_ABNORMAL"));
            Add(2, List("13912345678"), List(), List("SKU_ABNORMAL"));

            var table = Search("Blue Harbour");

            Assert.Equal("IsSelected", table.Columns[0].ColumnName);
            Assert.Equal(2, table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Assert.False(bool.Parse(row["IsSelected"].ToString()));
                Assert.Equal("Blue Harbour Logistics", Converter.Convert<string>(row["NAME"]));
            }
            Assert.Equal(new int?[] { 2, 3 }, table.Rows.Cast<DataRow>().Select(r => Converter.Convert<int?>(r["ID"])));
        }

        [Fact]
        public void AddedSubscriptionComesBackFromGet()
        {
            var id = Add(1, List("13812345678", "13912345678"), List("a@example.com", "b@example.com"), List("BILL_PUBLISH", "SKU_ABNORMAL"));

            var subscribe = Get(id);

            Assert.Equal("Acme Trading", subscribe.clientName);
            Assert.Equal(new[] { "13812345678", "13912345678" }, subscribe.clientSubscribeNumberList.Where(n => n.numberType == 1).Select(n => n.numberValue));
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, subscribe.clientSubscribeNumberList.Where(n => n.numberType != 1).Select(n => n.numberValue));
            Assert.Equal(new[] { "BILL_PUBLISH", "SKU_ABNORMAL" }, subscribe.clientSubscribeItemList.Select(i => i.itemValue));
        }

        [Fact]
        public void UpdateReplacesTheLists()
        {
            var id = Add(3, List("13812345678"), List("a@example.com"), List("BILL_PUBLISH"));

            var param = new { id = id, itemValue = List("FBA_PACKAGE_ABNORMAL"), phoneList = List("15012345678"), emailList = List() };
            var result = DataRequest.Post<int?>("/tms/client/subscribe/update", JsonConvert.SerializeObject(param));

            Assert.Equal("success", result.Status);
            var subscribe = Get(id);
            Assert.Equal("15012345678", Assert.Single(subscribe.clientSubscribeNumberList).numberValue);
            Assert.Equal("FBA_PACKAGE_ABNORMAL", Assert.Single(subscribe.clientSubscribeItemList).itemValue);
        }

        [Fact]
        public void DeleteRemovesTheRowAndASecondDeleteFails()
        {
            Add(1, List("13812345678"), List(), List("BILL_PUBLISH"));
            var content = JsonConvert.SerializeObject(new { id = Converter.Convert<long>(Search("Acme").Rows[0]["ID"]) });

            Assert.Equal("success", DataRequest.Post<int?>("/tms/client/subscribe/delete", content).Status);
            Assert.Equal(0, Search("Acme").Rows.Count);

            var again = DataRequest.Post<int?>("/tms/client/subscribe/delete", content);
            Assert.Equal("fail", again.Status);
            Assert.False(string.IsNullOrEmpty(again.Message));
        }

        [Fact]
        public void ClientQueryGivesTheSeededClientsToPickFrom()
        {
            var clients = DataRequest.Query<List<OrganizationModel>>("/tms/client/query", "{}").Data;

            Assert.Equal(new int?[] { 1, 2, 3 }, clients.Select(c => c.Id));
            Assert.Equal(new[] { "Acme Trading", "Blue Harbour Logistics", "Cedar Retail" }, clients.Select(c => c.Name));
        }
    }
}
