/*
 * Tutorial hint window: each hint object is switched on or off by a Show/Hide pair, and
 * TutorialController decides when each one appears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//引导界面预制体
public class TutorialWindow : UIWindowBase
{
    public GameObject move;
    public GameObject attack;
    public GameObject pickHp;
    public GameObject treasureBox;
    public GameObject bag;
    public GameObject clickItem;
    public GameObject pressEquip;
    public GameObject pressSkill;
    public GameObject equipWeapon;
    public GameObject changeWeapon;

    /// <summary>
    /// Indexed by bag location minus one, so it needs at least as many entries as the highest
    /// location passed to ShowClickItem.
    /// </summary>
    public Vector2[] bagPositions;

    public void ShowMove()
    {
        move.SetActive(true);
    }

    public void HideMove()
    {
        move.SetActive(false);
    }

    public void ShowAttack()
    {
        attack.SetActive(true);
    }

    public void HideAttack()
    {
        attack.SetActive(false);
    }

    public void ShowPickHp()
    {
        pickHp.SetActive(true);
    }

    public void HidePickHp()
    {
        pickHp.SetActive(false);
    }

    public void ShowTreasureBox()
    {
        treasureBox.SetActive(true);
    }

    public void HideTreasureBox()
    {
        treasureBox.SetActive(false);
    }

    public void ShowBag()
    {
        bag.SetActive(true);
    }

    public void HideBag()
    {
        bag.SetActive(false);
    }

    public void ShowClickItem()
    {
        clickItem.SetActive(true);
    }

    public void ShowClickItem(int location)
    {
        // Location 0 keeps the current anchor position; location 3 moves the hint to
        // bagPositions[2].
        if (location != 0)
        {
            clickItem.GetComponent<RectTransform>().anchoredPosition = bagPositions[location - 1];
        }
        clickItem.SetActive(true);
    }

    public void HideClickItem()
    {
        clickItem.SetActive(false);
    }

    public void ShowPressEquip()
    {
        pressEquip.SetActive(true);
    }

    public void HidePressEquip()
    {
        pressEquip.SetActive(false);
    }

    public void ShowPressSkill()
    {
        pressSkill.SetActive(true);
    }

    public void HidePressSkill()
    {
        pressSkill.SetActive(false);
    }

    public void ShowEquipWeapon()
    {
        equipWeapon.SetActive(true);
    }

    public void HideEquipWeapon()
    {
        equipWeapon.SetActive(false);
    }

    public void ShowChangeWeapon()
    {
        changeWeapon.SetActive(true);
    }

    public void HideChangeWeapon()
    {
        changeWeapon.SetActive(false);
    }

}
