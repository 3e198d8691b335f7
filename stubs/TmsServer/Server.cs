// Stand-in for the TMS server, which can't be had here: the /tms/client/... endpoints the client
// posts to, answered from a few clients seeded in this code and subscriptions kept in memory.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace TmsServer
{
    public class Server
    {
        private class Client
        {
            public int Id;
            public string Name;
            public string Manager;
        }

        private class Subscription
        {
            public long Id;
            public Client Client;
            public List<string> Items, Phones, Emails;
        }

        private static readonly Client[] Clients =
        {
            new Client { Id = 1, Name = "Acme Trading", Manager = "Zhang Wei" },
            new Client { Id = 2, Name = "Blue Harbour Logistics", Manager = "Li Na" },
            new Client { Id = 3, Name = "Cedar Retail", Manager = "Zhang Min" }
        };

        private const int PageSize = 20;

        private readonly SortedDictionary<long, Subscription> _subscriptions = new SortedDictionary<long, Subscription>();
        private readonly HttpListener _listener = new HttpListener();
        private long _lastId;

        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://localhost:5000/";
            new Server().Start(prefix);
            Console.WriteLine("TMS server stand-in listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on the prefix only and answers one request at a time on a background thread.
        /// </summary>
        public void Start(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (true)
            {
                var context = _listener.GetContext();
                object answer;
                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                    answer = new { status = "success", message = "", data = Answer(context.Request.Url.AbsolutePath, JObject.Parse(body)) };
                }
                catch (Exception ex)
                {
                    answer = new { status = "fail", message = ex.Message, data = (object)null };
                }
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private object Answer(string path, JObject body)
        {
            switch (path)
            {
                case "/tms/client/query":
                    return Clients.Select(c => new { id = c.Id, name = c.Name });
                case "/tms/client/subscribe/query":
                    var clientName = (string)body["clientName"] ?? "";
                    var managerName = (string)body["managerName"] ?? "";
                    var page = (int?)body["pageCount"] ?? 0;
                    return _subscriptions.Values
                        .Where(s => s.Client.Name.Contains(clientName) && s.Client.Manager.Contains(managerName))
                        .Skip(page * PageSize).Take(PageSize)
                        .Select(s => new { ID = s.Id, NAME = s.Client.Name, MANAGER_NAME = s.Client.Manager, PHONE = string.Join(",", s.Phones), EMAIL = string.Join(",", s.Emails), ITEM_VALUE = string.Join(",", s.Items) });
                case "/tms/client/subscribe/get":
                    var found = Find(body);
                    return new
                    {
                        id = found.Id,
                        clientName = found.Client.Name,
                        clientSubscribeNumberList = found.Phones.Select(p => new { numberValue = p, numberType = 1 })
                            .Concat(found.Emails.Select(e => new { numberValue = e, numberType = 2 })),
                        clientSubscribeItemList = found.Items.Select(i => new { itemValue = i })
                    };
                case "/tms/client/subscribe/add":
                    var clientId = (int?)body["clientId"];
                    var client = Clients.FirstOrDefault(c => c.Id == clientId);
                    if (client == null) throw new ArgumentException("no such client: " + clientId);
                    var added = new Subscription { Id = ++_lastId, Client = client };
                    Fill(added, body);
                    _subscriptions.Add(added.Id, added);
                    return added.Id;
                case "/tms/client/subscribe/update":
                    Fill(Find(body), body);
                    return 1;
                case "/tms/client/subscribe/delete":
                    _subscriptions.Remove(Find(body).Id);
                    return 1;
                default:
                    throw new ArgumentException("no such path: " + path);
            }
        }

        private Subscription Find(JObject body)
        {
            var id = (long?)body["id"];
            Subscription found;
            if (id == null || !_subscriptions.TryGetValue(id.Value, out found)) throw new ArgumentException("no such subscription: " + id);
            return found;
        }

        private static void Fill(Subscription subscription, JObject body)
        {
            subscription.Items = List(body["itemValue"]);
            subscription.Phones = List(body["phoneList"]);
            subscription.Emails = List(body["emailList"]);
        }

        private static List<string> List(JToken token)
        {
            return token?.ToObject<List<string>>() ?? new List<string>();
        }
    }
}
