/*
 * Routes the game's ad, leaderboard, message, share and analytics requests by Application.platform
 * to the iOS or Android wrappers, and most calls do nothing on other platforms. Start sends the
 * first analytics events and begins polling a server for a share link, which replaces ShareUrl
 * when it is valid. On Android, a home-key event arms an interstitial that is shown when the app
 * resumes.
 */
using UnityEngine;
using MiniJSON;
using System.Collections;
using System.Collections.Generic;

public class TJSDK : MonoBehaviour
{
	public  static string AppId = "YOUR_APP_ID";
	public  static string ChannelId = "normetia";
	/// <summary>
	/// Static initializers run in textual order, so AppUrl appends the AppId value set just above.
	/// ShareUrl starts as AppUrl until GetShareUrl replaces it.
	/// </summary>
	public  static string AppUrl = "https://itunes.apple.com/app/id" + AppId;
	public  static string ShareUrl = AppUrl;
	private static string[] ShareTexts = new string[]
	{
		"Super Fun magic game is happening now!! Come and play together!",
		"Roumr that the game can only be played by people who have IQ more than 180, you dare to challenge it!",
		"Are you dare to challenge me and see who will got the high score!",
		"Super Fun magic game, you can play anytime and anywhere!",
		"Recently the most played game, who would dare to try PK!",
		"Time to see how smart you are!"
	};
	/// <summary>
	/// The Android home-key event sets this flag, and the next resume clears it after requesting
	/// the interstitial.
	/// </summary>
	private bool isHome = false;

	void Start()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "normetia");
			break;
		case RuntimePlatform.Android:
			TJHomeWatcherReceiver.OnHomekey += () => isHome = true;
			break;
		}

		// These events need TJReYun.Instance. An active TJReYun in the loaded scene already has it
		// set here, because Awake runs before Start.
		StartCoroutine(GetShareUrl());
		TJReYun.Install();
		TJReYun.Startup();
		TJReYun.Register();
		TJReYun.Loggedin();
	}

	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			
		}
		else
		{
			if(isHome)
			{
				isHome = false;
				// Passing null relies on ShowInterstitial creating an empty callback.
				ShowInterstitial(null, "game_wakeup");
			}
		}
	}

	void OnApplicationQuit()
	{
		// Sends the seconds since startup as text, so a Time.time of 125.5 is sent as "125.5".
		TJNormetiaAnalysis.Log("T02", string.Empty + Time.time);
	}

	IEnumerator GetShareUrl()
	{
		// Retries every two seconds until a response has a "shareurl" key. That response ends the
		// loop even when its value is not an absolute http or https URL, and in that case ShareUrl
		// keeps its previous value.
		while(true)
		{
			WWW www = new WWW("https://console.example/redsystem/api/check?appId=YOUR_APP_ID&locationInfo=1");
			yield return www;
			Dictionary<string, object> data = string.IsNullOrEmpty(www.error) ? Json.Deserialize(www.text) as Dictionary<string, object> : null;
			if(data != null && data.ContainsKey("shareurl"))
			{
				string url = data["shareurl"].ToString();
				System.Uri uri;
				if(System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)
					&& (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps))
				{
					ShareUrl = url;
				}
				Debug.Log("ShareUrl = " + ShareUrl);
				break;
			}
			else
			{
				Debug.Log("error = " + www);
			}
			yield return new WaitForSeconds(2f);
		}
	}

	/// <summary>
	/// 底部Banner
	/// </summary>
	public static void ShowBanner1(bool show)
	{
		// NoAds blocks only showing, so a call with false still hides a banner after ads are
		// turned off.
		if(show && GameData.NoAds)
			return;
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			Debug.Log("ShowBanner1 = " + show);
			TJAvidly.ShowBanner(show, "game_menu", false);
			break;
		}
	}

	/// <summary>
	/// 顶部Banner
	/// </summary>
	public static void ShowBanner2(bool show)
	{
		if(show && GameData.NoAds)
			return;
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			Debug.Log("ShowBanner2 = " + show);
			TJAvidly.ShowBanner(show, "game_main", false);
			break;
		}
	}

	/// <summary>
	/// 插页
	/// </summary>
	public static void ShowInterstitial(CallBackInfo cbi, string id = "")
	{
		if(GameData.NoAds)
			return;
		// A null callback is replaced so the ad wrapper always receives an object.
		if(cbi == null)
			cbi = new CallBackInfo();
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			TJAvidly.ShowInterstitial(cbi, id);
			break;
		}
	}

	/// <summary>
	/// 视频
	/// </summary>
	public static void ShowIncentivized(CallBackInfo cbi, string id = "")
	{
		// This method has no NoAds check, unlike the interstitial.
		if(cbi == null)
			cbi = new CallBackInfo();
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			TJAvidly.ShowIncentivized(cbi, id);
			break;
		}
	}

	/// <summary>
	/// 上传得分
	/// </summary>
	public static void ReportScore(long score)
	{
		// Scores are submitted without checking sign-in, unlike ShowLeaderboard.
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			TJGameCenter.ReportScore("ScoreRanking", score);
			break;
		case RuntimePlatform.Android:
			TJGooglePlay.SubmitScore("YOUR_LEADERBOARD_ID", score);
			break;
		}
	}

	/// <summary>
	/// 排行榜
	/// </summary>
	public static void ShowLeaderboard()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			if(TJGameCenter.SignState)
			{
				TJGameCenter.ShowLeaderboard();
			}
			else
			{
				ShowMessage("Please Sign in to Game Center");
			}
			break;
		case RuntimePlatform.Android:
			if(TJGooglePlay.SignState)
			{
				TJGooglePlay.ShowLeaderboards("YOUR_LEADERBOARD_ID");
			}
			else
			{
				ShowMessage("Please Sign in to Google Play");
			}
			break;
		}
	}

	public static void ShowMessage(string msg)
	{
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			TJiOS.ShowMessage(msg);
			break;
		case RuntimePlatform.Android:
			TJAndroid.ShowMessage(msg);
			break;
		}
	}

	/// <summary>
	/// 分享
	/// </summary>
	public static void Share(CallBackInfo cbi)
	{
		TJFacebook.Share(string.Empty, string.Empty, string.Empty, ShareUrl, cbi);
	}

	/// <summary>
	/// GAEvent
	/// </summary>
	public static void GAEvent(string id)
	{
		Debug.Log("GAEvent = " + id);
		TJNormetiaAnalysis.Count(id);
	}

	public static void GAPageBegin(string id)
	{
	}

	public static void GAPageEnd(string id)
	{
	}
}
