/*
 * Drives short, fixed-length monster moves from a pool of 200 MonsterMove slots held in static
 * fields. AddMove takes a slot, reusing a finished one from a stack when one is available. Each
 * frame, Update advances every slot below the maxMoveSearchCount mark, then runs completion
 * callbacks for the slots that finished.
 */
using UnityEngine;
using System;

public class MonsterMoveUpdateManager : MonoBehaviour {

	public const float moveTime = 0.1f;
	
	static MonsterMove[] moves;
	private const int maxMoves = 200;
	/// <summary>
	/// One past the highest slot index handed out; update scans only the slots below it.
	/// </summary>
	private static int maxMoveSearchCount;
	private static int currentAvailableIndex;
	
	static int[] moveFinished;
	static int finishedCount;
	
	static int totalFinishedCount;
	/// <summary>
	/// Stack of finished slot indices that AddMove pops for reuse, whereas moveFinished lists only
	/// this frame's finishes.
	/// </summary>
	static int[] totalMoveFinished;
	
	static int frameRendered = -1;
	
	public static float deltaTime;
	
	void Awake ()
	{
		moves = new MonsterMove[maxMoves];
		
		for (int i = 0; i < maxMoves; i++)
		{
			moves[i] = new MonsterMove ();
		}
		
		moveFinished = new int[maxMoves];
		totalMoveFinished = new int[maxMoves];
	}
	
	private void Update ()
	{
		update ();
	}
	
	public static void Reset ()
	{
		maxMoveSearchCount = 0;
		totalFinishedCount = 0;
	}
	
	public static MonsterMove AddMove (Transform transform, Vector3 position, Action callback = null)
	{
		// Returns null with a warning once maxMoveSearchCount has reached maxMoves.
		if (maxMoveSearchCount < maxMoves)
		{
			if (totalFinishedCount == 0)
			{
				currentAvailableIndex = maxMoveSearchCount;
				maxMoveSearchCount++;
			} else
			{
				currentAvailableIndex = totalMoveFinished[totalFinishedCount - 1];
				totalFinishedCount--;
				if (currentAvailableIndex >= maxMoveSearchCount)
				{
					maxMoveSearchCount = currentAvailableIndex + 1;
				}
			}
			
			moves [currentAvailableIndex].SetData (transform, position, callback);
			return moves[currentAvailableIndex];
		}
		
		Debug.LogWarning ("maxMoveSearchCount reached.................");
		return null;
	}
	
	public static void RemoveMove(int index)
	{
		// Lowers the mark only when the last slot finishes. With slots 0 to 4 in use, finishing
		// slot 4 sets it to 4, while finishing slot 2 leaves it at 5.
		if (index == maxMoveSearchCount - 1)
		{
			maxMoveSearchCount--;
		}
	}
	
	static void update ()
	{
		deltaTime = Time.deltaTime;
		
		finishedCount = 0;
		
		for (int i = 0; i < maxMoveSearchCount && i < maxMoves; i++)
		{
			if (moves[i].isMoving && moves[i].UpdateMove ())
			{
				moves[i].isMoving = false;
				
				moveFinished[finishedCount] = i;
				totalMoveFinished[totalFinishedCount] = i;
				finishedCount++;
				totalFinishedCount++;
			}
		}
		
		// Callbacks run after the scan, so a callback that calls AddMove does not disturb the loop
		// above.
		for (int i = 0; i < finishedCount; i++)
		{
			int j = moveFinished[i];
			MonsterMove move = moves[j];
			if (move.completeCallback != null)
			{
				move.completeCallback ();
			}
			RemoveMove(j);
		}
	}
}
