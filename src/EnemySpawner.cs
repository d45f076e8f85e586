/*
 * Spawns a wave of enemies from a prefab picked at random: DecideTargetJets always picks a regular
 * jet first, and the boss or mini-boss choice then replaces it, each moving the chosen prefab to
 * InitialTransform. Regular jets are either laid out at once in a chain offset along an axis, or
 * dropped one per Spawn_Wait seconds at a random x; bosses and mini-bosses are always dropped over
 * time. currentObj tracks the last copy placed in the chain, and Initial_Z_Val holds the drop
 * depth. Regular jets get health and fire rate from the level difficulty, bosses and mini-bosses
 * get health from the selected level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject targetObj;
    [Header("Common Attributes")]
    public int EnemiesToSpawn;
    public Target_Axis current_Axix_To_Change = Target_Axis.z;
    public bool isPlane_Coming_From_Right;
    public GameObject WayPointParent;

    [Header("Random Spawning")]
    [Tooltip("Ignore if controlled spawning")]
    public bool isSpawning_Randomly;
    public float Spawn_Wait=2;

    [Header("Controlled Spawning")]
    [Tooltip("Ignore if Random spawning")]
    public int EnemiesGap_Z;
    public int EnemiesGap_X;

    /// <summary>
    /// Last copy placed by SpawnEnemies; each new copy is offset from it, starting from the prefab
    /// itself.
    /// </summary>
    GameObject currentObj;
    float Initial_Z_Val;

    public Enemies Enemy_Jets;
    public Transform InitialTransform;
    public bool is_Spawning_Boss;
    public bool is_Spawning_Chota_Don;

    private void Start()
    {
        DecideTargetJets();
        currentObj = targetObj;
        // Random spawning wins over the boss flags: with both set, regular jets are dropped.
        if (isSpawning_Randomly)
        {
            // Read after DecideTargetJets moved the prefab, so this is InitialTransform's z.
            Initial_Z_Val = targetObj.transform.position.z;
            StartCoroutine(SpawnEnemiesRandomly());
        }
        else
        {
            if (is_Spawning_Boss)
            {
                DecideBoss();
                currentObj = targetObj;
                Initial_Z_Val = targetObj.transform.position.z;
                StartCoroutine(SpawnBoss());
            }
            else if (is_Spawning_Chota_Don)
            {
                Decide_ChotaDon();
                currentObj = targetObj;
                Initial_Z_Val = targetObj.transform.position.z;
                StartCoroutine(Spawn_ChotaDon());
            }
            else
            {
                SpawnEnemies();
            }
        }
        if (GetComponent<destroyAfter>())
        {
            // The lifetime scales with the wave: 5 enemies at a Spawn_Wait of 2 give 30 seconds,
            // even for a chain spawned all at once.
            GetComponent<destroyAfter>().secondsToDestroy = EnemiesToSpawn * Spawn_Wait*3;
        }
    }

    private void Update()
    {
        
    }

    void SpawnEnemies()
    {
        Vector3 temp=Vector3.zero;
        GameObject obj=null;
        // With the z axis, a prefab at z 100 and a gap of 20, three jets land at z 120, 140 and
        // 160, taking x and y from the prefab.
        for (int i = 0; i < EnemiesToSpawn; i++)
        {
            if (current_Axix_To_Change.Equals(Target_Axis.x))
            {
                temp = new Vector3(currentObj.transform.position.x+ EnemiesGap_X, targetObj.transform.position.y, targetObj.transform.position.z);
            }
            else if (current_Axix_To_Change.Equals(Target_Axis.z))
            {
                temp = new Vector3(targetObj.transform.position.x, targetObj.transform.position.y, currentObj.transform.position.z+ EnemiesGap_Z);
            }
            else if (current_Axix_To_Change.Equals(Target_Axis.xz))
            {
                float x_val = 0;
                // On the xz axis each copy moves +EnemiesGap_X in x when coming from the right,
                // -EnemiesGap_X otherwise, and +EnemiesGap_Z in z.
                if (isPlane_Coming_From_Right)
                {
                    x_val = currentObj.transform.position.x + EnemiesGap_X;
                }
                else
                {
                    x_val = currentObj.transform.position.x - EnemiesGap_X;
                }
                temp = new Vector3(x_val, targetObj.transform.position.y, currentObj.transform.position.z + EnemiesGap_Z);
            }

            obj = Instantiate(targetObj, temp, targetObj.transform.rotation);
            DecideEnemyHealthAndFire(obj);

            currentObj = obj;
            // The copy stays inactive while it is parented and given waypoints, so any OnEnable
            // code runs again on reactivation with these settings in place.
            obj.SetActive(false);
            obj.transform.parent = transform;
            obj.GetComponent<RandomMovement>().WayPointsParent = WayPointParent;
            obj.SetActive(true);
        }
    }

    IEnumerator SpawnEnemiesRandomly()
    {
        Vector3 temp = Vector3.zero;
        GameObject obj = null;
        for (int i = 0; i < EnemiesToSpawn; i++)
        {
            // Int Random.Range excludes the top border, so x runs from BorderDim[0] to one less
            // than BorderDim[2]; y is fixed at 80.
            temp = new Vector3(Random.Range((int)Constants.BorderDim[0], (int)Constants.BorderDim[2]), 80, Initial_Z_Val);
            obj = Instantiate(targetObj, temp, InitialTransform.rotation);
            DecideEnemyHealthAndFire(obj);
            obj.SetActive(false);

            obj.GetComponent<RandomMovement>().MoveSpeed = 0.5f;
            obj.transform.parent = transform;
            obj.GetComponent<RandomMovement>().WayPointsParent = WayPointParent;
            obj.GetComponent<RandomMovement>().Should_Stay_After_Reaching_Point = true;
            obj.SetActive(true);
            // The wait follows every spawn, the last included, so a wave of n takes n times
            // Spawn_Wait.
            yield return new WaitForSeconds(Spawn_Wait);
        }
        yield return null;
    }


    IEnumerator SpawnBoss()
    {
        Vector3 temp = Vector3.zero;
        GameObject obj = null;
        for (int i = 0; i < EnemiesToSpawn; i++)
        {
            temp = new Vector3(Random.Range((int)Constants.BorderDim[0], (int)Constants.BorderDim[2]), 80, Initial_Z_Val);
            // Bosses skip DecideEnemyHealthAndFire, so their RandomMovement and MoveDown stay as
            // the prefab has them.
            obj = Instantiate(targetObj, temp, InitialTransform.rotation);
            obj.SetActive(false);


            obj.GetComponent<RandomMovement>().MoveSpeed = 0.5f;
            obj.transform.parent = transform;
            obj.GetComponent<RandomMovement>().WayPointsParent = WayPointParent;
            obj.GetComponent<RandomMovement>().Should_Stay_After_Reaching_Point = true;
            obj.SetActive(true);

            // Int ranges exclude the top: below level 4 health is 2000–2499, below 10 it is
            // 2500–3499, below 15 it is 3500–4999, and otherwise 5000–6999.
            if (Constants.selectedLevel < 4)
            {
                obj.GetComponent<EnemyManagerBoss>().EnemyHealth = Random.Range(2000, 2500);
            }
            else if (Constants.selectedLevel < 10)
            {
                obj.GetComponent<EnemyManagerBoss>().EnemyHealth = Random.Range(2500, 3500);
            }
            else if (Constants.selectedLevel < 15)
            {
                obj.GetComponent<EnemyManagerBoss>().EnemyHealth = Random.Range(3500, 5000);
            }
            else
            {
                obj.GetComponent<EnemyManagerBoss>().EnemyHealth = Random.Range(5000, 7000);
            }

            yield return new WaitForSeconds(Spawn_Wait);
        }
        yield return null;
    }
    IEnumerator Spawn_ChotaDon()
    {
        GameObject obj = null;
        for (int i = 0; i < EnemiesToSpawn; i++)
        {
            // Mini-bosses all spawn at InitialTransform, not at the shared prefab, which another
            // spawner may have moved; only their waypoints and the delay separate them.
            obj = Instantiate(targetObj, InitialTransform.position, InitialTransform.rotation);
            obj.SetActive(false);

            obj.GetComponent<RandomMovement>().MoveSpeed = 0.5f;
            obj.transform.parent = transform;
            obj.GetComponent<RandomMovement>().WayPointsParent = WayPointParent;
            obj.GetComponent<RandomMovement>().Should_Stay_After_Reaching_Point = true;
            obj.SetActive(true);

            // Mini-boss health is 500–699 below level 8 and 600–999 from level 8 on.
            if (Constants.selectedLevel < 8)
            {
                obj.GetComponent<EnemyManagerBoss>().EnemyHealth = Random.Range(500, 700);
            }
            else
            {
                obj.GetComponent<EnemyManagerBoss>().EnemyHealth = Random.Range(600, 1000);
            }

            yield return new WaitForSeconds(Spawn_Wait);
        }
        yield return null;
    }

    void DecideTargetJets()
    {
        if (Variables.current_Level_Difficulty.Equals(Variables.LevelDifficulty.Easy))
        {
            // Each difficulty picks from Easy_Enemies; only the health and fire rates set later
            // differ by difficulty. If the difficulty matches none, the inspector's targetObj is
            // kept.
            targetObj = Enemy_Jets.Easy_Enemies[Random.Range(0, Enemy_Jets.Easy_Enemies.Length)];
        }
        else if (Variables.current_Level_Difficulty.Equals(Variables.LevelDifficulty.Medium))
        {
            targetObj = Enemy_Jets.Easy_Enemies[Random.Range(0, Enemy_Jets.Easy_Enemies.Length)];
        }
        else if (Variables.current_Level_Difficulty.Equals(Variables.LevelDifficulty.Hard))
        {
            targetObj = Enemy_Jets.Easy_Enemies[Random.Range(0, Enemy_Jets.Easy_Enemies.Length)];
        }
        // targetObj is the entry held in Enemy_Jets, so these writes move that object itself and
        // carry over to every later Instantiate of it.
        targetObj.transform.position = InitialTransform.position;
        targetObj.transform.rotation = InitialTransform.rotation; 
        targetObj.GetComponent<RandomMovement>().WayPointsParent = WayPointParent;
    }
    void DecideBoss()
    {
        targetObj = Enemy_Jets.Boss_List[Random.Range(0, Enemy_Jets.Boss_List.Length)];
        targetObj.transform.position = InitialTransform.position;
        targetObj.transform.rotation = InitialTransform.rotation;
        targetObj.GetComponent<RandomMovement>().WayPointsParent = WayPointParent;
    }
    void Decide_ChotaDon()
    {
        targetObj = Enemy_Jets.ChotaDon[Random.Range(0, Enemy_Jets.ChotaDon.Length)];
        targetObj.transform.position = InitialTransform.position;
        targetObj.transform.rotation = InitialTransform.rotation;
        targetObj.GetComponent<RandomMovement>().WayPointsParent = WayPointParent;
    }

    void DecideEnemyHealthAndFire(GameObject obj)
    {
        if (Variables.current_Level_Difficulty.Equals(Variables.LevelDifficulty.Easy))
        {
            // Easy jets have 2 health and wait 0 or 1 second between shots; Medium jets have 2–3
            // health and 0–2 seconds; Hard jets have 4–5 health and 0–3 seconds.
            obj.GetComponent<EnemyManager>().EnemyHealth = 2;
            obj.GetComponent<EnemyManager>().MinFire_Rate = 0;
            obj.GetComponent<EnemyManager>().MaxFire_Rate = 1;
        }
        else if (Variables.current_Level_Difficulty.Equals(Variables.LevelDifficulty.Medium))
        {
            obj.GetComponent<EnemyManager>().EnemyHealth = Random.Range(2, 4);
            obj.GetComponent<EnemyManager>().MinFire_Rate = 0;
            obj.GetComponent<EnemyManager>().MaxFire_Rate = 2;
        }
        else if (Variables.current_Level_Difficulty.Equals(Variables.LevelDifficulty.Hard))
        {
            obj.GetComponent<EnemyManager>().EnemyHealth = Random.Range(4, 6);
            obj.GetComponent<EnemyManager>().MinFire_Rate = 0;
            obj.GetComponent<EnemyManager>().MaxFire_Rate = 3;
        }
        // Regular jets need EnemyManager, RandomMovement and MoveDown components; RandomMovement
        // is turned on and MoveDown off.
        obj.GetComponent<RandomMovement>().enabled = true;
        obj.GetComponent<MoveDown>().enabled = false;
    }

    /// <summary>
    /// Which position coordinates SpawnEnemies advances between copies.
    /// </summary>
    public enum Target_Axis
    {
        x, z, xz
    };
}
