using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part: runs four waves of the example scene, delivers the fire trigger as
/// physics would and the player's hits, and prints what the enemies' code did.
/// </summary>
public static class Program
{
    const float FrameSeconds = 0.5f;
    static HashSet<GameObject> seen = new HashSet<GameObject>();
    static List<EnemySpawner> spawners = new List<EnemySpawner>();

    public static void Main(string[] args)
    {
        Constants.selectedLevel = int.Parse(args[0]);
        Variables.current_Level_Difficulty = Enum.Parse<Variables.LevelDifficulty>(args[1]);
        var scene = new ExampleScene();
        var row = scene.Spawner("Row spawner", new Vector3(-30, 80, 60), 3);
        row.current_Axix_To_Change = EnemySpawner.Target_Axis.xz;
        row.EnemiesGap_X = 10;
        row.EnemiesGap_Z = 10;
        var random = scene.Spawner("Random spawner", new Vector3(0, 80, 80), 3);
        random.isSpawning_Randomly = true;
        var boss = scene.Spawner("Boss spawner", new Vector3(0, 80, 100), 1);
        boss.is_Spawning_Boss = true;
        boss.Spawn_Wait = 10;
        var chotaDon = scene.Spawner("Mini-boss spawner", new Vector3(20, 80, 100), 2);
        chotaDon.is_Spawning_Chota_Don = true;
        chotaDon.Spawn_Wait = 5;
        spawners.AddRange(new[] { row, random, boss, chotaDon });
        seen.UnionWith(Engine.Objects);

        Console.WriteLine($"level {Constants.selectedLevel}, {Variables.current_Level_Difficulty}");
        Run(14);
        var jets = ExampleScene.Live<EnemyManager>();
        var bosses = ExampleScene.Live<EnemyManagerBoss>().OrderBy(b => b.isBoss).ToList();
        Console.WriteLine($"t={Time.time}s: the fire trigger reaches {jets.Count} jets and {bosses.Count} bosses");
        foreach (var enemy in jets.Concat<Component>(bosses))
        {
            enemy.gameObject.SendMessage("OnTriggerEnter", scene.Trigger);
        }
        Run(16);
        Console.WriteLine($"t={Time.time}s: the player hits each enemy 1 damage at a time");
        foreach (var jet in jets)
        {
            Hit(jet, jet.ReduceHealth);
        }
        foreach (var enemy in bosses)
        {
            Hit(enemy, enemy.ReduceHealth);
        }
        while (spawners.Any(s => s))
        {
            Run(1);
        }
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame(FrameSeconds);
            Report();
        }
    }

    /// <summary>
    /// Hits until the enemy dies, then prints what that did, repeated lines folded into one.
    /// </summary>
    static void Hit(Component enemy, Action<float> reduceHealth)
    {
        var console = Console.Out;
        var lines = new StringWriter();
        Console.SetOut(lines);
        int hits = 0;
        for (; enemy; hits++)
        {
            reduceHealth(1);
            Report();
        }
        Console.SetOut(console);
        Console.WriteLine($"{enemy.gameObject.name} dies after {hits} hits; level complete: {Variables.isLevelComplete}");
        foreach (var line in lines.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).GroupBy(l => l))
        {
            Console.WriteLine(line.Count() > 1 ? $"  {line.Key} x{line.Count()}" : "  " + line.Key);
        }
    }

    /// <summary>
    /// Prints each enemy, bullet, booster and effect that appeared, and each spawner that is gone.
    /// </summary>
    static void Report()
    {
        foreach (var obj in Engine.Objects.Where(o => o.activeInHierarchy && seen.Add(o)))
        {
            var jet = obj.GetComponent<EnemyManager>();
            var boss = obj.GetComponent<EnemyManagerBoss>();
            var bullet = obj.GetComponent<EnemyBullet>();
            var at = $"t={Time.time}s: {obj.name} at {obj.transform.position}";
            if (jet != null)
            {
                Console.WriteLine($"{at}, health {jet.EnemyHealth}, fire gaps {jet.MinFire_Rate}-{jet.MaxFire_Rate}s");
            }
            else if (boss != null)
            {
                Console.WriteLine($"{at}, tag {obj.tag}, health {boss.EnemyHealth}");
            }
            else if (bullet != null)
            {
                Console.WriteLine($"{at}, speed {bullet.BulletSpeed}, heading {(bullet.isChotaDon ? "to " + bullet.TargetPos : "down")}");
            }
            else if (obj.transform.parent == null)
            {
                Console.WriteLine(at);
            }
        }
        foreach (var spawner in spawners.Where(s => !s).ToList())
        {
            spawners.Remove(spawner);
            var children = spawner.transform;
            var left = Enumerable.Range(0, children.childCount).Count(i => children.GetChild(i).gameObject);
            var lifetime = spawner.GetComponent<destroyAfter>().secondsToDestroy;
            Console.WriteLine($"t={Time.time}s: {spawner.gameObject.name} is gone after {lifetime}s, {left} of its {children.childCount} children left");
        }
    }
}
