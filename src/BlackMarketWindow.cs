/*
 * Black market window with two pages: a main page of box buttons and texts, and a draw-result
 * page. Opening shows the main page with the initial message. The server's draw reply raises a
 * costume-unlock event and switches to the draw page. A mask click returns from the draw page or
 * closes the window from the main page. Gold and diamond labels refresh on every currency-change
 * event.
 */
using UnityEngine;

using UnityEngine.UI;


public class BlackMarketWindow : UIWindowBase
{
	public GameObject mainPage;
	public GameObject drawPage;
	public Text errorText;
	public string strInit;
	public string strBagNotEnough;
	public string strCoinNotEnough;
	public string strDiamondNotEnough;
    public Text textDiamond;
    public Text textGold;

    public Sprite spCoin;
    public Sprite spDiamond;

    public BoxButton[] boxButtonArray = new BoxButton[3];
    public BoxTextGroup[] boxTextArray = new BoxTextGroup[3];

	void Start () {
		// Start runs once per component, so these registrations are not repeated when the window
		// reopens; the direct OnGoldChange call fills the labels before any change event.
		RegisterMsg(ProtoID.MSG_BLACK_MARKET_DRAW, OnBlackMarketDrawBack);
        RegisterEvent(EventID.CurrencyChange, OnGoldChange);
        OnGoldChange();
    }

	public override void OnOpen(object[] objs)
	{
		ShowMainPage();
		SetError(BLACK_ERROR_STR.INIT);
	}

	/// <summary>
	/// A type with no case leaves the error text as it was.
	/// </summary>
	public void SetError(BLACK_ERROR_STR type)
	{
		switch (type)
		{
			case BLACK_ERROR_STR.INIT:
				errorText.text = strInit;
				break;
			case BLACK_ERROR_STR.BAG_NOT_ENOUGH:
				errorText.text = strBagNotEnough;
				break;
			case BLACK_ERROR_STR.COIN_NOT_ENOUGH:
				errorText.text = strCoinNotEnough;
				break;
			case BLACK_ERROR_STR.DIAMOND_NOT_ENOUGH:
				errorText.text = strDiamondNotEnough;
				break;
			default:
				break;
		}
	}

	public void ShowDrawPage(MPtBlackMarketDraw data)
	{
		mainPage.SetActive(false);
		drawPage.SetActive(true);
		drawPage.GetComponent<DrawPage>().SetData(data);
	}

	/// <summary>
	/// Every box button and text group is refreshed each time the main page is shown, not only on
	/// first open.
	/// </summary>
	public void ShowMainPage(GameObject go = null)
	{
		mainPage.SetActive(true);
		foreach(BoxButton boxButton in boxButtonArray)
		{
			boxButton.SetData();
        }
        foreach(BoxTextGroup boxTextGroup in boxTextArray)
        {
            boxTextGroup.SetData();
        }
        drawPage.SetActive(false);
	}

	/// <summary>
	/// Main page visible closes the window; otherwise a visible draw page goes back to the main
	/// page; with neither visible nothing happens.
	/// </summary>
	public void MaskClick()
	{
		if (mainPage.activeSelf == true)
		{
			Exit();
			return;
		}
		if (drawPage.activeSelf == true)
		{
			ShowMainPage();
			return;
		}
	}

	public void Exit(GameObject go = null)
	{
		UIMixedManager.CloseUIWindow(this);
	}

	private void OnBlackMarketDrawBack(object proto)
	{
		MPtBlackMarketDraw data = proto as MPtBlackMarketDraw;
		// 通知时装模型界面刷新
		EventManager.CallEvent(EventID.CostumeUnlockedInsert, data.costumeIdList);
		UIMixedManager.GetUI<BlackMarketWindow>().ShowDrawPage(data);
		Debug.Log("Finish Parse MPtBlackMarketDraw");
    }

    private void OnGoldChange(params object[] args)
    {
        textGold.text = DataMgr.currencyData.gold.ToString();
        textDiamond.text = DataMgr.currencyData.diamond.ToString();
    }
}
