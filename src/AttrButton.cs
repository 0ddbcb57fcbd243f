/*
 * Toggles the tips panel on click, first stopping the panel's AttrTips coroutines when hiding it
 * so no queued auto-hide remains.
 */
using UnityEngine;

public class AttrButton : MonoBehaviour
{
    public GameObject tipsRoot;

    public void Click()
    {
        if (tipsRoot == null)
        {
            return;
        }
        if (tipsRoot.activeSelf)
        {
            tipsRoot.GetComponent<AttrTips>().StopAllCoroutines();
        }
        tipsRoot.SetActive(!tipsRoot.activeSelf);
    }
}
