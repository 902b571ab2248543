// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a sign-in service, so plain and local.
// Init calls back at once, signed in again when a login was kept. Login signs in a local user: id
// FB_USER_ID (default "1000"), name FB_USER_NAME (default "Local Player"), friends FB_FRIENDS
// (comma-separated names, default none); with FB_CANCEL=1 every login comes back cancelled. The login
// is kept across starts in a file beside the prefs file (UNITY_PREFS_FILE + ".facebook"; nothing is
// kept without one) until LogOut. FB.API answers "/me", "/me/picture" and "/me/friends" from that user
// (ResultDictionary, and RawResult as JSON); posts, shares and app requests are recorded in FB.Calls
// and in Engine.Log as "[facebook] ...", and succeed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IShareResult : IResult { }
    public interface IAppRequestResult : IResult { }

    sealed class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult
    {
        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; private set; }
        public AccessToken AccessToken { get; private set; }
        public Texture2D Texture { get; private set; }

        static Result Of(Dictionary<string, object> answer) => new Result { ResultDictionary = answer, RawResult = Raw(answer) };
        static string Raw(object v) =>
            v is IDictionary<string, object> d ? "{" + string.Join(",", d.Select(kv => "\"" + kv.Key + "\":" + Raw(kv.Value))) + "}"
            : v is IEnumerable<object> l ? "[" + string.Join(",", l.Select(Raw)) + "]"
            : v is string t ? "\"" + t + "\"" : v is bool b ? (b ? "true" : "false") : Convert.ToString(v, CultureInfo.InvariantCulture);

        internal static Result Ok(Dictionary<string, object> answer, AccessToken token = null, Texture2D texture = null)
        {
            Result r = Of(answer);
            r.AccessToken = token;
            r.Texture = texture;
            return r;
        }
        internal static Result Fail(string message)
        {
            Result r = Of(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", message } } } });
            r.Error = message;
            return r;
        }
        internal static Result Cancel() { Result r = Of(new Dictionary<string, object> { { "cancelled", true } }); r.Cancelled = true; return r; }
    }

    public class AccessToken
    {
        internal AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
        {
            TokenString = tokenString; UserId = userId; Permissions = permissions.ToList();
        }
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; }
        public string UserId { get; }
        public IEnumerable<string> Permissions { get; }
    }

    public static class FB
    {
        /// <summary>What the game asked of the SDK: logins, posts, shares and app requests, in order.</summary>
        public static readonly List<string> Calls = new List<string>();
        static int posts;

        /// <summary>A fresh start of the player: not initialized, nobody signed in, nothing recorded.</summary>
        internal static void Reset() { IsInitialized = false; AccessToken.CurrentAccessToken = null; Calls.Clear(); posts = 0; }

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        static string Setting(string name, string fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : v;
        }
        static string UserId => Setting("FB_USER_ID", "1000");
        static string UserName => Setting("FB_USER_NAME", "Local Player");
        static List<object> Friends() =>
            Setting("FB_FRIENDS", "").Split(',').Select(n => n.Trim()).Where(n => n.Length > 0)
                .Select((n, i) => (object)new Dictionary<string, object> { { "id", UserId + (i + 1).ToString("00") }, { "name", n } }).ToList();

        static void Record(string what)
        {
            Calls.Add(what);
            Engine.Log.Add("[facebook] " + what.Replace("\n", "\\n"));
        }

        /// <summary>The file the login is kept in, beside the prefs file; null without one.</summary>
        static string Kept
        {
            get { return string.IsNullOrEmpty(PlayerPrefs.FilePath) ? null : PlayerPrefs.FilePath + ".facebook"; }
        }

        /// <summary>
        /// The onHideUnity argument is never called here, while the SDK calls it when its own
        /// overlay shows or hides over the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            if (!IsLoggedIn && Kept != null && File.Exists(Kept))
            {
                string[] kept = File.ReadAllLines(Kept);
                AccessToken.CurrentAccessToken = new AccessToken(kept[0], kept[1], kept.Skip(2));
            }
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// An empty body here. In the Facebook SDK this logs an app-activation event.
        /// </summary>
        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) =>
            LogIn("read", permissions, callback);
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) =>
            LogIn("publish", permissions, callback);

        /// <summary>
        /// No login dialog appears: the permissions asked are merged with those the same user id
        /// already holds and all are granted at once. In the SDK, the user can decline some.
        /// </summary>
        static void LogIn(string kind, IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            List<string> asked = (permissions ?? Enumerable.Empty<string>()).ToList();
            Record("login " + kind + " " + string.Join(",", asked));
            if (Environment.GetEnvironmentVariable("FB_CANCEL") == "1")
            {
                callback?.Invoke(Result.Cancel());
                return;
            }
            IEnumerable<string> had = IsLoggedIn && AccessToken.CurrentAccessToken.UserId == UserId ? AccessToken.CurrentAccessToken.Permissions : new string[0];
            var token = new AccessToken("local-token-" + UserId, UserId, had.Union(asked));
            AccessToken.CurrentAccessToken = token;
            if (Kept != null) File.WriteAllLines(Kept, new[] { token.TokenString, token.UserId }.Concat(token.Permissions));
            callback?.Invoke(Result.Ok(new Dictionary<string, object> {
                { "user_id", token.UserId }, { "access_token", token.TokenString }, { "granted_permissions", token.Permissions.ToList() } }, token));
        }

        public static void LogOut()
        {
            if (IsLoggedIn) Record("logout");
            AccessToken.CurrentAccessToken = null;
            if (Kept != null) File.Delete(Kept);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null) =>
            Graph(query, method, formData == null ? "" : string.Concat(formData.Select(kv => " " + kv.Key + "=\"" + kv.Value + "\"")), callback);

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData) =>
            Graph(query, method, formData == null ? "" : string.Concat(formData.fields.Select(kv => " " + kv.Key + "=\"" + kv.Value + "\""))
                + string.Concat(formData.files.Select(f => " " + f.name + "=" + (f.fileName ?? "file") + "(" + (f.data?.Length ?? 0) + " bytes)")), callback);

        /// <summary>
        /// Anything after the question mark, such as asked-for fields, is dropped, so /me always
        /// answers just id and name. /me/picture gives a blank 128 by 128 texture rather than the
        /// user's photo.
        /// </summary>
        static void Graph(string query, HttpMethod method, string form, FacebookDelegate<IGraphResult> callback)
        {
            string path = query ?? "";
            int q = path.IndexOf('?');
            if (q >= 0) path = path.Substring(0, q);
            path = path.Trim('/');
            if (method != HttpMethod.GET) Record("api " + method + " /" + path + form);
            Result result;
            if (!IsLoggedIn) result = Result.Fail("An active access token must be used to query information about the current user.");
            else if (method != HttpMethod.GET) result = Result.Ok(new Dictionary<string, object> { { "id", UserId + "_" + ++posts } });
            else if (path == "me") result = Result.Ok(new Dictionary<string, object> { { "id", UserId }, { "name", UserName } });
            else if (path == "me/picture") result = Result.Ok(new Dictionary<string, object>(), texture: new Texture2D(128, 128) { name = UserName + " picture" });
            else if (path == "me/friends")
            {
                List<object> friends = Friends();
                result = Result.Ok(new Dictionary<string, object> { { "data", friends },
                    { "summary", new Dictionary<string, object> { { "total_count", friends.Count } } } });
            }
            else result = Result.Fail("Unknown path components: /" + path);
            callback?.Invoke(result);
        }

        /// <summary>
        /// No share dialog appears and nothing is fetched from the links. Unlike the SDK, where the
        /// user can cancel, the share always succeeds.
        /// </summary>
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Record("share link=" + contentURL + " title=\"" + contentTitle + "\" description=\"" + contentDescription + "\" photo=" + photoURL);
            callback?.Invoke(Result.Ok(new Dictionary<string, object> { { "postId", UserId + "_" + ++posts } }));
        }

        /// <summary>
        /// No dialog is shown. excludeIds, maxRecipients and data are ignored, and with no
        /// recipients given, the request goes to every friend in FB_FRIENDS rather than to those
        /// the user picks.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Record("app request title=\"" + title + "\" message=\"" + message + "\"" + (filters == null ? "" : " filters=" + string.Join(",", filters))
                + (to == null ? "" : " to=" + string.Join(",", to)));
            List<object> sentTo = to != null ? to.Cast<object>().ToList() : Friends().Select(f => ((Dictionary<string, object>)f)["id"]).ToList();
            callback?.Invoke(Result.Ok(new Dictionary<string, object> { { "request", (++posts).ToString() }, { "to", sentTo } }));
        }
    }
}
