/*
 * Shows a prompt with the given text and, when closed, runs the stored action only if
 * MyTool.ToBool of the clicked value is true.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ADOption : MonoBehaviour {
    public Text adPropOptionInfoText;
    System.Action adOptionYesToDo; 
    
    public void Open(string text, Action yesToDo)
    {
        this.adOptionYesToDo = yesToDo;
        this.gameObject.SetActive(true);
        this.adPropOptionInfoText.text = text;
    }
	/// <summary>
	/// Hides the panel whichever value is clicked, so the action runs once at most per Open.
	/// </summary>
	public void OnCilck(int i)
    {
        if(MyTool.ToBool(i) && adOptionYesToDo != null)
        {
            adOptionYesToDo();
        }
        this.gameObject.SetActive(false);
    }
}
