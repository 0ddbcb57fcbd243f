/*
 * Fades a full-screen RawImage between clear and opaque black, as coroutines a caller can yield
 * on. FadeOut makes the mask opaque and leaves it catching raycasts, so input stays blocked while
 * the screen is dark. FadeIn makes it clear again and only then lets raycasts through. Clear, also
 * run on Awake, resets it to clear black that ignores raycasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FullScreenMask : MonoBehaviour
{
    public RawImage fullScreenMask;
    [Range(0, 3)]
    public float FadeOutSeconds;
    [Range(0, 3)]
    public float FadeInSeconds;

    // Use this for initialization
    void Awake()
    {
        Clear();
    }

    public void Clear()
    {
        Color color = Color.black;
        color.a = 0;
        fullScreenMask.color = color;
        fullScreenMask.raycastTarget = false;
    }

    public IEnumerator FadeOut()
    {
        fullScreenMask.raycastTarget = true;
        yield return FadeAlpha(0, 1, FadeOutSeconds);
    }

    public IEnumerator FadeIn()
    {
        fullScreenMask.raycastTarget = true;
        yield return FadeAlpha(1, 0, FadeInSeconds);
        fullScreenMask.raycastTarget = false;
    }

    IEnumerator FadeAlpha(float from, float to, float seconds)
    {
        float _deltaSeconds = 0;
        float _alpha = from;
        // Alpha moves linearly with elapsed frame time; for example, fading from 0 to 1 over 0.5 s
        // gives alpha 0.5 once 0.25 s has passed.
        while (_deltaSeconds <= seconds)
        {
            //线性插值
            _alpha = Mathf.Lerp(from, to, _deltaSeconds / seconds);
            Color _color = fullScreenMask.color;
            _color.a = _alpha;
            fullScreenMask.color = _color;
            _deltaSeconds += Time.deltaTime;
            yield return null;
        }
    }
}
