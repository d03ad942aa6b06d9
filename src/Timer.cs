/*
 * Runs an action after an optional delay on a coroutine, hosted either on a caller's MonoBehaviour
 * or on a lazily created "Timer" GameObject.
 */
using UnityEngine;
using System.Collections;
using System;

public class Timer : MonoBehaviour
{
	private static Timer Instance = null;
	
	static IEnumerator delayToDo(Action todo, float t)
	{
		// With a delay of zero or less nothing is yielded first, so the action runs inside the
		// StartCoroutine call.
		if(t > 0)
			yield return new WaitForSeconds(t);

		if(todo != null)
			todo();
	}

	public static void DelayToDo(Action todo, float t=0)
	{
		// Unity's == null is also true after the Timer object has been destroyed, so a new one is
		// created then.
		if(Instance == null)
			Instance = new GameObject("Timer").AddComponent<Timer>();

		Instance.StartCoroutine(delayToDo(todo, t));
	}

	public static void DelayToDo(MonoBehaviour mb, Action todo, float t=0)
	{
		// A null host falls back to the shared Timer object.
		if(mb != null)
			mb.StartCoroutine(delayToDo(todo, t));
		else
			DelayToDo(todo, t);
	}
}
