using FlatBuffers;
using UnityEngine;

public class MDetectionArea : MonoBehaviour
{

    private MMonster monster;
    private float distance;
    private int targetCount;
    private FlatBufferBuilder builder;
    
	void Start ()
    {
        monster = GetComponentInParent<MMonster>();
        // The builder is created with a 12-byte initial size.
        builder = new FlatBufferBuilder(12);
    }

    void SendTargetDistance()
    {
        MPtMonsterTargetDistance.Send(MProtocolManager.SendByteBuffer, monster.key, distance);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        distance = (transform.position - col.transform.position).sqrMagnitude;
        // Sends immediately, then every 2 to 3.5 seconds; the interval is picked when the first target enters.
        if (targetCount++ == 0)
            InvokeRepeating("SendTargetDistance", 0, 2 + Random.Range(0f,1.5f));
    }

    void OnTriggerStay2D(Collider2D col)
    {
        // Squared distance, so it grows with the square of the real distance.
        distance = (transform.position - col.transform.position).sqrMagnitude;
    }

    void OnTriggerExit2D(Collider2D col)
    {
        // Reporting stops once the last target has left.
        if (--targetCount <= 0)
        {
            targetCount = 0;
            CancelInvoke();
        }
    }
}
