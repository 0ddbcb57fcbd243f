/*
 * Confirm dialog opened with args of type, title, content, OK callback and optional cancel
 * callback. OnOpen hides the icon and both button groups, then shows the group and icon for the
 * given type; OK and Cancel close the window and then run the stored callback.
 */
using UnityEngine;

using UnityEngine.UI;
using System;


public class ConfirmWindow : UIWindowBase {
    public Sprite[] indecatorSprites;
    public Image indecator;
    public Text textTitle;
    public Color[] titleColors;
    public Text textContent;
    public GameObject okRoot;
    public GameObject okCancelRoot;
    private Action onOK;
    private Action onCancel;

    public override void OnOpen(object[] args)
    {

        // The type value also indexes indecatorSprites and titleColors, so both arrays need an
        // entry for each type used.
        var type = (CONFORM_WINDOW_TYPE)args[0];
        textTitle.text = (string) args[1];
        textTitle.color = titleColors[0];
        textContent.text = (string) args[2];
        indecator.enabled = false;
        okRoot.SetActive(false);
        okCancelRoot.SetActive(false);
        // A type with no case shows no buttons and keeps the title color at index 0.
        switch (type)
        {
            case CONFORM_WINDOW_TYPE.OK:
                indecator.enabled = true;
                indecator.sprite = indecatorSprites[(int)type];
                textTitle.color = titleColors[(int)type];
                okRoot.SetActive(true);
                onOK = (Action)args[3];
                break;
            case CONFORM_WINDOW_TYPE.OK_CANCEL:
                indecator.enabled = true;
                indecator.sprite = indecatorSprites[(int)type];
                textTitle.color = titleColors[(int)type];
                okCancelRoot.SetActive(true);
                onOK = (Action)args[3];
                // Cancel callback is optional; without a fifth arg it is cleared so an earlier
                // dialog's callback does not run.
                if (args.Length > 4)
                {
                    onCancel = (Action)args[4];
                }
                else
                {
                    onCancel = null;
                }
                break;
            default:
                break;
        }
    }

    public void OK()
    {
        // Closing happens before the callback runs, and a null callback is skipped.
        UIMixedManager.CloseUIWindow(this);
        if (onOK != null) onOK();
    }

    public void Cancel()
    {
        UIMixedManager.CloseUIWindow(this);
        if (onCancel != null) onCancel();
    }
}
