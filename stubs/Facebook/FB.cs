// Stand-in for the Facebook SDK for Unity: sign-in of one local test user and a small Graph API
// kept in memory. Nothing leaves the machine. Answers come on a later frame, delivered by a hidden
// object kept across level loads; a fresh start of the app (Engine.Reset) signs out.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        POST
    }
}

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    internal FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; }
    public string Error { get; }
}

public static class FB
{
    const string TestUser = "{\"id\":\"1\",\"name\":\"Test Player\",\"first_name\":\"Test\"}";
    static Session session;

    // The hidden object: the signed-in user, the posted score and the answers still to deliver.
    class Session : MonoBehaviour
    {
        public string userId;
        public int score;
        public List<Action> due = new List<Action>();

        void Update()
        {
            var now = due;
            due = new List<Action>();
            foreach (var answer in now)
            {
                try
                {
                    answer();
                }
                catch (Exception e)
                {
                    Debug.Log(e.GetType().Name + " in a Facebook callback: " + e.Message);
                }
            }
        }
    }

    static Session Current
    {
        get
        {
            if (Live == null)
            {
                var host = new GameObject("Facebook");
                Engine.Keep(host);
                session = host.AddComponent<Session>();
            }
            return session;
        }
    }

    static Session Live => session != null && !session.gameObject.destroyed ? session : null;

    public static bool IsLoggedIn => Live?.userId != null;
    public static string UserId => Live?.userId ?? "";

    /// <summary>
    /// onHideUnity is never called because no dialog ever covers the game. The real SDK calls it
    /// when its dialogs show or hide.
    /// </summary>
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse = null)
    {
        Later(() => onInitComplete());
    }

    /// <summary>
    /// The scope is ignored: the test user is signed in with no prompt, where the real SDK asks the
    /// player for those permissions.
    /// </summary>
    public static void Login(string scope, FacebookDelegate callback)
    {
        Later(() =>
        {
            Current.userId = "1";
            callback(new FBResult(TestUser, null));
        });
    }

    public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
    {
        Later(() => callback(Graph(query, method, formData)));
    }

    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "")
    {
        Console.WriteLine($"feed: {linkCaption} ({linkName}, {link}, {picture}): {linkDescription}");
    }

    public static void AppRequest(string message, string title = "")
    {
        Console.WriteLine($"app request: {title}: {message}");
    }

    static void Later(Action answer)
    {
        Current.due.Add(answer);
    }

    static FBResult Graph(string query, Facebook.HttpMethod method, Dictionary<string, string> formData)
    {
        if (!IsLoggedIn)
        {
            return new FBResult(null, "not signed in");
        }
        if (method == Facebook.HttpMethod.POST && query == "/me/scores")
        {
            Current.score = int.Parse(formData["score"]);
            return new FBResult("true", null);
        }
        if (method == Facebook.HttpMethod.GET && query.StartsWith("/app/scores"))
        {
            return new FBResult("{\"data\":[{\"score\":" + Current.score + ",\"user\":" + TestUser + "}]}", null);
        }
        if (method == Facebook.HttpMethod.GET && query.StartsWith("/me?"))
        {
            return new FBResult(TestUser, null);
        }
        if (method == Facebook.HttpMethod.GET && query.Contains("/picture?"))
        {
            var user = query.Split('/')[1];
            return new FBResult("{\"data\":{\"url\":\"https://graph.example/" + user + "/picture.png\"}}", null);
        }
        return new FBResult(null, "unknown call: " + method + " " + query);
    }
}
