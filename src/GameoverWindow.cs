/*
 * Game over screen whose confirm button, wired in Start, sends the player into dungeon 1.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

[LuaCallCSharp]
public class GameoverWindow : UIWindowBase
{
    public MButton btnConfirm;

    private void Start()
    {
        btnConfirm.onClickUp += Confirm;
    }

    void Confirm(GameObject go)
    {
        MonoSingleton<MSceneManager>.instance.EnterDungeon(dungeonId: 1);
    }
}
