/*
 * A gold drop that tweens onto the player in 0.6 seconds, plays its disappear animation and shows
 * gold "+" text. Completed pickups are counted across all gold drops, and a currency-change
 * message goes out once per batch.
 */
using UnityEngine;

public class DropGold : DropItemBase
{
    public CircleCollider2D col;
    public Animator animator;

    private static readonly string stringDisappear = "disappear";

    /// <summary>
    /// Static, so one count is shared by every gold drop. With the max at 20, the 20th completed
    /// flight sends the message and resets the count to 0; the other nineteen send nothing.
    /// </summary>
    private static int goldSendCount = 0;
    private static int maxGoldSendCount = 20;

    public void FlyToPlayer(Transform player)
    {
        LeanTween.move(this.gameObject, player, 0.6f).setEase(LeanTweenType.easeInQuad).setOnComplete(()=> {
            animator.SetTrigger(stringDisappear);
            goldSendCount++;

            if(goldSendCount >= maxGoldSendCount)
            {
                goldSendCount = 0;
                MptCurrencyChangeTemp.Send();
            }
            bl_HUDText.Instance.NewText("+" + MConstant.GetConstant(33).ToString(), player, bl_HUDText.Instance.gold, 20, 20, 1f + Random.value, 2.2f, bl_Guidance.Up);
        });
    }
}
