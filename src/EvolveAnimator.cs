/*
 * SetData passes two CommonItems to the left and right EvolveItem displays; Show then fires the
 * animator's "show" trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvolveAnimator : MonoBehaviour
{

    public Animator animator;
    public EvolveItem leftItem;
    public EvolveItem rightItem;

    public void SetData(CommonItem left, CommonItem right)
    {
        leftItem.SetData(left);
        rightItem.SetData(right);
    }

    public void Show()
    {
        animator.SetTrigger("show");
    }
}
