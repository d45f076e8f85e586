/*
 * Drives enemy spawners, jets, bosses and bullets through a frame loop and checks their positions,
 * health, fire timing, drops, sounds and level completion. Each test starts with Wave, which seeds
 * Unity's random generator, sets the shared static level, difficulty, player health and sound
 * flags, sends Console output to a captured writer, and builds a fresh scene with one spawner.
 * Frames then advances time, while Count, Sounds, WayPoints and Arm read or poke the objects that
 * result. The tests rewrite process-wide statics and Console output, so the assembly attribute
 * turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static ExampleScene;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the enemies' scripts in the example scene on the stand-in's frame loop: the waves, fire
/// and deaths, then the rules they rest on.
/// </summary>
public class EnemyTests
{
    /// <summary>
    /// Rebuilt by every Wave call; WayPoints, Arm and extra spawners read it, so Wave must run
    /// before them.
    /// </summary>
    ExampleScene scene;
    /// <summary>
    /// Collects everything written to Console once Wave redirects it; Sounds reads from it.
    /// </summary>
    StringWriter console = new StringWriter();

    /// <summary>
    /// Seeding with 7 makes random healths, fire rates and spawn positions repeat between runs; the
    /// statics are set before the scene is built so its scripts read this test's values.
    /// </summary>
    EnemySpawner Wave(int level, int count, Vector3 at, Variables.LevelDifficulty difficulty = Variables.LevelDifficulty.Easy)
    {
        UnityEngine.Random.InitState(7);
        Constants.selectedLevel = level;
        Variables.current_Level_Difficulty = difficulty;
        Variables.PlayerHealth = 100;
        UserPrefs.isSound = true;
        Console.SetOut(console);
        scene = new ExampleScene();
        return scene.Spawner("Wave", at, count);
    }

    /// <summary>
    /// Each frame advances by the given seconds, so Frames(12) at the default 0.5 moves time on by
    /// 6 seconds.
    /// </summary>
    static void Frames(int count, float seconds = 0.5f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(seconds);
        }
    }

    static int Count(params string[] names)
    {
        // The o && check skips destroyed objects; names must match the clone exactly, so
        // "Explosion" matches "Explosion(Clone)" and nothing else.
        return Engine.Objects.Count(o => o && names.Any(n => o.name == n + "(Clone)"));
    }

    int Sounds(string clip)
    {
        // Exact line matching keeps "Explosion" from counting "SmallExplosion" lines.
        return console.ToString().Split('\n').Count(l => l == "sound: " + clip);
    }

    Vector3[] WayPoints()
    {
        // Reads the first three children of the way point object in child order.
        return Enumerable.Range(0, 3).Select(i => scene.WayPoints.transform.GetChild(i).position).ToArray();
    }

    void Arm(IEnumerable<Component> enemies)
    {
        foreach (var enemy in enemies)
        {
            // Sends each enemy the trigger message with the scene's trigger collider, as if it had
            // entered the fire trigger.
            enemy.gameObject.SendMessage("OnTriggerEnter", scene.Trigger);
        }
    }

    /// <summary>
    /// With a spawn at (0, 80, 60), X gap 10 and Z gap 5, the first jet is already one gap away:
    /// the x axis gives 10 then 20, z gives 65 then 70, and xz from the left puts x at -10 and -20.
    /// </summary>
    [Theory]
    [InlineData(EnemySpawner.Target_Axis.x, false, "(10, 80, 60) (20, 80, 60)")]
    [InlineData(EnemySpawner.Target_Axis.z, false, "(0, 80, 65) (0, 80, 70)")]
    [InlineData(EnemySpawner.Target_Axis.xz, true, "(10, 80, 65) (20, 80, 70)")]
    [InlineData(EnemySpawner.Target_Axis.xz, false, "(-10, 80, 65) (-20, 80, 70)")]
    public void RowWaveLinesJetsUpAtTheGapsOnWayPointMovement(EnemySpawner.Target_Axis axis, bool fromRight, string positions)
    {
        var row = Wave(1, 2, new Vector3(0, 80, 60));
        row.current_Axix_To_Change = axis;
        row.isPlane_Coming_From_Right = fromRight;
        row.EnemiesGap_X = 10;
        row.EnemiesGap_Z = 5;
        Frames(1);
        var jets = Live<EnemyManager>();
        Assert.Equal(positions, string.Join(" ", jets.Select(j => j.transform.position)));
        Assert.All(jets, j => Assert.False(j.GetComponent<MoveDown>().enabled));
        var before = jets[0].transform.position;
        Frames(1);
        // One MoveSpeed step (1) closer to one of the way points.
        Assert.Contains(WayPoints(), w => Math.Abs(Vector3.Distance(before, w) - Vector3.Distance(jets[0].transform.position, w) - 1) < 0.001f);
    }

    /// <summary>
    /// Thirty jets are enough for every possible health to appear; MinFire_Rate is 0 for all, and
    /// MaxFire_Rate is 1, 2 or 3 by difficulty.
    /// </summary>
    [Theory]
    [InlineData(Variables.LevelDifficulty.Easy, "2", 1)]
    [InlineData(Variables.LevelDifficulty.Medium, "2 3", 2)]
    [InlineData(Variables.LevelDifficulty.Hard, "4 5", 3)]
    public void JetHealthAndFireRatesFollowTheDifficulty(Variables.LevelDifficulty difficulty, string healths, int maxFireRate)
    {
        Wave(1, 30, new Vector3(0, 80, 60), difficulty);
        Frames(1);
        var jets = Live<EnemyManager>();
        Assert.Equal(healths, string.Join(" ", jets.Select(j => j.EnemyHealth).Distinct().Order()));
        Assert.All(jets, j => Assert.Equal((0, maxFireRate), (j.MinFire_Rate, j.MaxFire_Rate)));
    }

    [Fact]
    public void RandomWaveSpawnsAJetEverySpawnWaitThatStaysAtItsWayPoint()
    {
        var wave = Wave(1, 3, new Vector3(0, 80, 30));
        wave.isSpawning_Randomly = true;
        wave.Spawn_Wait = 3;
        var spawnTimes = new List<float>();
        var jets = new List<EnemyManager>();
        while (Time.time < 25)
        {
            // Short 0.0625 s frames pin spawn times closely; Except lets each new jet be recorded
            // only once.
            Frames(1, 0.0625f);
            foreach (var jet in Live<EnemyManager>().Except(jets).ToList())
            {
                spawnTimes.Add(Time.time);
                Assert.InRange(jet.transform.position.x, -100, 99);
                Assert.Equal((80f, 30f), (jet.transform.position.y, jet.transform.position.z));
                jets.Add(jet);
            }
        }
        // The first jet comes on the first frame and then one every 3 s; with a count of 3, no
        // more come before 25 s.
        Assert.Equal(new[] { 0.0625f, 3.0625f, 6.0625f }, spawnTimes);
        var positions = jets.Select(j => j.transform.position).ToList();
        // Eight more short frames (0.5 s) must leave every jet at the same spot, at one of the way
        // points.
        Frames(8, 0.0625f);
        Assert.Equal(positions, jets.Select(j => j.transform.position));
        Assert.All(positions, p => Assert.Contains(WayPoints(), w => Vector3.Distance(p, w) < 0.01f));
    }

    [Theory]
    [InlineData(3, 2000, 2499)]
    [InlineData(4, 2500, 3499)]
    [InlineData(10, 3500, 4999)]
    [InlineData(15, 5000, 6999)]
    public void BossWaveSetsHealthByLevel(int level, int min, int max)
    {
        // Five half-second frames give both bosses time to spawn before their health is read.
        Wave(level, 2, new Vector3(0, 80, 100)).is_Spawning_Boss = true;
        Frames(5);
        var bosses = Live<EnemyManagerBoss>();
        Assert.Equal(2, bosses.Count);
        Assert.All(bosses, b => Assert.InRange(b.EnemyHealth, min, max));
    }

    [Theory]
    [InlineData(7, 500, 699)]
    [InlineData(8, 600, 999)]
    public void MiniBossWaveSpawnsAtOnePointWithHealthByLevel(int level, int min, int max)
    {
        Wave(level, 2, new Vector3(20, 80, 100)).is_Spawning_Chota_Don = true;
        // The second spawner has a count of 0; the asserted positions show that the two
        // mini-bosses both spawn at the first spawner's point, and the second spawner adds none.
        scene.Spawner("Later", new Vector3(-20, 80, 100), 0).is_Spawning_Chota_Don = true;
        var positions = new List<Vector3>();
        for (int i = 0; i < 5; i++)
        {
            Frames(1);
            // Skip keeps only the bosses that appeared in this frame, so each position is recorded
            // once.
            positions.AddRange(Live<EnemyManagerBoss>().Skip(positions.Count).Select(b => b.transform.position));
        }
        Assert.Equal(new[] { new Vector3(20, 80, 100), new Vector3(20, 80, 100) }, positions);
        Assert.All(Live<EnemyManagerBoss>(), b => Assert.InRange(b.EnemyHealth, min, max));
    }

    [Fact]
    public void SpawnerLivesCountTimesSpawnWaitTimesThreeAndTakesItsWave()
    {
        var spawner = Wave(1, 3, new Vector3(0, 80, 60));
        Frames(1);
        var jets = Live<EnemyManager>();
        // With 3 jets the spawner's life is 18 s; one plus 35 frames is exactly 18 s and
        // everything is still there, and one frame more removes the spawner along with its jets.
        Assert.Equal(18, spawner.GetComponent<destroyAfter>().secondsToDestroy);
        Frames(35);
        Assert.True(spawner && jets.All(j => j));
        Frames(1);
        Assert.False(spawner || jets.Any(j => j));
    }

    [Fact]
    public void ArmedJetFiresFourSecondsOrMoreAfterTheTriggerThenAtItsFireGaps()
    {
        var row = Wave(1, 6, new Vector3(0, 80, 60));
        row.current_Axix_To_Change = EnemySpawner.Target_Axis.x;
        row.EnemiesGap_X = 10;
        // A zero speed on the scene's jet keeps every jet still, so each bullet can be matched to
        // the jet whose spawn point it sits on.
        scene.Jet.GetComponent<RandomMovement>().MoveSpeed = 0;
        Frames(12);
        var armedAt = Time.time;
        var jets = Live<EnemyManager>();
        Arm(jets);
        var shots = jets.ToDictionary(j => j, j => new List<float>());
        var bullets = new HashSet<EnemyBullet>();
        while (Time.time < armedAt + 14)
        {
            Frames(1);
            // HashSet.Add returns false for bullets already seen, so only new bullets are timed.
            foreach (var bullet in Live<EnemyBullet>().Where(bullets.Add))
            {
                // Single needs exactly one jet at the bullet's spawn point; the 10 unit X gap
                // keeps the spawn points apart.
                shots[jets.Single(j => Vector3.Distance(j.Bullet_SpawnPos.position, bullet.transform.position) < 0.01f)].Add(Time.time);
            }
        }
        Assert.Contains(jets, j => !j.ShouldFire);
        Assert.All(jets.Where(j => !j.ShouldFire), j => Assert.Empty(shots[j]));
        foreach (var jet in jets.Where(j => j.ShouldFire))
        {
            // The bounds of 4.5 and 6.5 allow a half-second frame of slack around the expected
            // delay; later gaps run from 0.5 up to MaxFire_Rate plus one frame.
            Assert.InRange(shots[jet][0], armedAt + 4.5f, armedAt + 6.5f);
            Assert.All(shots[jet].Zip(shots[jet].Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 0.5f, jet.MaxFire_Rate + 0.5f));
        }
    }

    [Theory]
    [InlineData(4, 200)]
    [InlineData(5, 150)]
    public void FireTriggerArmsTwoJetsInThreeBelowLevelFiveAndOneInTwoFromIt(int level, int expected)
    {
        // 300 jets make the share stable: about 200 armed at level 4 and about 150 at level 5,
        // within 30 either way.
        Wave(level, 300, new Vector3(0, 80, 60));
        Frames(1);
        var jets = Live<EnemyManager>();
        Arm(jets);
        Frames(3);
        Assert.InRange(jets.Count(j => j.ShouldFire), expected - 30, expected + 30);
    }

    [Fact]
    public void JetDeathPlaysItsSoundAndLeavesOneEffectAtTheBorderHeight()
    {
        Wave(1, 2, new Vector3(0, 50, 60));
        Frames(1);
        var jets = Live<EnemyManager>();
        // Easy jets have health 2, so one hit leaves the jet alive and the second kills it; the
        // third hit lands on a destroyed jet and adds no second sound or effect.
        jets[0].ReduceHealth(1);
        Assert.True(jets[0]);
        jets[0].ReduceHealth(1);
        jets[0].ReduceHealth(1);
        Assert.False(jets[0]);
        Assert.Equal(1, Sounds("SmallExplosion"));
        Assert.Equal(1, Count("BlueEffect", "RedEffect", "Explosion"));
        // The jet spawned at y 50, but its death effect, the last object created, sits at y 80.
        Assert.Equal(new Vector3(jets[0].transform.position.x, 80, jets[0].transform.position.z), Engine.Objects.Last().transform.position);
        UserPrefs.isSound = false;
        jets[1].ReduceHealth(2);
        // With sound off, the second death adds no sound line.
        Assert.Equal((false, 1), ((bool)jets[1], Sounds("SmallExplosion")));
    }

    [Theory]
    [InlineData(1, 40, 480)]
    [InlineData(4, 100, 120)]
    [InlineData(5, 100, 80)]
    public void JetDeathDropsBoostersByLevelDoubledForAWeakPlayer(int level, float playerHealth, int expected)
    {
        // Each jet dies from 2 damage; the expected drops are 1 in 5 at level 1 with health 40, 1
        // in 20 at level 4 and 1 in 30 at level 5, with 25% slack.
        Wave(level, 2400, new Vector3(0, 80, 60));
        Variables.PlayerHealth = playerHealth;
        Frames(1);
        Live<EnemyManager>().ForEach(j => j.ReduceHealth(2));
        Assert.InRange(Count("HealthBooster", "CannonBooster"), expected * 0.75, expected * 1.25);
    }

    [Theory]
    [InlineData(4, 15, 19)]
    [InlineData(5, 20, 24)]
    [InlineData(12, 25, 29)]
    public void BossFiresABulletFromEachSpawnPointAtItsLevelsSpeed(int level, int min, int max)
    {
        Wave(level, 1, new Vector3(0, 80, 100)).is_Spawning_Boss = true;
        scene.Spawner("Mini-boss", new Vector3(20, 80, 100), 1).is_Spawning_Chota_Don = true;
        Frames(1);
        Arm(Live<EnemyManagerBoss>());
        Frames(8);
        var bullets = Live<EnemyBullet>();
        Assert.All(bullets, b => Assert.InRange(b.BulletSpeed, min, max));
        var down = bullets.Where(b => !b.isChotaDon).ToList();
        var fan = bullets.Where(b => b.isChotaDon).ToList();
        // Each firing makes three bullets, so the down and fan counts both stay multiples of 3.
        Assert.Equal((0, 0), (down.Count % 3, fan.Count % 3));
        Assert.Equal(new[] { -180f, -500, 200, -1000, 500, -180 }, fan.Take(6).Select(b => b.TargetPos.x));
        var (downFrom, fanFrom) = (down[0].transform.position, fan[0].transform.position);
        Frames(1);
        // A down bullet moves straight back by its speed times the 0.5 s frame.
        Assert.Equal(downFrom + Vector3.back * down[0].BulletSpeed * 0.5f, down[0].transform.position);
        // A fan bullet instead closes its distance to TargetPos by speed times 0.5.
        var closer = Vector3.Distance(fanFrom, fan[0].TargetPos) - Vector3.Distance(fan[0].transform.position, fan[0].TargetPos);
        Assert.Equal(fan[0].BulletSpeed * 0.5f, closer, 0.01f);
    }

    [Fact]
    public void BossDeathCompletesTheLevelOnceAndMiniBossDeathDoesNot()
    {
        Wave(3, 2, new Vector3(0, 80, 100)).is_Spawning_Boss = true;
        scene.Spawner("Mini-boss", new Vector3(20, 80, 100), 1).is_Spawning_Chota_Don = true;
        Frames(5);
        var bosses = Live<EnemyManagerBoss>().Where(b => b.isBoss).ToList();
        var chotaDon = Live<EnemyManagerBoss>().Single(b => b.isChotaDon);
        // 300 hits of 1 leave 0.5 health, so the next hit kills and the one after it finds the
        // mini-boss gone.
        chotaDon.EnemyHealth = 300.5f;
        for (int i = 0; i < 300; i++)
        {
            chotaDon.ReduceHealth(1);
        }
        Assert.InRange(Sounds("AttackSound"), 70, 130);
        chotaDon.ReduceHealth(1);
        chotaDon.ReduceHealth(1);
        Assert.Equal((false, 1, 0, false), ((bool)chotaDon, Count("ChotaDonEffects"), Count("BossEffects"), Variables.isLevelComplete));
        // Killing the first boss completes the level and adds its BossEffects.
        bosses[0].ReduceHealth(10000);
        Assert.Equal((false, 1, true), ((bool)bosses[0], Count("BossEffects"), Variables.isLevelComplete));
        bosses[1].ReduceHealth(10000);
        // After the level is complete, the second boss takes the same damage but stays alive and
        // adds no effect; two Explosion lines have been logged by then.
        Assert.Equal((true, 1, 2), ((bool)bosses[1], Count("BossEffects"), Sounds("Explosion")));
    }

    [Theory]
    [InlineData(0, "1 1 1 2")]
    [InlineData(1, "1 1 1 1")]
    public void BossDropsABoosterOnEachExactMultipleOf600Or300OnLevelZero(int level, string boosters)
    {
        Wave(level, 1, new Vector3(0, 80, 100)).is_Spawning_Boss = true;
        Frames(1);
        var boss = Live<EnemyManagerBoss>()[0];
        boss.EnemyHealth = 1250;
        var dropped = new List<int>();
        // 1200 is a multiple, 1100 is not, 550 skips 600, 300 counts on level 0 alone.
        foreach (var damage in new[] { 50, 100, 550, 250 })
        {
            boss.ReduceHealth(damage);
            dropped.Add(Count("HealthBooster", "CannonBooster"));
        }
        Assert.Equal(boosters, string.Join(" ", dropped));
        // On level 0 the drops must not include a HealthBooster.
        Assert.True(level != 0 || Count("HealthBooster") == 0);
    }
}
