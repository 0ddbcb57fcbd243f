using UnityEngine;
using UnityEngine.Assertions;

public class DropItemBase : MonoBehaviour
{
	public LayerMask hitLayer;
    [Range(0,5f)]
	public float showTimeSeconds = 0.2f;
    [Range(0, 5f)]
	public float showTime2Seconds = 0.25f;
    [Range(0,50f)]
	public float randomCircleRadiusMin = 0.5f;
    [Range(0, 50f)]
    public float randomCircleRadiusMax = 1f;
	public Vector2 punchOffset = new Vector2(0f,0.1f);
	public LeanTweenType tweenType = LeanTweenType.easeOutSine;
	public LeanTweenType tweenType2 = LeanTweenType.punch;
	const int maxTryTime = 20;

	/// <summary>
	/// Moves the drop a random distance in a direction whose ray hits nothing on hitLayer. The
	/// first retry tries the opposite direction, later ones random directions; where all of
	/// maxTryTime tries are blocked the drop stays where it is. action runs before the punch tween.
	/// </summary>
	public void ShowMoving(System.Action action)
	{
		//获得一个方向向量
		Vector2 dir = Random.insideUnitCircle.normalized;
		//获得一个距离
		float len = Random.Range(randomCircleRadiusMin,randomCircleRadiusMax);

		var hit = Physics2D.Raycast(transform.position,dir.normalized,len,hitLayer);

		int tryTime = 0;
		while(hit.collider != null && tryTime < maxTryTime)
		{
			tryTime++;
			if(tryTime == 1)
			{
				dir = -dir;
			}
			else
			{
				dir = Random.insideUnitCircle.normalized;
			}
			hit = Physics2D.Raycast(transform.position, dir.normalized, len, hitLayer);
		}
		if(hit.collider != null)
		{
			len = 0;
		}

		Vector2 offset = dir * len;

		LTDescr tween = LeanTween.move(gameObject, (Vector2)transform.position + offset, showTimeSeconds).setEase(tweenType);
		tween.setOnComplete(() =>
		{
			action.Invoke();
            LeanTween.move(gameObject, (Vector2)transform.position + punchOffset, showTime2Seconds).setEase(tweenType2);
		});
	}
}
