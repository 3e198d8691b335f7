using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Data;
using System.Net;
using System.Text;

namespace DataAccess
{
    /// <summary>
    /// The server's answer: {"status": "success" | "fail", "message": "...", "data": ...}.
    /// </summary>
    public class DataResult<T>
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public T Data { get; set; }
    }

    /// <summary>
    /// Posts JSON to the TMS server at ServerUrl, the appSettings key of that name.
    /// </summary>
    public static class DataRequest
    {
        public static string ServerUrl { get; set; } = ConfigurationManager.AppSettings["ServerUrl"];

        /// <summary>
        /// A network error throws; the callers catch it.
        /// </summary>
        public static DataResult<T> Post<T>(string url, string content)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                var answer = client.UploadString(ServerUrl + url, content);
                return JsonConvert.DeserializeObject<DataResult<T>>(answer);
            }
        }

        public static DataResult<T> Query<T>(string url, string content)
        {
            return Post<T>(url, content);
        }

        /// <summary>
        /// The rows of a successful answer as a table with column added, first when first is
        /// true; null on any failure, as it runs in a BackgroundWorker.
        /// </summary>
        public static DataTable QueryForDataTable(string url, string content, DataColumn column, bool first)
        {
            try
            {
                var result = Post<DataTable>(url, content);
                if (result.Status != "success") return null;
                var table = result.Data;
                table.Columns.Add(column);
                if (first) column.SetOrdinal(0);
                return table;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
