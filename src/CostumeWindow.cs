/*
 * Costume editing window. On open it reads the player's current costume ID list and seeds the
 * preview list, the player preview and the part manager with it. It then hands the part manager
 * and player preview to the scroll view and refreshes the scroll view's lock and selection state.
 * Send transmits the ID list that the player preview generates. ConfirmClosing offers OK to run
 * Send or Cancel to run Close, and Close always returns to the main window.
 */
using System.Collections.Generic;
using UnityEngine;
[XLua.LuaCallCSharp]
public class CostumeWindow:UIWindowBase
{
    public static int[] dummyCostumeIDs;

    public CostumePartPreviewManager PartManager;
    public CostumePlayerPreview PlayerPreview;
    public CostumeScrollView costumeScrollView;

    public List<int> previewIDList;

    public Sprite[] spriteQualityArray;

    private bool hasOpenedOnce = false;

    public int DummytRoldID = 1;

    public override void OnOpen(params object[] objs)
    {
        var initCostumeIDs = DataMgr.costumeData.currentCostumeList; 
        // new List<int>(...) copies the items, so later edits to previewIDList leave the costume
        // data list as it was.
        previewIDList = new List<int>(initCostumeIDs);

        PlayerPreview.SetAllParts(initCostumeIDs.ToArray());

        PartManager.InitCostume(initCostumeIDs.ToArray()); 
        costumeScrollView.SetData(PartManager, PlayerPreview);
        costumeScrollView.RefreshLockState();
        costumeScrollView.RefreshSelect();
    }

    public void Send()
    {
        MPtPlayerCostume.Send(MProtocolManager.SendByteBuffer, PlayerPreview.GenerateIDList());
        Close();
    }

    public void ConfirmClosing()
    {
        var title = Singleton<LanguageHelper>.Instance.GetText(4000001);
        var message = Singleton<LanguageHelper>.Instance.GetText(4000002);
        // Send also ends in Close, so both dialog buttons leave this window; only OK sends the
        // costume list to the server.
        UIMixedManager.OpenUIWindow<ConfirmWindow>(null, new object[] { CONFORM_WINDOW_TYPE.OK_CANCEL, title, message, new System.Action(Send), new System.Action(Close) });
    }

    public void Close()
    {
        UIMixedManager.CloseUIWindow(this);
        UIMixedManager.OpenUIWindow<MainWindow>();
    }

    /// <summary>
    /// Collects the nonzero part IDs of one hero config entry in a fixed order: body, head, cloth,
    /// decoration, hair, hat, face mask, eyes. A zero slot is skipped, so a hero with only bodySkin
    /// 5 and hair 9 yields {5, 9}.
    /// </summary>
    public int[] GetDefaultCostume(int roleId)
    {
        var costumeIDList = new List<int>();
        MConfig.conf_hero hero = MConfig.Config.hero[roleId];
        int index = hero.bodySkin;
        if (index != 0)
            costumeIDList.Add(index);
        index = hero.headSkin;
        if (index != 0)
            costumeIDList.Add(index);
        index = hero.cloth;
        if (index != 0)
            costumeIDList.Add(index);
        index = hero.decoration;
        if (index != 0)
            costumeIDList.Add(index);
        index = hero.hair;
        if (index != 0)
            costumeIDList.Add(index);
        index = hero.hat;
        if (index != 0)
            costumeIDList.Add(index);
        index = hero.faceMask;
        if (index != 0)
            costumeIDList.Add(index);
        index = hero.eyes;
        if (index != 0)
            costumeIDList.Add(index);

        return costumeIDList.ToArray();
    }
}
