/*
 * Holds one linear move of a monster transform, from its position at SetData to a target over
 * MonsterMoveUpdateManager.moveTime. That manager advances it once per frame.
 */
using UnityEngine;
using System;

public class MonsterMove
{
	public Transform monsterTransform;
	
	public Vector3 initialPosition;
	
	public Vector3 targetposition;
	
	float percent;
	
	float passedTime;
	
	Vector3 diff;
		
	public bool isMoving;
	
	public bool isDead;
	
	public Action completeCallback;
	
	public bool UpdateMove ()
	{
		if (isDead)
		{
			return true;
		}
		
		passedTime += MonsterMoveUpdateManager.deltaTime;
		
		// With moveTime 0.1 and 0.05 s frames, percent goes 0.5 then 1.0, so the move finishes on
		// the second frame. Position z is always set to 0.
		percent = Mathf.Clamp01 (passedTime / MonsterMoveUpdateManager.moveTime);
	
		if (monsterTransform != null)
		{
			monsterTransform.position = new Vector3 (initialPosition.x + diff.x * percent, initialPosition.y + diff.y * percent, 0f);
		}
		else
		{
			return true;
		}
		
		if (percent >= 1.0f)
		{
			return true;
		}
		
		return false;
	}
	
	public void Reset ()
	{
		percent = 0f;
		passedTime = 0f;
		isMoving = false;
		isDead = false;
	}
	
	public void SetData (Transform transform, Vector3 position, Action callback)
	{
		isMoving = true;
		isDead = false;
		
		percent = 0f;
		passedTime = 0f;
		monsterTransform = transform;
		initialPosition = transform.position;
		targetposition = position;
		
		diff = targetposition - initialPosition;
		
		completeCallback = callback;
	}
}
