/*
 * Base friend row holding a FriendInfo and its name label; OnInit makes the row as a whole not
 * clickable.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendInfoSimpleUI : ClickItem
{
    public FriendInfo info;

    public Text txtName;

    protected override void OnInit()
    {
        this.canClick = false;
    }

    //Protocal数据初始化
    public virtual void SetData(MPtFriendUnit info)
    {
        // Reuses the existing FriendInfo when there is one, so updates change it in place, then
        // refreshes the display through the FriendInfo overload.
        if (this.info != null)
        {
                this.info.SetData(info);
        }
        else
        {
                this.info = new FriendInfo(info);
        }
        SetData(this.info);
    }

    //数据初始化
    public virtual void SetData(FriendInfo info)
    {
        this.info = info;
            txtName.text = info.name;
    }
}
