/*
 * Drives the login screen. It restores the saved account, offers a fixed server list, and on login
 * connects to the chosen server if needed before sending name and password. Sending always goes
 * through UnityMainThreadDispatcher: right away when already connected to the same server,
 * otherwise from the connect callback. A MSG_LOGIN reply stores the player key and moves on to the
 * record or role window, while a MSG_ERROR reply opens a confirm window. Changing account resets
 * the TCP manager, so the next login reconnects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LoginWindow : UIWindowBase
{
	public GameObject loginPage;
	public GameObject welcome;

	public GameObject mask;

	public InputField inputName;
	public InputField inputPassword;
	public Button loginButton;
	public Button nextButton;
	public Button changeAccountButton;

	public Text welcomeName;

	public Text txtError;

    public Dropdown serverDrop;

    /// <summary>
    /// True only after a successful connect callback. It is cleared when the chosen server changes
    /// or the account is changed.
    /// </summary>
    public bool hasConnected;

    /// <summary>
    /// Server of the current or pending connection, compared on each login to decide whether to
    /// reconnect.
    /// </summary>
    string ip;
    int port;

    private string[] serverList = new string[]
    {
        "203.0.113.10:6001(cloud)",
        "203.0.113.20:6001(aws)",
        "127.0.0.1:6001(home)",
        "192.168.13.105:6001(dev-a)",
        "192.168.13.104:6001(dev-b)",
        "192.168.13.106:6001(dev-c)",
    };

    private void Awake()
	{
		loginButton.onClick.AddListener(OnLoginClick);
		nextButton.onClick.AddListener(OnNextClick);

		changeAccountButton.onClick.AddListener(OnChangeAccountClick);

		inputName.text = PlayerPrefs.GetString("account", string.Empty);
		inputPassword.text = PlayerPrefs.GetString("password", string.Empty);

		List<Dropdown.OptionData> servers = new List<Dropdown.OptionData>();
		for (int i = 0; i < serverList.Length; i++)
		{
			Dropdown.OptionData option = new Dropdown.OptionData();
			option.text = serverList[i];
			servers.Add(option);
		}
		serverDrop.AddOptions(servers);

		RegisterMsg((int)ProtoID.MSG_LOGIN, OnLoginSuccess);
		RegisterMsg((int)ProtoID.MSG_ERROR, OnError);

        hasConnected = false;
	}

	void ShowError(string s)
	{
		string sMsg = string.Format("<color=#FF0000>{0}</color>", "已被注册或密码错误");
		string sCancel = string.Format("<color=#FF0000>{0}</color>", "禁止");
		UIMixedManager.OpenUIWindow<ConfirmWindow>(null, CONFORM_WINDOW_TYPE.OK, sCancel, sMsg, null);
	}

	void HideError()
	{
	}

	void OnLoginClick()
	{
		string name = inputName.text;
		// An empty name or password opens a message window and returns before any connection is
		// made.
		if (name.Length == 0)
		{
			string sMsg1 = string.Format("<color=#FF0000>{0}</color>", "请输入用户名");
			string sCancel1 = string.Format("<color=#FF0000>{0}</color>", "禁止");
			UIMixedManager.OpenUIWindow<ConfirmWindow>(null, CONFORM_WINDOW_TYPE.OK, sCancel1, sMsg1, null);
			return;
		}

		string pwd = inputPassword.text;

		if (pwd.Length == 0)
		{
			string sMsg = string.Format("<color=#FF0000>{0}</color>", "请输入密码");
			string sCancel = string.Format("<color=#FF0000>{0}</color>", "禁止");
			UIMixedManager.OpenUIWindow<ConfirmWindow>(null, CONFORM_WINDOW_TYPE.OK, sCancel, sMsg, null);
			return;
		}

        // serverList entries read "ip:port(label)".
        string[] server = serverList[serverDrop.value].Split(':', '(');
        // "host:6001(label)" splits into "host", "6001" and "label)", so index 1 is the port. A
        // non-numeric port makes int.Parse throw.
        string ip = server[0];
        int port = int.Parse(server[1]);

        // A reconnect clears hasConnected first, so the check below is skipped and the login is
        // sent once, from OnConnectCallback.
        if (!hasConnected || this.ip != ip || this.port != port)
        {
            hasConnected = false;

            this.ip = ip;
            this.port = port;
            MTcpManager.instance.Connect(ip, port, OnConnectCallback);
        }

        if (hasConnected)
        {
            UnityMainThreadDispatcher.Enqueue(SendLoginOnMainThread());
        }

        PlayerPrefs.SetString("account", name);
        PlayerPrefs.SetString("password", pwd);
    }


	/// <summary>
	/// A failed connect leaves hasConnected false, so the next login click tries to connect again.
	/// </summary>
	void OnConnectCallback(bool bSuccess)
	{
        if(bSuccess)
        {
            hasConnected = true;
            UnityMainThreadDispatcher.Enqueue(SendLoginOnMainThread());
        }
	}

	IEnumerator SendLoginOnMainThread()
	{
		// The fields are read when the dispatcher runs the coroutine, not when the click happened.
		var name = inputName.text;
		var pwd = inputPassword.text;

		MPtLogin.Send(new FlatBuffers.FlatBufferBuilder(1024), name, pwd);

		yield return null;
	}

	void OnLoginSuccess(object proto)
	{
		MPtLogin login = (MPtLogin)proto;
		MPlayerManager.instance.localPlayer.key = login.key;

        loginPage.SetActive(false);
        // OnNextClick destroys this window right away, so the welcome page is not shown after a
        // login reply.
        OnNextClick();
        TalkingDateHelper.DomainLog(inputName.text);
        
    }

	void OnError(object proto)
	{
		MPtError error = proto as MPtError;
		ShowError(error.error);
	}

	void OnNextClick()
	{
		UIMixedManager.DestroyUI(this);

		// With no records, a PlayerPrefs int keyed by the player key decides the next window. If
		// it is 0 or absent, the tutorial starts with the role window; any other value opens the
		// record window.
		if (DataMgr.playerData.dicRecord.Count == 0)
        {
            int isNotFirst = PlayerPrefs.GetInt(MPlayerManager.instance.localPlayer.key.ToString(), 0);

            if (isNotFirst == 0)
            {
                MGameManager.instance.isInTutorial = true;
                UIMixedManager.OpenUIWindow<RecordRoleWindow>(null, 1);
            }
            else
            {
                MGameManager.instance.isInTutorial = false;
                UIMixedManager.OpenUIWindow<RecordWindow>(null);
            }
        }
        else
        {
            MGameManager.instance.isInTutorial = false;
            UIMixedManager.OpenUIWindow<RecordWindow>(null);
        }
	}

	void OnChangeAccountClick()
	{
		loginPage.SetActive(true);
		welcome.SetActive(false);
		mask.SetActive(true);
		// Disposing and re-initializing the TCP manager drops the current connection, and clearing
		// hasConnected makes the next login connect anew.
		MTcpManager.instance.Dispose();
		MTcpManager.instance.Init();
		hasConnected = false;
	}
}
