using UnityEngine;

/// <summary>
/// What MyCanvas needs to build a view: its prefab path under Resources. One instance per view
/// class, so entries can be compared.
/// </summary>
public class ViewInfo
{
    public readonly string path;

    public ViewInfo(string path)
    {
        this.path = path;
    }
}

/// <summary>
/// Base of the views. The prefab of T is Resources/Views/T; Current is the live T, null when none.
/// </summary>
public class View<T> : BaseView where T : View<T>
{
    public static readonly ViewInfo Info = new ViewInfo("Views/" + typeof(T).Name);
    public static T Current = null;

    /// <summary>
    /// Opens T on top of the current view, which stays live under it.
    /// </summary>
    public static T GetInstance()
    {
        MyCanvas.Main.Open(Info);
        return Current;
    }

    protected new void Awake()
    {
        base.Awake();
        Current = (T)this;
    }

    protected void Start()
    {
    }

    protected void OnDestroy()
    {
        // A rebuilt view may already have replaced this one.
        if (Current == this)
        {
            Current = null;
        }
    }
}
