/*
 * Sends analytics events as JSON POST bodies to a fixed endpoint, with one public static method
 * per event. Each method builds a dictionary holding the app id and a nested context dictionary,
 * and all but Install and Startup also add "who". It serializes the dictionary with MiniJSON and
 * starts the Request coroutine on the Instance set in Awake. Responses are only logged, so callers
 * never learn whether an event arrived.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class TJReYun : MonoBehaviour
{
	/// <summary>
	/// ID
	/// </summary>
	private static string Appid = "YOUR_REYUN_APP_ID";

	/// <summary>
	/// 服务器地址
	/// </summary>
	private const string Url = "http://log.reyun.com/receive/rest/";

	/// <summary>
	/// Awake sets this, and every event method starts its coroutine on it. A TJReYun component must
	/// therefore have awoken before any call, and if there are several components, the last one to
	/// awake is used.
	/// </summary>
	private static TJReYun Instance;

	/// <summary>
	/// 设备标识符
	/// </summary>
	private static string Who
	{
		// This is the same value as the deviceid put in every context, so "who" and deviceid
		// always match.
		get
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// The api name is appended to Url, so Install posts to the path ending in "install". Passing
	/// post bytes makes WWW send a POST. The coroutine waits for it to finish, then logs the
	/// response body on success or the error text otherwise, with no retry.
	/// </summary>
	private static IEnumerator Request(string api, string data)
	{
		WWW www = new WWW(TJReYun.Url + api, System.Text.Encoding.UTF8.GetBytes(data));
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

	#region 惯例事件

	/// <summary>
	/// 激活
	/// </summary>
	public static void Install()
	{
		// Install and Startup send no "who" key, only the app id and the device id inside context.
		Dictionary<string, object> obj = new Dictionary<string, object>();
		Dictionary<string, object> context = new Dictionary<string, object>();
		obj["appid"] = TJReYun.Appid;
		obj["context"] = context;
		context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
		// The body serializes to an object with appid and a nested context object that holds
		// deviceid.
		Instance.StartCoroutine(TJReYun.Request("install", Json.Serialize(obj)));
	}

	/// <summary>
	/// 启动
	/// </summary>
	public static void Startup()
	{
		Dictionary<string, object> obj = new Dictionary<string, object>();
		Dictionary<string, object> context = new Dictionary<string, object>();
		obj["appid"] = TJReYun.Appid;
		obj["context"] = context;
		context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
		Instance.StartCoroutine(TJReYun.Request("startup", Json.Serialize(obj)));
	}

	/// <summary>
	/// 注册账户
	/// </summary>
	public static void Register()
	{
		Dictionary<string, object> obj = new Dictionary<string, object>();
		Dictionary<string, object> context = new Dictionary<string, object>();
		obj["appid"] = TJReYun.Appid;
		// From Register on, each event also carries "who" at the top level beside appid.
		obj["who"] = TJReYun.Who;
		obj["context"] = context;
		context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
		Instance.StartCoroutine(TJReYun.Request("register", Json.Serialize(obj)));
	}

	//========================REYUN==================================
	/// <summary>
	/// 登陆
	/// </summary>
	public static void Loggedin()
	{
		Dictionary<string, object> obj = new Dictionary<string,object>();
		Dictionary<string, object> context = new Dictionary<string, object>();
		obj["appid"] = TJReYun.Appid;
		obj["who"] = TJReYun.Who;
		obj["context"] = context;
		context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
		Instance.StartCoroutine(TJReYun.Request("loggedin", Json.Serialize(obj)));
	}

	/// <summary>
	/// 付费金额
	/// </summary>
	public static void Payment()
	{
		Dictionary<string, object> obj = new Dictionary<string, object>();
		// Payment, Economy, Quest and Event put their own extra keys in context beside deviceid.
		Dictionary<string, object> context = new Dictionary<string, object>();
		obj["appid"] = TJReYun.Appid;
		obj["who"] = TJReYun.Who;
		obj["context"] = context;
		context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
		context["currencyAmount"] = string.Empty;
		context["currencytype"] = string.Empty;
		context["iapamount"] = string.Empty;
		context["iapname"] = string.Empty;
		context["paymenttype"] = string.Empty;
		context["transactionid"] = string.Empty;
		context["virtualcoinamount"] = string.Empty;
		Instance.StartCoroutine(TJReYun.Request("payment", Json.Serialize(obj)));
	}

	/// <summary>
	/// 虚拟币产出消耗
	/// </summary>
	public static void Economy()
	{
		Dictionary<string, object> obj = new Dictionary<string, object>();
		Dictionary<string, object> context = new Dictionary<string, object>();
		obj["appid"] = TJReYun.Appid;
		obj["who"] = TJReYun.Who;
		obj["context"] = context;
		context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
		context["itemamount"] = string.Empty;
		context["itemname"] = string.Empty;
		context["itemtotalprice"] = string.Empty;
		Instance.StartCoroutine(TJReYun.Request("economy", Json.Serialize(obj)));
	}

	/// <summary>
	/// 任务状态
	/// </summary>
	public static void Quest()
	{
		Dictionary<string, object> obj = new Dictionary<string, object>();
		Dictionary<string, object> context = new Dictionary<string, object>();
		obj["appid"] = TJReYun.Appid;
		obj["who"] = TJReYun.Who;
		obj["context"] = context;
		context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
		context["questid"] = string.Empty;
		context["queststatus"] = string.Empty;
		context["questtype"] = string.Empty;
		Instance.StartCoroutine(TJReYun.Request("quest", Json.Serialize(obj)));
	}

	/// <summary>
	/// 事件
	/// </summary>
	public static void Event()
	{
		Dictionary<string, object> obj = new Dictionary<string, object>();
		Dictionary<string, object> context = new Dictionary<string, object>();
		obj["appid"] = TJReYun.Appid;
		obj["who"] = TJReYun.Who;
		// "what" sits at the top level beside who, not inside context.
		obj["what"] = string.Empty;
		obj["context"] = context;
		context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
		context["level"] = string.Empty;
		context["moneydrop"] = string.Empty;
		context["boosname"] = string.Empty;
		Instance.StartCoroutine(TJReYun.Request("event", Json.Serialize(obj)));
	}

	/// <summary>
	/// 心跳
	/// </summary>
	public static void Heartbeat()
	{
		Dictionary<string, object> obj = new Dictionary<string, object>();
		Dictionary<string, object> context = new Dictionary<string, object>();
		obj["appid"] = TJReYun.Appid;
		obj["who"] = TJReYun.Who;
		obj["context"] = context;
		context["deviceid"] = SystemInfo.deviceUniqueIdentifier;
		// The body is the same as in Loggedin, and only the api path differs.
		Instance.StartCoroutine(TJReYun.Request("heartbeat", Json.Serialize(obj)));
	}
	#endregion
}
