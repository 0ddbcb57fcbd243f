/*
 * Shows a brief task notice. OnOpen unpacks an icon, a name and two counts from its parameters in
 * that order. Refresh shows them, with a finished image when the counts are equal. Each Refresh
 * cancels pending delays and starts a new two-second one that closes the window, so a repeated
 * refresh restarts the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskTipWindow : UIWindowBase
{
    public Image icon;
    public Text name;
    public Text progress;
    public Image imgFinish;

    public override void OnOpen(object[] param)
    {
        Sprite spriteIcon = param[0] as Sprite;
        string name = param[1] as string;
        int count = (int)param[2];
        int needCount = (int)param[3];
        Refresh(spriteIcon, name, count, needCount);
    }

    public void Refresh(Sprite spriteIcon, string name, int count, int needCount)
    {
        // Only equality shows the marker; a count above the needed count, e.g. 6/5, shows none.
        if(count == needCount)
        {
            imgFinish.gameObject.SetActive(true);
        }
        else
        {
            imgFinish.gameObject.SetActive(false);
        }
        icon.sprite = spriteIcon;
        this.name.text = name;
        progress.text = string.Format("{0}/{1}", count, needCount);

        CancelAllDelay();
        Delay(2,()=> {
            UIMixedManager.CloseUIWindow(this);
        });
    }
}
