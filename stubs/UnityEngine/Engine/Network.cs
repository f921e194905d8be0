// Stand-in for Unity's WWW and WWWForm (Unity is not on this machine): real HTTP through HttpClient on a background task — a GET, or a POST when there is data — that a coroutine can yield on until it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        byte[] m_Bytes = new byte[0];
        string m_Error;
        volatile bool m_Done;
        /// <summary>Requests not yet answered: meanwhile the player runs its frames in real time.</summary>
        internal static int s_InFlight;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var sendHeaders = headers != null ? new Dictionary<string, string>(headers) : new Dictionary<string, string>();
            Interlocked.Increment(ref s_InFlight);
            Task.Run(() => Send(url, postData, sendHeaders));
        }

        async Task Send(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, address);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                foreach (var h in headers)
                {
                    if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using (HttpResponseMessage response = await s_Client.SendAsync(request))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { m_Error = e is TaskCanceledException ? "no answer within 30 s" : e.Message; }
            finally { m_Done = true; Interlocked.Decrement(ref s_InFlight); }
        }

        public override bool keepWaiting { get { return !m_Done; } }
        /// <summary>Null while running and on success; the failure's message otherwise.</summary>
        public string error { get { return m_Done ? m_Error : null; } }
        internal byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
    }
}
