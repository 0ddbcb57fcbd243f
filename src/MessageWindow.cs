/*
 * A floating toast: each open centres the window, shows objs[0] as its text and tweens it upward
 * for three seconds, then closes it when the tween ends.
 */
using UnityEngine;
using MConfig;
using UnityEngine.UI;

public class MessageWindow : UIWindowBase {

    Text textMessage;

    private void Awake() {
        textMessage = GetComponentInChildren<Text>();
    }

    public override void OnOpen(params object[] objs) {
        transform.localPosition = Vector3.zero;
        textMessage.text = objs[0].ToString();
        MoveWindowMassage();
    }

    private void MoveWindowMassage() {
        LeanTween.moveLocalY(gameObject, Screen.height / 1.25f, 3f).setOnComplete(() => {
            UIMixedManager.CloseUIWindow(this);
        });
    }

    public override void OnClose() {
        // Cancelling here means a tween still running when the window is closed early cannot fire
        // its completion close later.
        LeanTween.cancel(gameObject);
        transform.localPosition = Vector3.zero;
        textMessage.text = string.Empty;
    }
}
