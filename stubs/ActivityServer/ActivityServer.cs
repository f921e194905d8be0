// Stand-in for the online activity server that ActivityOnlineCtl talks to (not reachable from this
// machine): a plain HTTP server on loopback (127.0.0.1, a free port) answering the JSON POSTs the game
// sends — activity status, wheel / egg odds, drawn prizes (wheel, eggs, summer), real-prize claims,
// gift codes and complaints — from its own state, which a test may set. The game finds it through its
// ACTIVITY_SERVER setting (BaseAddress).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace ActivityServer
{
    public sealed class StandInServer : IDisposable
    {
        /// <summary>One prize of an activity: its name, whether it is goods sent by post, its weight.</summary>
        public sealed class Prize
        {
            public string Name;
            public int IsGoods;
            public int Weight;
            internal Prize(string name, int isGoods, int weight) { Name = name; IsGoods = isGoods; Weight = weight; }
        }

        /// <summary>A prize a device drew: activity, prize index, and whether it was claimed.</summary>
        public sealed class Award
        {
            public string Device, Activity;
            public int AwardID;
            public bool Claimed;
        }

        readonly object m_Lock = new object();
        readonly HttpListener m_Listener = new HttpListener();

        /// <summary>"http://127.0.0.1:PORT/": the value for the game's ACTIVITY_SERVER setting.</summary>
        public string BaseAddress { get; private set; }

        /// <summary>Activities switched on ("eggs", "ZhuanPan", "SummerActivity", "DuiHuan").</summary>
        public readonly HashSet<string> OpenActivities = new HashSet<string> { "eggs", "ZhuanPan", "SummerActivity", "DuiHuan" };

        /// <summary>The UserEnabled the odds answer carries (1 on, 0 off).</summary>
        public int UserEnabled = 1;

        /// <summary>Prizes of each drawing activity, by index (the AwardID).</summary>
        public readonly Dictionary<string, List<Prize>> Prizes = new Dictionary<string, List<Prize>>
        {
            { "ZhuanPan", DefaultPrizes() },
            { "eggs", DefaultPrizes() },
            { "SummerActivity", DefaultPrizes() },
        };

        /// <summary>Gift codes not yet used → the activation code they give.</summary>
        public readonly Dictionary<string, string> GiftCodes = new Dictionary<string, string>();

        public readonly List<Award> Awards = new List<Award>();

        /// <summary>Complaints received: the JSON bodies as sent.</summary>
        public readonly List<string> Complaints = new List<string>();

        static List<Prize> DefaultPrizes()
        {
            return new List<Prize> { new Prize("谢谢参与", 0, 50), new Prize("10元话费", 0, 30), new Prize("玩偶", 1, 20) };
        }

        public static StandInServer Start()
        {
            var server = new StandInServer();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server.BaseAddress = "http://127.0.0.1:" + port + "/";
            server.m_Listener.Prefixes.Add(server.BaseAddress);
            server.m_Listener.Start();
            server.m_Listener.BeginGetContext(server.OnContext, null);
            return server;
        }

        void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = m_Listener.EndGetContext(result);
                m_Listener.BeginGetContext(OnContext, null);
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                return;
            }
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            object answer;
            lock (m_Lock)
                answer = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString["act"], body);
            byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "" : JsonSerializer.Serialize(answer));
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static string Field(JsonElement json, string key)
        {
            JsonElement value;
            if (json.ValueKind != JsonValueKind.Object || !json.TryGetProperty(key, out value)) return "";
            return value.ValueKind == JsonValueKind.String ? value.GetString() : value.ToString();
        }

        object Answer(string path, string act, string body)
        {
            JsonElement json;
            try { json = JsonDocument.Parse(body.Length > 0 ? body : "{}").RootElement.Clone(); }
            catch (JsonException) { json = JsonDocument.Parse("{}").RootElement.Clone(); }
            string device = Field(json, "IMEI"), type = Field(json, "ActivityType");
            if (path == "/complain/index.php")
            {
                Complaints.Add(body);
                return new Dictionary<string, object> { { "status", "1" } };
            }
            if (path != "/act/award.php") return null;
            switch (act)
            {
                case "status":
                    return new Dictionary<string, object> { { "ActivityEnabled", OpenActivities.Contains(type) } };
                case "click":
                case "eggsclick":
                {
                    List<Prize> prizes;
                    bool open = OpenActivities.Contains(type) && Prizes.TryGetValue(type, out prizes);
                    return new Dictionary<string, object>
                    {
                        { "UserEnabled", open ? UserEnabled : 0 },
                        { "Probability", open ? Prizes[type].Select(p => p.Weight).ToList() : new List<int>() },
                    };
                }
                case "getAward":
                case "getEggsAward":
                {
                    int id;
                    List<Prize> prizes;
                    bool saved = OpenActivities.Contains(type) && Prizes.TryGetValue(type, out prizes)
                        && int.TryParse(Field(json, "AwardID"), out id) && id >= 0 && id < prizes.Count;
                    if (saved)
                        Awards.Add(new Award { Device = device, Activity = type, AwardID = int.Parse(Field(json, "AwardID")) });
                    return new Dictionary<string, object> { { "SaveSuccessful", saved } };
                }
                case "exchange":
                {
                    Award award = Awards.FirstOrDefault(a => !a.Claimed && a.Device == device && a.Activity == type && a.AwardID.ToString() == Field(json, "AwardID"));
                    if (award == null || Field(json, "PhoneNum").Length == 0)
                        return new Dictionary<string, object> { { "Successful", false }, { "AwardPrize", "" }, { "isGoods", 0 } };
                    award.Claimed = true;
                    Prize prize = Prizes[type][award.AwardID];
                    return new Dictionary<string, object> { { "Successful", true }, { "AwardPrize", prize.Name }, { "isGoods", prize.IsGoods } };
                }
                case "getCode":
                {
                    string code, awardCode = Field(json, "awardCode");
                    if (!OpenActivities.Contains("DuiHuan") || !GiftCodes.TryGetValue(awardCode, out code))
                        return new Dictionary<string, object> { { "status", "1" }, { "code", "" } };
                    GiftCodes.Remove(awardCode);
                    return new Dictionary<string, object> { { "status", "0" }, { "code", code } };
                }
            }
            return null;
        }

        public void Dispose()
        {
            try { m_Listener.Stop(); m_Listener.Close(); } catch (ObjectDisposedException) { }
        }
    }
}
