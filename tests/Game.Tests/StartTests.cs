/*
 * Drives the start screens the way a player would: login input checks, the ping display, creating
 * and later choosing a record, the class skill tip and deleting a record. Each test chains Type
 * commands and waits on windows with Open, and Restart brings the client back to its start while
 * the server keeps ann's account and records, which the later half of several tests depends on.
 */
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The jobs from the start.
/// </summary>
public class StartTests : HostTests
{
    [Fact]
    public void LogInChecksItsInputRejectsAWrongPasswordAndTakesTheRightOneAfterAChangeOfAccount()
    {
        // The name is checked before the password, so an empty name with a filled password gives
        // the name message.
        Type("choose serverDrop 2", "type inputName ", "type inputPassword pw", "tap loginButton");
        Assert.Contains("请输入用户名", Open<ConfirmWindow>().textContent.text);
        Type("tap btnOK", "type inputName ann", "type inputPassword ", "tap loginButton");
        Assert.Contains("请输入密码", Open<ConfirmWindow>().textContent.text);
        Type("tap btnOK");
        LogIn("ann", "pw");
        Open<RecordRoleWindow>();

        // Restart keeps the account just made, so the wrong password is rejected for an existing
        // name, and the change-account button leads back to a login that still works.
        Restart();
        LogIn("ann", "wrong");
        Assert.Contains("密码错误", Open<ConfirmWindow>().textContent.text);
        Type("tap btnOK", "tap changeAccountButton");
        LogIn("ann", "pw");
        Open<RecordRoleWindow>();
        Assert.Null(UIMixedManager.GetUI<LoginWindow>());
    }

    [Fact]
    public void AfterALoginThePingShowsTheRoundTripEverySecond()
    {
        CreateRecord("roleObjects[0]");
        // Two and a half seconds lets at least one one-second ping arrive; clearing the text and
        // waiting 1.1 seconds more proves it is written again, not left over.
        Type("wait 2.5");
        Assert.Matches("^[0-9]+$", MGameManager.instance.textPing.text);
        MGameManager.instance.textPing.text = "";
        Type("wait 1.1");
        Assert.Matches("^[0-9]+$", MGameManager.instance.textPing.text);
    }

    [Fact]
    public void FirstRunCreatesARecordOfAnUnlockedClassWhichIsChosenLaterToReachTheTown()
    {
        LogIn("ann", "pw");
        RecordRoleWindow roles = Open<RecordRoleWindow>();
        // The priest needs a warrior of level 5.
        Type("tap roleObjects[3]");
        // A locked class shows its unlock condition and hides the OK button, so no record of it
        // can be made.
        Assert.Equal("解锁条件", roles.roleInfo.infoTitle.text);
        Assert.False(roles.okButton.gameObject.activeInHierarchy);
        // Index 2 of the role list gives roleId 3 here.
        Type("tap roleObjects[2]", "tap okButton");
        Open<MainWindow>();
        Assert.Equal(3, DataMgr.playerData.roleId);

        // An account that already has a record opens RecordWindow instead of the class choice.
        Restart();
        LogIn("ann", "pw");
        RecordWindow records = Open<RecordWindow>();
        Assert.Equal("法师", records.arrItems[0].nameText.text);
        Assert.Equal("Lv.1", records.arrItems[0].lvText.text);
        Type("tap arrItems[0]/recordBg/play");
        MainWindow main = Open<MainWindow>();
        Assert.Equal("Town", SceneManager.GetActiveScene().name);
        Assert.Equal("等级:1", main.textLv.text);
        Assert.Equal("100", main.textGold.text);
    }

    [Fact]
    public void TheClassDefaultSkillTipOpensAndCloses()
    {
        LogIn("ann", "pw");
        Open<RecordRoleWindow>();
        Type("tap roleObjects[1]", "tap skillInfos[0]");
        TipsWindow tips = Open<TipsWindow>();
        Assert.Equal("弓箭手技能1", tips.itemDetailsPanel.commonInfo.nameText.text);
        Assert.Equal("弓箭手", tips.itemDetailsPanel.commonInfo.jobText.text);
        Type("tap btnClose");
        Assert.False(tips.gameObject.activeSelf);
    }

    [Fact]
    public void DeletingARecordAsksFirstAndTheServerForgetsIt()
    {
        CreateRecord("roleObjects[0]");
        Restart();
        LogIn("ann", "pw");
        Open<RecordWindow>();
        Assert.True(DataMgr.playerData.dicRecord.ContainsKey(1));
        Type("tap arrItems[0]/recordBg/remove");
        Open<ConfirmWindow>();
        // The confirm window alone removes nothing; only its OK sends the delete, and the reply
        // comes later, hence the wait.
        Assert.True(DataMgr.playerData.dicRecord.ContainsKey(1));
        Type("tap btnOK");
        WaitUntil(() => !DataMgr.playerData.dicRecord.ContainsKey(1));
    }
}
