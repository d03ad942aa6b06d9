using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The canvas object: builds the views from their prefabs and keeps the history of views. An
/// entry whose view was left by IntoView stays in the history without a live view and is built
/// again when it comes back to the top.
/// </summary>
public class MyCanvas : MonoBehaviour
{
    public static MyCanvas Main = null;

    class Entry
    {
        public ViewInfo info;
        public BaseView view;
    }

    List<Entry> history = new List<Entry>();

    Entry Top
    {
        get { return history[history.Count - 1]; }
    }

    public BaseView CurrentView
    {
        get { return history.Count > 0 ? Top.view : null; }
    }

    /// <summary>
    /// The first scene: the canvas, sound, the SDK object that plug-in messages go to, and the
    /// consent dialog.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void OnGameStart()
    {
        new GameObject("Canvas").AddComponent<MyCanvas>();

        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.StartCoroutine(PlayBGM());

        GameObject sdk = new GameObject("TJSDK");
        sdk.AddComponent<TJSDK>();
        sdk.AddComponent<TJNormetiaAnalysis>();
        sdk.AddComponent<TJReYun>();
        sdk.AddComponent<TJReYunAPI>();
        sdk.AddComponent<TJShare>();
        sdk.AddComponent<TJShareSDK>();
        sdk.AddComponent<TJHomeWatcherReceiver>();
        sdk.AddComponent<TJAppPurchase>();
        sdk.AddComponent<TJOPPOMobAd>();
        sdk.AddComponent<TJOPPOOffline>();
        sdk.AddComponent<TJUMAnalytics>();
        sdk.AddComponent<TJTDAnalytics>();

        if (!GDPRDialog.DontShowAgain)
        {
            Instantiate(Resources.Load<GameObject>("Prefabs/GDPRDialog")).GetComponent<GDPRDialog>().Show();
        }
    }

    /// <summary>
    /// One frame later, when SoundManager's Start has made its audio sources.
    /// </summary>
    static IEnumerator PlayBGM()
    {
        yield return null;
        SoundManager.PlayBGM();
    }

    void Awake()
    {
        Main = this;
    }

    void Start()
    {
        IntoView(View<MainMenuView>.Info);
    }

    /// <summary>
    /// Leaves every live view for a new one; the left views stay in the history.
    /// </summary>
    public void IntoView(ViewInfo info)
    {
        foreach (Entry e in history)
        {
            Close(e);
        }
        Open(info);
    }

    /// <summary>
    /// Opens a view on top; the views under it stay live.
    /// </summary>
    public void Open(ViewInfo info)
    {
        Entry e = new Entry();
        e.info = info;
        history.Add(e);
        Build(e);
    }

    public void ReturnLastView()
    {
        Pop();
        Build(Top);
    }

    public void RemoveCurrentView()
    {
        ReturnLastView();
    }

    public void ReturnTo(ViewInfo info)
    {
        while (Top.info != info)
        {
            Pop();
        }
        Build(Top);
    }

    public void ReturnRoot()
    {
        while (history.Count > 1)
        {
            Pop();
        }
        Build(Top);
    }

    /// <summary>
    /// Builds the current view again from its prefab: a restart.
    /// </summary>
    public void RefreshCurrentView()
    {
        Close(Top);
        Build(Top);
    }

    void Pop()
    {
        Close(Top);
        history.RemoveAt(history.Count - 1);
    }

    /// <summary>
    /// At once, so the closed view's OnDestroy (which closes the banners) runs before the next
    /// view's Awake (which may show one).
    /// </summary>
    void Close(Entry e)
    {
        if (e.view != null)
        {
            DestroyImmediate(e.view.gameObject);
            e.view = null;
        }
    }

    /// <summary>
    /// Builds the entry's view if it is not live.
    /// </summary>
    void Build(Entry e)
    {
        if (e.view == null)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(e.info.path));
            go.transform.SetParent(transform, false);
            go.transform.SetAsLastSibling();
            e.view = go.GetComponent<BaseView>();
        }
    }
}
