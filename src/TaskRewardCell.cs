/*
 * Shows one reward: the icon is loaded from the currency bundle by the numeric type, and the
 * amount is shown as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskRewardCell : MonoBehaviour
{
    public Text txtReward;
    public Image icon;

    public void SetReward(int type, int reward)
    {
        icon.sprite = ResourceManager.LoadPngFromBundle("icon_currency", type) as Sprite;
        txtReward.text = reward.ToString();
    }
}
