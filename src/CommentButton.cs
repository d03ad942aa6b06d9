/*
 * Unity component that opens TJSDK.AppUrl externally whenever OnClick is invoked.
 */
using UnityEngine;
public class CommentButton : MonoBehaviour {

    private void Start() {
    }
    public void OnClick() {
        Application.OpenURL(TJSDK.AppUrl);
    }
}
