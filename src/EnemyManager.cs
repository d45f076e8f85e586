/*
 * Runs one regular enemy jet: a FireTrigger-tagged collider may arm it, Update then fires bullets
 * at random intervals, and ReduceHealth counts its health down until EnemyDeath may drop a
 * booster, spawns one explosion effect and destroys the jet. The spawner writes the health and
 * fire-rate fields after Instantiate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public float EnemyHealth = 100;
    public bool ShouldFire;
    public float NextFireWait;
    public Transform Bullet_SpawnPos;
    public int MinFire_Rate;
    public int MaxFire_Rate;
    /// <summary>
    /// EnemyDeath overwrites this from the selected level before each use.
    /// </summary>
    private int Max_Rndm=50;

    private void Start()
    {
    }

    private void Update()
    {
        if (ShouldFire)
        {
            if (Time.time > NextFireWait)
            {
                // Int Random.Range excludes its maximum, hence the +1: Min 0 and Max 2 give a wait
                // of 0, 1 or 2 seconds, and a 0 wait fires again on the next frame.
                NextFireWait = Time.time + Random.Range(MinFire_Rate, MaxFire_Rate + 1);
                Instantiate(SingletonForScripts<References>.Instance._BulletTypes.SimpleBullet, Bullet_SpawnPos.position, Bullet_SpawnPos.rotation);
            }
        }
    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.CompareTag("FireTrigger"))
        {
            // Below level 5 a trigger arms the jet two times in three (any roll but 0 of 0–2);
            // from level 5 on, one time in two. The delay is 0 or 1 second, and each successful
            // entry starts its own coroutine.
            if (Constants.selectedLevel < 5)
            {
                if (!Random.Range(0, 3).Equals(0))
                {
                    StartCoroutine(startFiring(Random.Range(0, 2)));
                }
            }
            else if (!Random.Range(0, 2).Equals(0))
            {
                StartCoroutine(startFiring(Random.Range(0, 2)));
            }
        }
    }

    private IEnumerator startFiring(float wait)
    {
        yield return new WaitForSeconds(wait);
        // The first shot comes 4 or 5 seconds after the jet is armed.
        NextFireWait = Time.time + Random.Range(4,6);
        ShouldFire = true;
    }

    #region For Enemy Health
    
    public void EnemyDeath()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.PlayOneShot(SingeltonBase<SoundManager>.Instance._soundDatabase.SmallExplosion);
        }
        var modifiedPos = new Vector3(transform.position.x, Constants.BorderDim[1], transform.position.z);
        // Level 1 gives 20, levels 2–4 and anything below 1 give 40, and level 5 and up give 60.
        if (Constants.selectedLevel==1)
        {
            Max_Rndm = 20;
        }
        else if (Constants.selectedLevel < 5)
        {
            Max_Rndm = 40;
        }
        else
        {
            Max_Rndm = 60;
        }
        // Each booster drops only when the roll hits its single value, so at level 1 the odds are
        // 1 in 20 each, or 1 in 10 when the player is below 50 health.
        if (Variables.PlayerHealth<50)
        {
            var chances = Random.Range(0, Max_Rndm/2);
            if (chances.Equals(0))
            {
                Instantiate(SingletonForScripts<References>.Instance._Boosters.HealthBooster, modifiedPos, Quaternion.identity);
            }
            else if (chances.Equals(1))
            {
                Instantiate(SingletonForScripts<References>.Instance._Boosters.CannonBooster, modifiedPos, Quaternion.identity);
            }
        }
        else
        {
            var chances = Random.Range(0, Max_Rndm);
            if (chances.Equals(0))
            {
                Instantiate(SingletonForScripts<References>.Instance._Boosters.HealthBooster, modifiedPos, Quaternion.identity);
            }
            else if (chances.Equals(1))
            {
                Instantiate(SingletonForScripts<References>.Instance._Boosters.CannonBooster, modifiedPos, Quaternion.identity);
            }
        }

        // The roll covers 0–2 only, so exactly one of the three effects is spawned.
        var Exp = Random.Range(0, 3);
        if (Exp.Equals(0))
        {
            Instantiate(SingletonForScripts<References>.Instance._manager._Effects.BlueEffect, modifiedPos, Quaternion.identity);
        }
        else if (Exp.Equals(1))
        {
            Instantiate(SingletonForScripts<References>.Instance._manager._Effects.RedEffect, modifiedPos, Quaternion.identity);
        }
        else if(Exp.Equals(2))
        {
            Instantiate(SingletonForScripts<References>.Instance._manager._Effects.Explosion, modifiedPos, Quaternion.identity);
        }
        Destroy(gameObject);
    }
    public void ReduceHealth(float Damage)
    {
        // A dead jet ignores hits that land before Destroy takes effect at the end of the frame.
        if (EnemyHealth <= 0)
        {
            return;
        }
        EnemyHealth -= Damage;
        if (EnemyHealth <= 0)
        {
            EnemyHealth = 0;
            EnemyDeath();
        }
    }

    #endregion
}
