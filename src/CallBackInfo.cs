using System;
using System.Collections.Generic;

/// <summary>
/// The actions to run for each result of an SDK call, keyed by the result's name. Several actions
/// may share a result; they run in the order added.
/// </summary>
public class CallBackInfo
{
    Dictionary<string, Action> actions = new Dictionary<string, Action>();

    public void Add(Enum result, Action action)
    {
        string key = result.ToString();
        Action old;
        actions.TryGetValue(key, out old);
        actions[key] = old + action;
    }

    public void Run(Enum result)
    {
        Run(result.ToString());
    }

    public void Run(string result)
    {
        Action action;
        if (actions.TryGetValue(result, out action) && action != null)
        {
            action();
        }
    }
}
