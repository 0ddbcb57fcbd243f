/*
 * Shows timed buff icons in a fixed ring of Image slots. Each UpdateBuffIcon fills the next slot
 * with the buff's sprite and starts a coroutine that hides that slot after the buff's time. The
 * shared index wraps back to 0 after the last slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuffManager : MonoBehaviour {

    public Image[] buffs;

    public static  BuffManager instance;

    private int index;

	// Use this for initialization
	void Awake () {
		if(instance == null)
        {
            instance = this;
        }
	}

    public void UpdateBuffIcon(int buffId)
    {
        // Id 0 shows nothing and does not advance the slot index.
        if (buffId == 0)
        {
            return;
        }

        buffs[index].gameObject.SetActive(true);
        buffs[index].sprite = ResourceManager.LoadPngFromBundle("icon_buff", MConfig.Config.buff[buffId].icon) as Sprite;

        // The config time is in milliseconds; for example, 2500 gives a 2.5 second wait.
        float endTime = MConfig.Config.buff[buffId].time/1000f;
        // The current slot is passed by value, so the coroutine still hides this slot after index
        // has moved on.
        StartCoroutine(BuffCoroutine(endTime, index));
        index++;
        if (index > buffs.Length - 1)
        {
            index = 0;
        }
    }

    IEnumerator BuffCoroutine(float endTime, int index)
    {
        yield return new WaitForSeconds(endTime);
        DelBuff(index);
        yield return null;
    }
    private void DelBuff(int index)
    {
        buffs[index].gameObject.SetActive(false);
    }
}
