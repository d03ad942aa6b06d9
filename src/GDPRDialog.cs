/*
 * Shows a consent dialog whose view is chosen by platform and whose permission rows are built from
 * a tab-separated text asset. Yes and No save the answer to PlayerPrefs, then Close saves the
 * toggle state, passes the saved answer to every registered callback and destroys the dialog.
 * Register callbacks with AddCallback before the user answers. Callers can read DontShowAgain to
 * decide whether to call Show at all.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;

public class GDPRDialog : MonoBehaviour {

    public GameObject iosView;
    public GameObject androidView;
    public Toggle dontShowToggle;
    public GameObject rowPrefab;
    public Transform rowsContent;
    public TextAsset permissionFile;

    const string DontShowAgainStr = "GDPRDialog.DontShowAgain";
    const string ResultStr = "GDPRDialog.Result";

    Action<bool> callback;

    /// <summary>
    /// Stored as the strings produced by bool.ToString; false when never saved.
    /// </summary>
    public static bool DontShowAgain
    {
        get { return bool.Parse(PlayerPrefs.GetString(DontShowAgainStr, bool.FalseString)); }
        set { PlayerPrefs.SetString(DontShowAgainStr, value.ToString()); }
    }

    /// <summary>
    /// True when no answer has been saved yet, so callbacks receive the last saved answer.
    /// </summary>
    static bool Result {
        get { return bool.Parse(PlayerPrefs.GetString(ResultStr, bool.TrueString)); }
        set { PlayerPrefs.SetString(ResultStr, value.ToString()); }
    }

    public void Show()
    {
        iosView.SetActive(false);
        androidView.SetActive(false);
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                iosView.SetActive(true);
                break;
            case RuntimePlatform.Android:
                androidView.SetActive(true);
                break;
            // In the Windows editor one view is picked at random so both layouts get exercised;
            // Random.Range with ints excludes 2, giving 0 or 1.
            case RuntimePlatform.WindowsEditor:
                switch (UnityEngine.Random.Range(0, 2))
                {
                    case 0:
                        iosView.SetActive(true);
                        break;
                    case 1:
                        androidView.SetActive(true);
                        break;
                }
                break;
            // Any other platform closes at once, which fires the callbacks with the saved Result.
            default:
                Close();
                break;
        }
        if (permissionFile != null)
        {
            int index = 0;
            string[] rows = permissionFile.text.Trim().Split('\n');
            foreach (string row in rows)
            {
                string[] cols = row.Trim().Split('\t');
                // Rows with fewer than three tab-separated columns, such as blank lines, are
                // skipped.
                if (cols != null && cols.Length > 2)
                {
                    PermissionRow permissionRow = Instantiate(rowPrefab).GetComponent<PermissionRow>();
                    permissionRow.Set(Format(cols[0]), Format(cols[1]), Format(cols[2]));
                    permissionRow.transform.SetParent(rowsContent, false);
                    // Accepted rows are placed in file order ahead of any children already under
                    // rowsContent; index counts only accepted rows.
                    permissionRow.transform.SetSiblingIndex(index);
                    permissionRow.gameObject.SetActive(true);
                    index++;
                }
            }
        }
        StartCoroutine(RefreshLayout());
    }


    /// <summary>
    /// Turns the row container off and back on a couple of frames after the rows are added, so its
    /// layout is recomputed with the new children.
    /// </summary>
    IEnumerator RefreshLayout()
    {
        yield return 1;
        yield return new WaitForEndOfFrame();
        rowsContent.gameObject.SetActive(false);
        yield return 1;
        yield return new WaitForEndOfFrame();
        rowsContent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Strips surrounding double quotes and turns a literal backslash-n into a newline, so
    /// "Camera\nAccess" in quotes becomes two lines without quotes.
    /// </summary>
    static string Format(string s)
    {
        return s.Trim(new char[] { '"' }).Replace("\\n", "\n");
    }

    public void AddCallback(Action<bool> cb)
    {
        callback += cb;
    } 
	
    public void Yes()
    {
        Result = true;
        Close();
    }

    public void No()
    {
        Result = false;
        Close();
    }

    void Close()
    {
        DontShowAgain = dontShowToggle.isOn;
        if (callback != null) {
            callback(Result);
        }
        Destroy(this.gameObject);
    }
}
