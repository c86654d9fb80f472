/*
 * Builds tracking requests from IxveroItem definitions and sends them as GET requests, run as
 * coroutines on an IxveroIO object. Track drops items that fail IsValid, and sends nothing when
 * offline or when tracking is disabled in game settings. Each request carries campaign,
 * interaction, user and session ids, nine parameters resolved through ReflectiveStrings, and a
 * counter kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Static facade for analytics tracking; every Track call first ensures a single IxveroIO host
/// exists to run the request coroutines.
/// </summary>
public class Ixvero {
    private static IxveroIO io = null;

    public static string sessionID {
        get { return SessionHandler.sessionId; }
    }

    public static string userID {
        get { return SessionHandler.clientId; }
    }

    static int interactionCount {
        get {
            return PlayerPrefs.GetInt("Ixvero_interactionCount", 0);
        }
        set {
            PlayerPrefs.SetInt("Ixvero_interactionCount", value);
        }
    }

    public static void Init() {
        if (io == null) {
            io = new GameObject("IxveroIO").AddComponent<IxveroIO>();
            // io is assigned before OnFocus, so the Track call this leads to finds io set and does
            // not create a second host.
            io.OnFocus();
        }
    }
    
    public static void FindAndTrack(string definitionName) {
        IxveroItem data = new IxveroItem();
        // Names with no matching definition are ignored.
        if (GameSettings.instance.definition.GetIxveroItem(ref data, definitionName))
            Track(data);
    }

    public static void Track(IxveroItem item) {
        Init();

        if (!item.IsValid())
            return;

        if (Application.internetReachability != NetworkReachability.NotReachable && GameSettings.instance.definition.ixveroEnabled) {
            io.StartCoroutine(AsyncTrack(item));
        }
    }
    
    static IEnumerator AsyncTrack(IxveroItem item) {
        string url = item.url == string.Empty ? "http://tracking.example/raw/plot.txt" : item.url;
        url += "?ca=" + item.campaignID;
        url += "&in=" + item.interactionID;
        url += "&us=" + userID;
        url += "&se=" + sessionID;
        url += "&so=" + 0;
        
        // EscapeURL turns spaces into "+", which is replaced here with "%20".
        url += "&px1=" + WWW.EscapeURL(ReflectiveStrings.GetValue(item.stringParamOne)).Replace("+", "%20");
        url += "&px2=" + WWW.EscapeURL(ReflectiveStrings.GetValue(item.stringParamTwo)).Replace("+", "%20");
        url += "&px3=" + WWW.EscapeURL(ReflectiveStrings.GetValue(item.stringParamThree)).Replace("+", "%20");
        url += "&px4=" + WWW.EscapeURL(ReflectiveStrings.GetValue(item.stringParamFour)).Replace("+", "%20");
        url += "&px5=" + WWW.EscapeURL(ReflectiveStrings.GetValue(item.stringParamFive)).Replace("+", "%20");

        url += "&px6=" + WWW.EscapeURL(ReflectiveStrings.GetValue(item.intParamOne)).Replace("+", "%20");
        url += "&px7=" + WWW.EscapeURL(ReflectiveStrings.GetValue(item.intParamTwo)).Replace("+", "%20");
        url += "&px8=" + WWW.EscapeURL(ReflectiveStrings.GetValue(item.intParamThree)).Replace("+", "%20");
        url += "&px9=" + WWW.EscapeURL(ReflectiveStrings.GetValue(item.intParamFour)).Replace("+", "%20");

        // Post-increment sends the current count and stores count + 1, so the first request ever
        // sends 0.
        url += "&px10=" + (interactionCount++).ToString();

        url += "&r=" + "";
        url += "&h=" + "";
        
        WWW www = new WWW(url);
        // The response is awaited but never read.
        yield return www;
    }
}
