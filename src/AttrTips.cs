/*
 * Hides its own GameObject after a delay: every enable starts a coroutine that waits showSeconds,
 * from 0.1 to 5, then deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttrTips : MonoBehaviour
{
    [Range(0.1f, 5.0f)] public float showSeconds = 1.0f;

    void OnEnable()
    {
        StartCoroutine(Show(showSeconds));
    }

    private IEnumerator Show(float showSeconds)
    {
        yield return new WaitForSeconds(showSeconds);
        this.gameObject.SetActive(false);
    }

}
