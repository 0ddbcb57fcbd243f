/*
 * Turns a drag anywhere on an invisible UI surface into a movement direction. The start position
 * is recorded when the drag begins and the latest pointer position on each drag. While a drag is
 * active, Update sends subscribers the unit vector from start to current once per frame.
 * onMoveStart and onMoveEnd mark the ends of the gesture.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MoveJoystick : NonDrawingGraphic,IDragHandler, IBeginDragHandler, IEndDragHandler {
    public delegate void OnMove(Vector2 v);
    public delegate void OnMoveStart();
    public delegate void OnMoveEnd();

    /// <summary>
    /// Set in Start, so it holds the most recently started instance.
    /// </summary>
    public static MoveJoystick instance;
    private Vector2 lastPosition = Vector2.zero;
    private Vector2 currentPosition = Vector2.zero;
    private Vector2 direction = Vector2.zero;

    private bool bUpdate = false;

    public event OnMoveStart onMoveStart;
    public event OnMoveEnd onMoveEnd;
    public event OnMove onMove;

    /// <summary>
    /// Clears the stored positions and stops per-frame updates without raising onMoveEnd.
    /// </summary>
    public void ResetJoystick() {
        lastPosition = Vector2.zero;
        currentPosition = Vector2.zero;
        direction = Vector2.zero;
        bUpdate = false;
    }

    protected override void Start() {
        base.Start();
        instance = this;
    }

    public void OnBeginDrag(PointerEventData data) {
        lastPosition = data.position;

        onMoveStart();

        bUpdate = true;
    }

    public void OnDrag(PointerEventData data) {
        currentPosition = data.position;
    }

    public void OnEndDrag(PointerEventData data) {
        bUpdate = false;

        onMoveEnd();
    }

    void Update() {
        if (bUpdate) {
            // The start point stays fixed for the whole drag. Example: start (100,100) and current
            // (130,140) give (30,40), which normalises to (0.6,0.8).
            direction = (currentPosition - lastPosition).normalized;
            onMove(direction);
        }
    }
}
