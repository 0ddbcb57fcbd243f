/*
 * Search panel for finding a player by numeric id and for copying the local player's own id to the
 * clipboard. A search for the own id or for an existing friend is answered locally through the
 * confirm popup. Any other id is sent to the server, and OnSearchBack shows the found or not-found
 * result when the MSG_FRIEND_SEARCH reply arrives. That reply is handled only after
 * RegisterAllEventAndMsg has been called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FriendsSerach : MMonoBehaviour
{
    public GameObject frontRoot;
    public InputField inputID;
    public MButton btnSearch;
    public Text txtMyID;
    public MButton btnCopy;
    public ConfirmSearch confirmWindow;

    /// <summary>
    /// TextEditor used to put text on the system clipboard through SelectAll and Copy.
    /// </summary>
    private TextEditor clipboard;

    private void Awake()
    {
        btnSearch.onSingleClickCallback += OnSearchClick;
        clipboard = new TextEditor();
        txtMyID.text = DataMgr.playerData.playerKey.ToString();
        btnCopy.onSingleClickCallback += OnCopyClick;
        // The confirm popup starts hidden and is shown only by a search result.
        confirmWindow.gameObject.SetActive(false);
    }

    public void RegisterAllEventAndMsg()
    {
        this.RegisterMsg(ProtoID.MSG_FRIEND_SEARCH, OnSearchBack);
    }

    public void OnOpen()
    {
        inputID.text = string.Empty;
        txtMyID.text = DataMgr.playerData.playerKey.ToString();
    }

    private void OnCopyClick(GameObject go)
    {
        clipboard.text = DataMgr.playerData.playerKey.ToString();
        clipboard.SelectAll();
        clipboard.Copy();
    }

    private void OnSearchClick(GameObject go)
    {
        try
        {
            Debug.Log(inputID.text);

            // int.Parse throws on empty or non-numeric input such as "abc" and on values outside
            // int range; the catch below only logs the stack trace, so no popup is shown.
            var id = int.Parse(inputID.text);
            if (id == DataMgr.playerData.playerKey)
            {
                confirmWindow.gameObject.SetActive(true);
                confirmWindow.Show(ConfirmSearchState.Self);
            }
            else if (DataMgr.friendsData.dicFriends.ContainsKey(id))
            {
                confirmWindow.gameObject.SetActive(true);
                confirmWindow.Show(ConfirmSearchState.FriendName, DataMgr.friendsData.dicFriends[id].name);
            }
            else
            {
                MPtFriendSearch.Send(id);
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.StackTrace);
        }
    }

    private void OnSearchBack(object arg)
    {
        var info = (MPtFriendSearch)arg;
        confirmWindow.gameObject.SetActive(true);
        // bFound chooses between showing the found player's name and key and showing the not-found
        // message.
        if (info.bFound)
        {
            confirmWindow.Show(ConfirmSearchState.NewName, info.playerFound.name, info.playerFound.playerKey);
        }
        else
        {
            confirmWindow.Show(ConfirmSearchState.NotFound);
        }
    }
}
