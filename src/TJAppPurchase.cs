/*
 * Sends purchase and restore requests to native code and routes the string results back to C#
 * callbacks. Purchase keeps a FIFO queue of callbacks for each product id and records the latest
 * id in PID, while Restore keeps one callback. TJAppPurchase_OnPayResult parses each
 * pipe-separated result and runs the matching callback.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class TJAppPurchase : MonoBehaviour
{
	/// <summary>
	/// If Purchase is called twice for the same id, two callbacks are queued, and each Purchased or
	/// Failed result for that id runs the oldest one.
	/// </summary>
	static Dictionary<string, Queue<CallBackInfo>> payQueue = new Dictionary<string, Queue<CallBackInfo>>();
	static CallBackInfo RestoreCBI = null;
	static string PID = null;

	#region iOS
	[DllImport("__Internal")]
	static extern void TJAppPurchase_Purchase(string pid);
	public static void Purchase(string pid, CallBackInfo cbi)
	{
		if(!payQueue.ContainsKey(pid))
		{
			payQueue[pid] = new Queue<CallBackInfo>();
		}
		PID = pid;
		payQueue[pid].Enqueue(cbi);
		TJAppPurchase_Purchase(pid);
	}

	[DllImport("__Internal")]
	static extern void TJAppPurchase_Restore();
	public static void Restore(CallBackInfo cbi)
	{
		RestoreCBI = cbi;
		TJAppPurchase_Restore();
	}

	public void TJAppPurchase_OnPayResult(string param)
	{
		// The fields are category, status and a value; "Purchase|Purchased|gem1" runs the oldest
		// gem1 callback with PayResult.成功. A result with no queued callback is dropped.
		string[] param1 = param.Split('|');
		switch(param1[0])
		{
		case "Purchase":
			switch(param1[1])
			{
			case "Purchased":
				Debug.Log("Purchase Purchased = " + param1[2]);
				if(payQueue.ContainsKey(param1[2]) && payQueue[param1[2]].Count > 0)
				{
					payQueue[param1[2]].Dequeue().Run(CallBackManager.PayResult.成功.ToString());
				}
				break;
			case "Failed":
				Debug.Log("Purchase Failed = " + param1[2]);
				if(payQueue.ContainsKey(param1[2]) && payQueue[param1[2]].Count > 0)
				{
					payQueue[param1[2]].Dequeue().Run(CallBackManager.PayResult.失败.ToString());
				}
				break;
			case "Restored":
				Debug.Log("Purchase Restored = " + param1[2]);
				// This runs once per restored product id, and Restore|Completed runs the same
				// callback again.
				RestoreCBI.Run(param1[2]);
				break;
			// Error results find the queue by PID, the id from the latest Purchase call, and not
			// by the third field.
			case "Error":
				Debug.Log("Purchase Error = " + param1[2]);
				if(payQueue.ContainsKey(PID) && payQueue[PID].Count > 0)
				{
					payQueue[PID].Dequeue().Run(CallBackManager.PayResult.错误.ToString());
				}
				break;
			}
			break;
		case "Restore":
			switch(param1[1])
			{
			case "Completed":
				Debug.Log("Restore Completed");
				RestoreCBI.Run(CallBackManager.RestoreResult.成功.ToString());
				break;
			case "Failed":
				Debug.Log("Restore Failed");
				RestoreCBI.Run(CallBackManager.RestoreResult.失败.ToString());
				break;
			}
			break;
		}
	}
	#endregion
}
