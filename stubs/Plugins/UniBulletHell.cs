// Stand-in for the UniBulletHell asset, the part that touches no game type: the singleton base, the timer,
// the angle/wait helpers and the Transform extension. The shot and bullet bases, which this game changed to
// use its own MBullet and WeaponElementType, are in the game assembly (GameAssembly/UbhBaseShot.cs, UbhBullet.cs,
// UbhObjectPool.cs and the four shot patterns the game derives from).
using System;
using System.Collections;
using UnityEngine;

public abstract class UbhSingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
{
    static T s_instance;

    // Made on first use, and again once the engine has destroyed it.
    public static T instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return s_instance;
        }
    }
}

public sealed class UbhTimer : UbhSingletonMonoBehavior<UbhTimer>
{
    public float deltaTime
    {
        get { return Time.deltaTime; }
    }
}

public static class UbhUtil
{
    // The angle of the line from fromTrans to toPos, in degrees counter-clockwise from +x (0..360), the
    // angle a bullet is shot at.
    public static float GetZangleFromTwoPosition(Transform fromTrans, Vector3 toPos)
    {
        Vector3 d = toPos - fromTrans.position;
        float angle = (float)(Math.Atan2(d.y, d.x) * 180.0 / Math.PI);
        return angle < 0f ? angle + 360f : angle;
    }

    // Waits the given seconds of bullet time; yielded from a coroutine.
    public static IEnumerator WaitForSeconds(float waitTime)
    {
        float elapsed = 0f;
        while (elapsed < waitTime)
        {
            yield return null;
            elapsed += UbhTimer.instance.deltaTime;
        }
    }
}

public static class UbhExtensions
{
    // Turns the transform by z degrees about the z axis.
    public static void AddEulerAnglesZ(this Transform self, float z)
    {
        self.rotation = Quaternion.AngleAxis(z, Vector3.forward) * self.rotation;
    }
}
