/*
 * Popup that shows the result of a friend search and, for a player who is not yet a friend, lets
 * the user send a friend request. Show picks the title, the message and which button group is
 * visible from the ConfirmSearchState: getNewRoot holds apply and ignore, okRoot holds OK. Every
 * button hides the popup, and apply also sends MPtFriendAskSend with the key saved by Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmSearch : MonoBehaviour
{
    public Text title;
    public Text playerName;
    public GameObject getNewRoot;
    public GameObject okRoot;
    public MButton btnIgnore;
    public MButton btnApply;
    public MButton btnOK;

    /// <summary>
    /// Set only in the NewName case of Show and read by OnApply.
    /// </summary>
    private int playerKey;

    private void Awake()
    {
        btnApply.onSingleClickCallback += OnApply;
        // Ignore shares the OK handler, so it only closes the popup and sends nothing.
        btnIgnore.onSingleClickCallback += OnOKClick;
        btnOK.onSingleClickCallback += OnOKClick;
    }

    public void Show(ConfirmSearchState state, string name = null, int key = 0)
    {
        switch (state)
        {
            case ConfirmSearchState.NewName:
                title.text = "搜索成功";
                this.playerName.text = name;
                this.playerKey = key;
                getNewRoot.SetActive(true);
                okRoot.SetActive(false);
                break;

            case ConfirmSearchState.FriendName:
                title.text = "搜索成功";
                this.playerName.text = string.Format("{0} 已经是好友了", name);
                getNewRoot.SetActive(false);
                okRoot.SetActive(true);
                break;

            case ConfirmSearchState.Self:
                title.text = "搜索失败";
                this.playerName.text = string.Format("不能搜索自己");
                getNewRoot.SetActive(false);
                okRoot.SetActive(true);
                break;

            // Any other state, including NotFound, shows the not-found message with the OK button.
            default:
                title.text = "搜索失败";
                this.playerName.text = string.Format("没找到");
                getNewRoot.SetActive(false);
                okRoot.SetActive(true);
                break;
        }
    }

    private void OnApply(GameObject go)
    {
        MPtFriendAskSend.Send(playerKey);
        gameObject.SetActive(false);
    }

    private void OnOKClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
