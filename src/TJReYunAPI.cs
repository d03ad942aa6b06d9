/*
 * Posts event reports as JSON to a fixed REST endpoint, with one endpoint name per static method.
 * Awake stores the component as a static Instance, which every static method needs for the AppID
 * field and to start the upload coroutine. Before Awake, or once the object is destroyed, calls
 * return silently. Each method builds an object holding appid and a nested context with the device
 * identifier, adding "who" for all but install and startup. It serialises this with MiniJSON and
 * sends it through Request, and results only reach the Unity log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TJReYunAPI : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so with several components the last one to wake is used.
    /// </summary>
    private static TJReYunAPI Instance;

    /// <summary>
    /// Each request appends its endpoint name to this base, for example "install" or "heartbeat".
    /// </summary>
    private const string Url = "http://log.reyun.com/receive/rest/";

    public string AppID;
    
    /// <summary>
    /// Returns the same device identifier that also goes into context.deviceid.
    /// </summary>
    private static string Who
    {
        get
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    private static IEnumerator Request(string api, string data)
    {
        // Giving WWW a body makes it send a POST.
        WWW www = new WWW(Url + api, System.Text.Encoding.UTF8.GetBytes(data));
        // The yield suspends until the response arrives. Success and failure are only logged, with
        // no retry.
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.text);
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    public static void Install()
    {
        // Unity's bool conversion is false for a destroyed component as well as for null.
        if (!Instance)
            return;

        Dictionary<string, object> hash = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();
        hash["appid"] = Instance.AppID;
        hash["context"] = context;
        context["deviceid"] = SystemInfo.deviceUniqueIdentifier;

        // The body has the shape {"appid":AppID,"context":{"deviceid":...}}.
        Instance.StartCoroutine(Request("install", MiniJSON.Json.Serialize(hash)));
    }

    public static void Startup()
    {
        if (!Instance)
            return;

        Dictionary<string, object> hash = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();
        hash["appid"] = Instance.AppID;
        hash["context"] = context;
        context["deviceid"] = SystemInfo.deviceUniqueIdentifier;

        Instance.StartCoroutine(Request("startup", MiniJSON.Json.Serialize(hash)));
    }

    public static void Register()
    {
        if (!Instance)
            return;

        Dictionary<string, object> hash = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();
        hash["appid"] = Instance.AppID;
        hash["who"] = Who;
        hash["context"] = context;
        context["deviceid"] = SystemInfo.deviceUniqueIdentifier;

        Instance.StartCoroutine(Request("register", MiniJSON.Json.Serialize(hash)));
    }

    public static void Loggedin()
    {
        if (!Instance)
            return;

        Dictionary<string, object> hash = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();
        hash["appid"] = Instance.AppID;
        hash["who"] = Who;
        hash["context"] = context;
        context["deviceid"] = SystemInfo.deviceUniqueIdentifier;

        Instance.StartCoroutine(Request("loggedin", MiniJSON.Json.Serialize(hash)));
    }

    /// <summary>
    /// Adds seven payment fields to context, each set to an empty string.
    /// </summary>
    public static void Payment()
    {
        if (!Instance)
            return;

        Dictionary<string, object> hash = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();
        hash["appid"] = Instance.AppID;
        hash["who"] = Who;
        hash["context"] = context;
        context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
        context["currencyAmount"] = "";
        context["currencytype"] = "";
        context["iapamount"] = "";
        context["iapname"] = "";
        context["paymenttype"] = "";
        context["transactionid"] = "";
        context["virtualcoinamount"] = "";

        Instance.StartCoroutine(Request("payment", MiniJSON.Json.Serialize(hash)));
    }

    public static void Economy()
    {
        if (!Instance)
            return;

        Dictionary<string, object> hash = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();
        hash["appid"] = Instance.AppID;
        hash["who"] = Who;
        hash["context"] = context;
        context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
        context["itemamount"] = "";
        context["itemname"] = "";
        context["itemtotalprice"] = "";

        Instance.StartCoroutine(Request("economy", MiniJSON.Json.Serialize(hash)));
    }

    public static void Quest()
    {
        if (!Instance)
            return;

        Dictionary<string, object> hash = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();
        hash["appid"] = Instance.AppID;
        hash["who"] = Who;
        hash["context"] = context;
        context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
        context["questid"] = "";
        context["queststatus"] = "";
        context["questtype"] = "";

        Instance.StartCoroutine(Request("quest", MiniJSON.Json.Serialize(hash)));
    }

    public static void Event(string id)
    {
        if (!Instance)
            return;

        Dictionary<string, object> hash = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();
        hash["appid"] = Instance.AppID;
        hash["who"] = Who;
        // Event is the only method that sends a caller-supplied value, placing id under "what".
        hash["what"] = id;
        hash["context"] = context;
        context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
        
        Instance.StartCoroutine(Request("event", MiniJSON.Json.Serialize(hash)));
    }

    public static void Heartbeat()
    {
        if (!Instance)
            return;

        Dictionary<string, object> hash = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();
        hash["appid"] = Instance.AppID;
        hash["who"] = Who;
        hash["context"] = context;
        context["deviceid"] = SystemInfo.deviceUniqueIdentifier;

        Instance.StartCoroutine(Request("heartbeat", MiniJSON.Json.Serialize(hash)));
    }
}
