// Stand-in for the Facebook SDK (Facebook.Unity): sign-in and sharing for a stand-in user, Graph calls the game makes, app requests kept in memory; Canvas payments always answer unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST }

    public enum ShareDialogMode { NATIVE }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IShareResult : IResult { }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    public interface IAppLinkResult : IResult { }

    public interface IAppInviteResult : IResult { }

    public interface IPayResult : IResult { }

    public class FBResult : ILoginResult, IShareResult, IGraphResult, IAppRequestResult, IAppLinkResult, IAppInviteResult, IPayResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public Texture2D Texture { get; set; }
        public string RequestID { get; set; }
        public IEnumerable<string> To { get; set; }

        public static FBResult Answer(Dictionary<string, object> dictionary)
        {
            FBResult result = new FBResult();
            result.ResultDictionary = dictionary;
            result.RawResult = JsonSerializer.Serialize(dictionary);
            return result;
        }

        public static FBResult Failure(string error)
        {
            FBResult result = new FBResult();
            result.Error = error;
            result.RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { { "error", error } });
            return result;
        }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }

        internal AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = permissions;
        }
    }

    public static class FB
    {
        // The stand-in user who signs in on this device.
        const string userId = "100000000000001";
        static readonly string userName = Environment.UserName;
        const string appLink = "https://fb.me/stand-in-app";

        static bool initialized;
        static List<Dictionary<string, object>> requests = new List<Dictionary<string, object>>();
        static int lastId;

        static FB()
        {
            Engine.Resetting += () =>
            {
                initialized = false;
                AccessToken.CurrentAccessToken = null;
                requests.Clear();
                lastId = 0;
            };
        }

        public static bool IsInitialized
        {
            get { return initialized; }
        }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static class Mobile
        {
            public static ShareDialogMode ShareDialogMode { get; set; }
        }

        public static class Canvas
        {
            public static void Pay(string product, string action, int quantity, int? quantityMin, int? quantityMax,
                string requestId, string pricepointId, string testCurrency, FacebookDelegate<IPayResult> callback)
            {
                Engine.NextFrame(() => callback(FBResult.Failure("The payment for " + product + " was not made.")));
            }
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            Engine.NextFrame(() =>
            {
                initialized = true;
                onInitComplete();
            });
        }

        public static void ActivateApp()
        {
            Debug.Log("Facebook: app activated");
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            List<string> granted = permissions.ToList();
            Engine.NextFrame(() =>
            {
                AccessToken.CurrentAccessToken = new AccessToken(userId, granted);
                callback(FBResult.Answer(new Dictionary<string, object>
                {
                    { "user_id", userId },
                    { "permissions", string.Join(",", granted) },
                }));
            });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Engine.NextFrame(() => callback(FBResult.Answer(new Dictionary<string, object> { { "postId", userId + "_" + NewId() } })));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData = null)
        {
            Engine.NextFrame(() => callback(Graph(query, method, formData)));
        }

        static FBResult Graph(string query, HttpMethod method, WWWForm formData)
        {
            if (!IsLoggedIn)
                return FBResult.Failure("Not signed in to Facebook.");

            string path = query.TrimStart('/');
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            int question = path.IndexOf('?');
            if (question >= 0)
            {
                foreach (string pair in path.Substring(question + 1).Split('&'))
                {
                    string[] parts = pair.Split('=');
                    parameters[parts[0]] = parts.Length > 1 ? parts[1] : "";
                }
                path = path.Substring(0, question);
            }

            if (path == "me/photos" && method == HttpMethod.POST)
            {
                if (formData == null || !formData.binaries.Values.Any(bytes => bytes != null && bytes.Length > 0))
                    return FBResult.Failure("The upload carries no image.");
                string photoId = NewId();
                return FBResult.Answer(new Dictionary<string, object> { { "id", photoId }, { "post_id", userId + "_" + photoId } });
            }
            if (path == "me" && method == HttpMethod.GET)
            {
                return FBResult.Answer(new Dictionary<string, object> { { "id", userId }, { "name", userName } });
            }
            if (path == "me/picture" && method == HttpMethod.GET)
            {
                string width, height;
                FBResult result = new FBResult();
                result.Texture = new Texture2D(
                    parameters.TryGetValue("width", out width) ? int.Parse(width) : 50,
                    parameters.TryGetValue("height", out height) ? int.Parse(height) : 50);
                return result;
            }
            if (path == "me/apprequests" && method == HttpMethod.GET)
            {
                string limit;
                IEnumerable<Dictionary<string, object>> newestFirst = Enumerable.Reverse(requests);
                if (parameters.TryGetValue("limit", out limit))
                    newestFirst = newestFirst.Take(int.Parse(limit));
                return FBResult.Answer(new Dictionary<string, object> { { "data", newestFirst.Cast<object>().ToList() } });
            }
            return FBResult.Failure("Unsupported " + method + " request: " + query);
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            List<string> recipients = to == null ? new List<string>() : to.ToList();
            Engine.NextFrame(() =>
            {
                if (!IsLoggedIn)
                {
                    callback(FBResult.Failure("An app request needs a signed-in user."));
                    return;
                }
                string requestId = NewId();
                requests.Add(new Dictionary<string, object>
                {
                    { "id", requestId },
                    { "from", new Dictionary<string, object> { { "id", AccessToken.CurrentAccessToken.UserId }, { "name", userName } } },
                    { "message", message },
                });
                FBResult result = FBResult.Answer(new Dictionary<string, object> { { "request", requestId }, { "to", recipients } });
                result.RequestID = requestId;
                result.To = recipients;
                callback(result);
            });
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            Engine.NextFrame(() => callback(FBResult.Answer(new Dictionary<string, object> { { "url", appLink } })));
        }

        static string NewId()
        {
            lastId++;
            return (1000000000L + lastId).ToString();
        }
    }
}
