// Stand-in for Util, the helper that the Facebook SDK's samples shipped: picture paths and the
// reading of the Graph's answers, with MiniJSON.
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public static class Util
{
    public static string GetPictureURL(string facebookID, int width, int height)
    {
        return "/" + facebookID + "/picture?width=" + width + "&height=" + height + "&redirect=false";
    }

    public static string DeserializePictureURLString(string response)
    {
        var data = (Dictionary<string, object>)((Dictionary<string, object>)Json.Deserialize(response))["data"];
        return (string)data["url"];
    }

    // The "data" list of a scores answer; empty when there is none.
    public static List<object> DeserializeScores(string response)
    {
        var answer = Json.Deserialize(response) as Dictionary<string, object>;
        return answer != null && answer.TryGetValue("data", out var data) ? (List<object>)data : new List<object>();
    }

    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
