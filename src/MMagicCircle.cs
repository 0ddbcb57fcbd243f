/*
 * Magic circle that reports to the server when a collider enters its trigger, and unlocks when the
 * server answers. InitID stores its ids and asks whether the circle was already triggered. Each
 * trigger message is filtered by circleId. A match plays the unlock animation, disables the
 * collider and marks the minimap.
 */
using UnityEngine;
using Dungeon;

public class MMagicCircle : MMonoBehaviour
{
    public int monsterAreaId = 0;
    public int circleId = 0;
    public Sprite triggerCircle;
    private MagicCircleMiniMap miniMap;
    private MapGenerator mapGenerator;
    private Animator animator;
    private CircleCollider2D activeCollider;

    private void Awake()
    {
        activeCollider = GetComponent<CircleCollider2D>();
        animator = GetComponent<Animator>();
    }

    void Start ()
    {
        miniMap = GetComponentInChildren<MagicCircleMiniMap>();
        mapGenerator = GameObject.Find("Grid").GetComponent<MapGenerator>();
        RegisterMsg(ProtoID.MSG_MAGIC_CIRCLE_TRIGGER, new ProtocalHander(OnTrigger));
    }

    public void InitID(int circleID,int monsterAreaID)
    {
        monsterAreaId = monsterAreaID;
        circleId = circleID;

        // Skipped outside play mode.
        if(Application.isPlaying)
        {
            MPtIsCircleTriggered.Send(MProtocolManager.SendByteBuffer, circleId);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        MPtMagicCircleTrigger.Send(MProtocolManager.SendByteBuffer, monsterAreaId, circleId, transform.position.x, transform.position.y);
    }

    void OnTrigger(object p)
    {
        var trigger = p as MPtMagicCircleTrigger;
        if (trigger != null && trigger.circleId == circleId)
        {
            ActiveCircle();
        }
    }


    private void ActiveCircle()
    {
        if(animator != null)
        {
            animator.SetTrigger("unlock");
        }
        // With the collider off, no further entries are reported.
        activeCollider.enabled = false;
        miniMap.Triggered();
    }
}
