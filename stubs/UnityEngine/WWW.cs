// Stand-in for the engine's WWW: a real HTTP GET (System.Net.Http) that starts when it is built;
// `yield return www` waits until it is done. UNITY_WWW_REDIRECT points the code's fixed addresses
// at this machine (an address it does not cover is not fetched and ends in an error): comma-separated "prefix=replacement" pairs, e.g.
// "https://play.google.com=http://127.0.0.1:8080,http://www.timeapi.org=http://127.0.0.1:8080".
// Also WWWForm, the fields and files a form post carries.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<(byte[] body, string error)> request;

        public WWW(string url)
        {
            this.url = url;
            string local = Redirect(url);
            request = local == null
                ? Task.FromResult((new byte[0], "not fetched: " + url + " is not pointed at this machine (UNITY_WWW_REDIRECT)"))
                : Get(local);
        }

        public string url { get; }
        public bool isDone => request.IsCompleted;
        public override bool keepWaiting => !isDone;
        public byte[] bytes => isDone ? request.Result.body : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public string error => isDone ? request.Result.error : null;

        /// <summary>The address after the first UNITY_WWW_REDIRECT prefix that matches it; null when
        /// none does, as no outside address is fetched.</summary>
        internal static string Redirect(string url)
        {
            string setting = Environment.GetEnvironmentVariable("UNITY_WWW_REDIRECT");
            if (string.IsNullOrEmpty(setting)) return null;
            foreach (string pair in setting.Split(','))
            {
                int eq = pair.IndexOf("=http", StringComparison.Ordinal);
                if (eq < 0) continue;
                string prefix = pair.Substring(0, eq).Trim();
                if (prefix.Length > 0 && url.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    return pair.Substring(eq + 1).Trim() + url.Substring(prefix.Length);
            }
            return null;
        }

        static async Task<(byte[], string)> Get(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    return response.IsSuccessStatusCode ? (body, null) : (body, (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                return (new byte[0], e.InnerException?.Message ?? e.Message);
            }
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        internal readonly List<(string name, byte[] data, string fileName)> files = new List<(string, byte[], string)>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) =>
            files.Add((fieldName, contents, fileName));
    }
}
