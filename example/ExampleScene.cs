using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds in code what the editor's scene would hold: enemy prefabs kept under an inactive
/// parent, the References, Manager and SoundManager that hold them, way points, a fire trigger,
/// and spawners.
/// </summary>
public class ExampleScene
{
    public GameObject Jet;
    public GameObject Boss;
    public GameObject ChotaDon;
    public GameObject WayPoints;
    public Collider Trigger;
    GameObject prefabs;

    public ExampleScene()
    {
        Engine.Reset();
        Variables.isLevelComplete = false;
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Jet = Prefab("Jet");
        Jet.AddComponent<EnemyManager>().Bullet_SpawnPos = Child(Jet, "Bullet_SpawnPos", new Vector3(0, 0, -5)).transform;
        Jet.AddComponent<RandomMovement>();
        Jet.AddComponent<MoveDown>();
        Boss = BossPrefab("Boss", "Enemy");
        Boss.GetComponent<EnemyManagerBoss>().isBoss = true;
        ChotaDon = BossPrefab("ChotaDon", "ChotaDon");
        ChotaDon.GetComponent<EnemyManagerBoss>().isChotaDon = true;

        var references = new GameObject("References").AddComponent<References>();
        references._BulletTypes.SimpleBullet = Prefab("SimpleBullet");
        references._BulletTypes.SimpleBullet.AddComponent<EnemyBullet>();
        references._Boosters.HealthBooster = Prefab("HealthBooster");
        references._Boosters.CannonBooster = Prefab("CannonBooster");
        references._manager = new GameObject("Manager").AddComponent<Manager>();
        var effects = references._manager._Effects;
        effects.BlueEffect = Prefab("BlueEffect");
        effects.RedEffect = Prefab("RedEffect");
        effects.Explosion = Prefab("Explosion");
        effects.BossEffects = Prefab("BossEffects");
        effects.ChotaDonEffects = Prefab("ChotaDonEffects");

        var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.gamePlayEffectsSource = sound.gameObject.AddComponent<AudioSource>();
        sound._soundDatabase.SmallExplosion = new AudioClip { name = "SmallExplosion" };
        sound._soundDatabase.Explosion = new AudioClip { name = "Explosion" };
        sound._soundDatabase.AttackSound = new AudioClip { name = "AttackSound" };

        WayPoints = new GameObject("WayPoints");
        Child(WayPoints, "WayPoint", new Vector3(-20, 80, 20));
        Child(WayPoints, "WayPoint", new Vector3(0, 80, 30));
        Child(WayPoints, "WayPoint", new Vector3(20, 80, 20));
        var trigger = new GameObject("FireTrigger") { tag = "FireTrigger" };
        trigger.AddComponent<FireTrigger>();
        Trigger = trigger.AddComponent<Collider>();
    }

    /// <summary>
    /// A spawner of one wave from InitialTransform at the given point, with a lifetime.
    /// </summary>
    public EnemySpawner Spawner(string name, Vector3 at, int count)
    {
        var obj = new GameObject(name);
        obj.AddComponent<destroyAfter>();
        var spawner = obj.AddComponent<EnemySpawner>();
        spawner.EnemiesToSpawn = count;
        spawner.Enemy_Jets = new Enemies { Easy_Enemies = new[] { Jet }, Boss_List = new[] { Boss }, ChotaDon = new[] { ChotaDon } };
        spawner.InitialTransform = Child(obj, "InitialTransform", at).transform;
        spawner.WayPointParent = WayPoints;
        return spawner;
    }

    /// <summary>
    /// The components of type T on the active objects, in the order the objects were made.
    /// </summary>
    public static List<T> Live<T>()
    {
        return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
    }

    GameObject BossPrefab(string name, string tag)
    {
        var boss = Prefab(name);
        boss.tag = tag;
        var manager = boss.AddComponent<EnemyManagerBoss>();
        manager.MinFire_Rate = 1;
        manager.MaxFire_Rate = 2;
        manager.SpawnParent = Child(boss, "SpawnParent", Vector3.zero).transform;
        for (int i = -1; i <= 1; i++)
        {
            Child(manager.SpawnParent.gameObject, "SpawnPoint", new Vector3(i * 5, 0, -5));
        }
        boss.AddComponent<RandomMovement>();
        return boss;
    }

    GameObject Prefab(string name)
    {
        return Child(prefabs, name, Vector3.zero);
    }

    static GameObject Child(GameObject parent, string name, Vector3 offset)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.position = parent.transform.position + offset;
        return child;
    }
}
