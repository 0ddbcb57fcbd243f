/*
 * An energy drop that, when told to fly, tweens onto the player over 0.8 seconds. It then fires
 * its disappear animation trigger, sends an energy-charge message and shows floating "+" text in
 * its serialized color.
 */
using UnityEngine;
public class DropEnergy : DropItemBase
{
    private static readonly string stringDisappear = "disappear";
    public CircleCollider2D col;
    public Animator animator;
    [SerializeField]
    private Color color;
    public void FlyToPlayer(Transform player)
    {
        LeanTween.move(this.gameObject,player,0.8f).setEase(LeanTweenType.easeInQuad).setOnComplete(()=> {
            animator.SetTrigger(stringDisappear);
            MPtEnergyCharge.Send();
            bl_HUDText.Instance.NewText("+"+ MConstant.GetConstant(33).ToString(), player, color, 30,20, 1f + Random.value, 2.2f, bl_Guidance.Up);
        });
    }
}
