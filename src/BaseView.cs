/*
 * Base screen component: returning and removing go through MyCanvas.Main, while Show, Hide and
 * Refresh are empty hooks subclasses can override.
 */
using UnityEngine;

public class BaseView : MonoBehaviour {
    
	// Use this for initialization
	protected void Awake () {
	}


    public virtual void ReturnLastView()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.ReturnLastView();
        });
    }
    public virtual void Remove()
    {
        MyCanvas.Main.RemoveCurrentView();
    }
    public virtual void Show()
    {
    }
    public virtual void Hide()
    {
    }
    public virtual void Refresh()
    {
    }

}
