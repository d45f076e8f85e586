/*
 * Runs a boss or mini-boss: a FireTrigger-tagged collider arms it, and Update then fires a volley
 * of one bullet per child of SpawnParent at random intervals, with non-boss volleys aimed at five
 * fixed points in turn. ReduceHealth drops boosters at certain health values and calls EnemyDeath,
 * which ends the level for an Enemy-tagged object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyManagerBoss : MonoBehaviour
{
    public float EnemyHealth = 100;
    public float Bullet_Speed=15;
    public bool ShouldFire;
    public float NextFireWait;
    public Transform SpawnParent;
    public int MinFire_Rate;
    public int MaxFire_Rate;
    public bool isChotaDon;
    public bool isBoss;
    /// <summary>
    /// Aim points for non-boss volleys, filled in Start; all share y 83 and z -500 and differ only
    /// in x.
    /// </summary>
    List<Vector3> All_Direction_Fire_Pos;
    /// <summary>
    /// Next aim point; it persists across volleys. With three children, the first volley uses
    /// points 0, 1, 2 and the next 3, 4, 0.
    /// </summary>
    int All_Direction_Fire_Index;

    private void Start()
    {
        All_Direction_Fire_Pos = new List<Vector3>();
        All_Direction_Fire_Pos.Add(new Vector3(-180, 83, -500));
        All_Direction_Fire_Pos.Add(new Vector3(-500, 83, -500));
        All_Direction_Fire_Pos.Add(new Vector3(200, 83, -500));
        All_Direction_Fire_Pos.Add(new Vector3(-1000, 83, -500));
        All_Direction_Fire_Pos.Add(new Vector3(500, 83, -500));
    }

    private void Update()
    {
        if (ShouldFire)
        {
            if (Time.time > NextFireWait)
            {
                NextFireWait = Time.time + Random.Range(MinFire_Rate, MaxFire_Rate + 1);
                SpawnBullets();
            }
        }
    }

    private void SpawnBullets()
    {
        for (int i = 0; i < SpawnParent.childCount; i++)
        {
            GameObject obj;
            if (isBoss)
            {
                obj = Instantiate(SingletonForScripts<References>.Instance._BulletTypes.SimpleBullet, SpawnParent.GetChild(i).position, SpawnParent.rotation);
            }
            else
            {
                obj = Instantiate(SingletonForScripts<References>.Instance._BulletTypes.SimpleBullet, SpawnParent.GetChild(i).position, SpawnParent.rotation);
                // The index wraps past the last entry, so all five points are used in turn.
                if (All_Direction_Fire_Index == All_Direction_Fire_Pos.Count)
                {
                    All_Direction_Fire_Index = 0;
                }
                obj.GetComponent<EnemyBullet>().TargetPos = All_Direction_Fire_Pos[All_Direction_Fire_Index];
                obj.GetComponent<EnemyBullet>().isChotaDon = true;
                obj.GetComponent<EnemyBullet>().AssignDirection();
                obj.GetComponent<EnemyBullet>().CanFire = true;
                All_Direction_Fire_Index++;
            }
            // Int Random.Range excludes the maximum: speeds are 15–19 below level 5, 20–24 below
            // level 12, and 25–29 above that, for boss and non-boss bullets alike.
            if (Constants.selectedLevel<5)
            {
                obj.GetComponent<EnemyBullet>().BulletSpeed = Random.Range(15,20);
            }
            else if(Constants.selectedLevel<12)
            {
                obj.GetComponent<EnemyBullet>().BulletSpeed = Random.Range(20, 25);
            }
            else
            {
                obj.GetComponent<EnemyBullet>().BulletSpeed = Random.Range(25, 30);
            }
        }
    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.CompareTag("FireTrigger"))
        {
            // Unlike the regular jet, every trigger entry arms it, and NextFireWait is not reset,
            // so the first volley fires on the first Update after the delay where Time.time
            // exceeds its current value.
            StartCoroutine(startFiring(Random.Range(0, 2)));
        }
    }

    private IEnumerator startFiring(float wait)
    {
        yield return new WaitForSeconds(wait);
        ShouldFire = true;
    }

    #region For Enemy Health
    public void EnemyDeath()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance._soundDatabase.Explosion);
        }
        // Only the Enemy-tagged object completes the level; any other tag just spawns the
        // ChotaDonEffects effect.
        if (tag.Equals("Enemy"))
        {
            SingletonForScripts<Manager>.Instance.LevelComplete();
            Instantiate(SingletonForScripts<References>.Instance._manager._Effects.BossEffects, transform.position, Quaternion.identity);
        }
        else
        {//chotaDon
            Instantiate(SingletonForScripts<References>.Instance._manager._Effects.ChotaDonEffects, transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }

    public void ReduceHealth(float Damage)
    {
        // A dead boss ignores hits that land before Destroy takes effect at the end of the frame.
        if (EnemyHealth <= 0)
        {
            return;
        }
        // One hit in three plays the attack sound when sound is on.
        if (Random.Range(0, 3).Equals(0))
        {
            if (UserPrefs.isSound)
            {
                SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance._soundDatabase.AttackSound);
            }
        }
        int boosterChecker = 600;
        if(Constants.selectedLevel == 0)
        {
            boosterChecker = boosterChecker / 2;
        }
        EnemyHealth -= Damage;

        // Float remainder, so a drop needs health to land exactly on a multiple: 2400 hit for 100
        // per shot drops at 1800, 1200, 600 and also at 0.
        if (EnemyHealth%boosterChecker == 0)
        {
            var pos = new Vector3(transform.position.x, Constants.BorderDim[1], transform.position.z);
            var chances = Random.Range(0, 2);
            // Level 0 always gets a cannon booster; other levels get health or cannon with even
            // odds.
            if (chances.Equals(0))
            {
                if (Constants.selectedLevel == 0)
                {
                    Instantiate(SingletonForScripts<References>.Instance._Boosters.CannonBooster, pos, Quaternion.identity);
                }
                else
                {
                    Instantiate(SingletonForScripts<References>.Instance._Boosters.HealthBooster, pos, Quaternion.identity);
                }
            }
            else if (chances.Equals(1))
            {
                Instantiate(SingletonForScripts<References>.Instance._Boosters.CannonBooster, pos, Quaternion.identity);
            }
        }

        if (EnemyHealth <= 0)
        {
            EnemyHealth = 0;
            // After the level is complete a further kill only clamps health to zero: EnemyDeath is
            // skipped, so LevelComplete is not called again and the object is not destroyed here.
            if (!Variables.isLevelComplete)
            {
                EnemyDeath();
            }
        }
    }
    #endregion
}
