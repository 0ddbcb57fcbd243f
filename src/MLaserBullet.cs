/*
 * Repeatedly rewrites the attached LineRenderer, through MMonoBehaviour's DelayRepeat with
 * arguments 0 and 0.04, as a five-point jagged line from (0,0,0) to (1,0,0).
 */
using UnityEngine;

public class MLaserBullet : MMonoBehaviour
{	
	LineRenderer lr;
	private Vector3[] positions = new Vector3[5];
	void Start()
	{
		lr = GetComponent<LineRenderer>();		

		DelayRepeat(0f, 0.04f, () =>
		{
			positions[0] = new Vector3(0, 0, 0);
			// Inner points sit near x = 0.25, 0.5 and 0.75, each shifted by up to ±0.1 in x and
			// ±0.125 in y.
			positions[1] = new Vector3(0.25f + (Random.value - 0.5f) / 5f, (Random.value - 0.5f) / 4, 0);
			positions[2] = new Vector3(0.5f + (Random.value - 0.5f) / 5f, (Random.value - 0.5f) / 4, 0);
			positions[3] = new Vector3(0.75f + (Random.value - 0.5f) / 5f, (Random.value - 0.5f) / 4, 0);
			positions[4] = new Vector3(1, 0, 0);
			lr.SetPositions(positions);

		});
	}
}
