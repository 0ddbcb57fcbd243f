/*
 * On start, scales rectTrans to the background rect's width and height minus its sizeDelta.
 */
using UnityEngine;

public class FriendsMask : MonoBehaviour
{
    public RectTransform rectTrans;
    public RectTransform bgRect;

    private void Start()
    {
        var rect = bgRect.rect;
        rect.width -= bgRect.sizeDelta.x;
        rect.height -= bgRect.sizeDelta.y;
        rectTrans.localScale = new Vector3(rect.width, rect.height, 1);
    }
}
