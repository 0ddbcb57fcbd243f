/*
 * Configures its linear shot once at Start as a monster shot for monsterId, with a starting angle
 * of TimeHelper.GetSeed() times syncSpeed, then fires it.
 */
using UnityEngine;
using PathologicalGames;

public class MonsterMachine : MonoBehaviour
{
    public int monsterId;
    public UbhLinearShot shot;
    public int syncSpeed;

	void Start ()
    {
        float seed = TimeHelper.GetSeed();

        this.shot.m_angle = seed * syncSpeed;
        this.shot.isPlayerBullet = false;
        this.shot.bulletId = 1;
        this.shot.monsterId = monsterId;
        this.shot.bulletIndex = 1;
        this.shot.isMonster = true;
        this.shot.SetMonsterBulletPrefab();

        this.shot.Shot();
    }
}
