/*
 * Places an arrow on screen that points toward another player. SetRectTransform eases the arrow
 * toward direction times Radius and turns it to face along direction. Hide and Show toggle its
 * Image rather than the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherPlayerIndicator : MonoBehaviour
{

    public short PlayerKey;

    [Range(50.0f, 300.0f)]
    public float Radius = 50.0f;

    public Vector3 targetDir;

    Image thisImage;
    /// <summary>
    /// v holds the SmoothDamp velocity between calls, so movement stays smooth across frames.
    /// </summary>
    Vector3 v;

    RectTransform currentRectTrans;

    void Awake()
    {
        currentRectTrans = transform.GetComponent<RectTransform>();
        thisImage = GetComponent<Image>();
    }

    /// <summary>
    /// 设置所在的位置和朝向，target在屏幕中心的前方
    /// </summary>
    /// <param name="direction"></param>
    public void SetRectTransform(Vector3 direction)
    {
        //位置，朝向target
        currentRectTrans.anchoredPosition = Vector3.SmoothDamp(currentRectTrans.anchoredPosition, direction * Radius, ref v, 0.1f);
        // The cross product's z is minus direction.x, and its sign turns the unsigned angle into a
        // signed one; for example, direction (1, 0) gives -90 degrees, turning the arrow to point
        // right.
        Vector3 c = Vector3.Cross(Vector2.up, direction);
        float rotateSign = c.z > 0 ? 1 : -1;
        float angle = rotateSign * Vector2.Angle(Vector2.up, direction);                                     //目标位置和UP的夹角
        currentRectTrans.rotation = Quaternion.Euler(0, 0, angle);                                           //正向
    }

    /// <summary>  
    /// 隐藏游戏物体
    /// </summary>  
    public void Hide()
    {
        // Unity's overloaded null check lets this be called on a destroyed indicator without
        // effect.
        if (this != null && thisImage != null)
        {
            thisImage.enabled = false;
        }
    }

    /// <summary>  
    /// 显示游戏物体  
    /// </summary>  
    public void Show()
    {
        if (this != null && thisImage != null)
        {
            thisImage.enabled = true;
        }
    }
}
