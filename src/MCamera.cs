/*
 * Follows the local player with a damped orthographic camera that stops short of walls, adds an
 * optional random shake, and can hand control to a tween to focus somewhere else. Start sizes the
 * view from the screen height and finds the player by tag. LateUpdate then moves toward the point
 * Follow picks, unless Focus has set isFocusing. Only CancelFocus clears that flag, and only once
 * its return tween ends.
 */
using UnityEngine;

public class MCamera : MonoBehaviour
{
    public Vector2 nativeResolution = new Vector2(640, 360);
    public static float pixelToUnit = 100;
    /// <summary>
    /// Initialized once from pixelToUnit's starting value of 100, before any Start rescales it.
    /// </summary>
    private static readonly float basePixelToUnit = pixelToUnit;
    public static float scale = 1.0f;

    public static MCamera instance;

    Vector3 initialPosition;
    private bool isShaking = false;

    Transform player;

    public Camera ca;
    Vector3 v;
    const float smoothTime = 0.15f;
    const float shakeSmoothTime = 0.01f;
    private bool isFocusing = false;

    [SerializeField]
    LayerMask wallLayer;
    const float horizontalDistance = 3;
    const float verticleDistance = 1.25f;

    private readonly Vector3 vectorUp = new Vector3(0, 1, 0);
    private readonly Vector3 vectorDown = new Vector3(0, -1, 0);
    private readonly Vector3 vectorRight = new Vector3(1, 0, 0);
    private readonly Vector3 vectorLeft = new Vector3(-1, 0, 0);

    private float _amplitude = 0.2f;

    void Start()
    {
        instance = this;
        ca = GetComponent<Camera>();
        // For a 720-pixel screen, scale = 2, pixelToUnit = 200 and orthographicSize = 360 / 200 =
        // 1.8, so the view stays about 3.6 units tall whatever the screen height.
        scale = Screen.height / nativeResolution.y;
        // pixelToUnit is static, so it is derived from the unscaled base each time a camera
        // starts.
        pixelToUnit = basePixelToUnit * scale;
        ca.orthographicSize = Screen.height / 2 / pixelToUnit;
        player = GameObject.FindWithTag("LocalPlayer").transform;
    }

    // Amount to shake the object, in units. Use the same units that the object is in obviously.
    public void Shake(float amplitude,float duration)
    {
        _amplitude = amplitude;
        isShaking = true;
        // Cancels any pending StopShaking, so a new shake restarts the timer with its own
        // duration.
        CancelInvoke();
        Invoke("StopShaking", duration);
    }

    public void StopShaking()
    {
        isShaking = false;
    }

    void LateUpdate()
    {
        if(!isFocusing)
        {
            transform.position = Vector3.SmoothDamp(transform.position, Follow(player.position), ref v, smoothTime);
            if (isShaking)
            {
                // The offset includes z and is added after damping, so the next frame damps from
                // the shaken position.
                transform.position += Random.insideUnitSphere * _amplitude;
            }
        }
    }

    /// <summary>
    /// On each axis, casts from the target toward the side it lies on relative to the camera, 3
    /// units horizontally or 1.25 vertically, against wallLayer; on a hit that axis keeps the
    /// camera's current value. Example: camera x = 4, player x = 5, wall at x = 7 gives a hit, so
    /// the target x stays 4.
    /// </summary>
    Vector3 Follow(Vector3 target)
    {
        RaycastHit2D hit;
        float finaX = target.x;
        float finaY = target.y;
        Vector2 dis = target - transform.position;
        if (dis.x >= 0)
        {
            hit = Physics2D.Raycast(target, vectorRight, horizontalDistance, wallLayer);
            if (hit)
            {
                finaX = transform.position.x;
            }
        }
        else
        {
            hit = Physics2D.Raycast(target, vectorLeft, horizontalDistance, wallLayer);
            if(hit)
            {
                finaX = transform.position.x;
            }
        }
        if (dis.y >= 0)
        {
            hit = Physics2D.Raycast(target, vectorUp, verticleDistance, wallLayer);
            if (hit)
            {
                finaY = transform.position.y;
            }
        }
        else
        {
            hit = Physics2D.Raycast(target, vectorDown, verticleDistance, wallLayer);
            if (hit)
            {
                finaY = transform.position.y;
            }
        }
        return new Vector3(finaX,finaY,-10);
    }

    public void Reset(Vector3 p)
    {
        transform.position = p;
    }

    public void Focus(Vector3 targetPosition)
    {
        isFocusing = true;
        // Clears the damping velocity so following resumes without stale speed.
        v = Vector3.zero;
        LeanTween.move(gameObject, new Vector3(targetPosition.x, targetPosition.y, -10), 0.8f).setEase(LeanTweenType.easeInQuad);
    }

    public void CancelFocus()
    {
        LeanTween.move(gameObject, new Vector3(player.position.x, player.position.y, -10), 0.6f).setEase(LeanTweenType.easeInQuad).setOnComplete(()=> {
            MPlayerManager.instance.localPlayer.EnableMoving();
            isFocusing = false; });
    }
}
