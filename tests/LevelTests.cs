/*
 * Drives the level through its phases and checks which spawners and ground types run in each one.
 * It also checks how house sets are queued, how holes open under the runner, and how time on a
 * station roof moves the ground count. Phase changes are read from Log lines that start with
 * "Current Leve". MontaroManager's static GroundCount and HouseCount are read or set directly to
 * reach a phase quickly.
 */
using System.Collections.Generic;
using System.Linq;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using UnityEngine;
using Xunit;

/// <summary>The level's phases and its holes and roofs.</summary>
public class LevelTests : Play
{
    /// <summary>
    /// True while the spawner's DistanceSpawner is spawning; used to sample which spawners are
    /// active in each phase.
    /// </summary>
    static bool Spawning(GameObject spawner) => spawner.GetComponent<DistanceSpawner>().Spawning;

    [Fact]
    public void GroundsDriveThePhasesRoundWithTheirSpawnersGroundsAndStations()
    {
        // The character is killed at once, yet the phase cycle still runs through the whole loop
        // below.
        LevelManager.Instance.KillCharacter(StartRun().GetComponent<Jumper>());
        SpawnerManager spawners = Find<SpawnerManager>("SpawnerManager");
        List<MultipleObjectPoolerObject> grounds = spawners.GroundSpawner.GetComponent<MultipleObjectPooler>().Pool;
        var seen = new HashSet<string>();
        var stations = new HashSet<GameObject>();
        Until(() =>
        {
            // The current phase is the last "Current Leve" log line, or "none" before the first
            // one.
            string level = Log.LastOrDefault(l => l.StartsWith("Current Leve")) ?? "none";
            if (Spawning(spawners.InakaHouseSpawner)) seen.Add(level + " inaka");
            if (Spawning(spawners.ToshiHouseSpawner)) seen.Add(level + " toshi");
            if (Spawning(spawners.StationRoofSpawner)) seen.Add(level + " roof");
            if (Spawning(spawners.TrainSpawner)) seen.Add(level + " train");
            // Pool entries 0 and 1 are recorded as eki and michi, so each step notes which ground
            // kinds are enabled under the current phase.
            seen.Add(level + (grounds[0].Enabled ? " eki" : "") + (grounds[1].Enabled ? " michi" : ""));
            foreach (GameObject station in Engine.Live().Where(g => g.name == "Station(Clone)")) { seen.Add(level + " station"); stations.Add(station); }
            // Stops once "Current Leve: 1" has been logged twice, which is one full round plus the
            // start of the next.
            return Log.Count(l => l == "Current Leve: 1") == 2;
        }, 240);
        // Subtracting '0' from the last character of each line gives its digit, so the phases must
        // run 0 to 6 and then 0, 1.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 0, 1 }, Log.Where(l => l.StartsWith("Current Leve")).Select(l => l.Last() - '0'));
        Assert.Subset(seen, new HashSet<string> { "Current Leve: 2 inaka", "Current Leve: 6 toshi", "Current Leve: 4 roof", "Current Leve: 6 train",
            "Current Leve: 0 eki", "Current Leve: 2 michi", "Current Leve: 4 eki", "Current Leve: 6 michi", "Current Leve: 2 station", "Current Leve: 4 station" });
        // Inaka houses must not spawn in phase 4, and toshi houses must not spawn in phase 2.
        Assert.DoesNotContain("Current Leve: 4 inaka", seen);
        Assert.DoesNotContain("Current Leve: 2 toshi", seen);
        Assert.True(MontaroManager.HouseCount > 10);
        // Four distinct Station clones appear during the cycle.
        Assert.Equal(4, stations.Count);
    }

    [Fact]
    public void HouseSetsAreQueuedByHouseCountAndHandedOutInTurn()
    {
        StartRun();
        HouseCreateControl sets = Find<SpawnerManager>("SpawnerManager").ToshiHouseSpawner.GetComponent<HouseCreateControl>();
        object key = new object();
        // With the same key on every call, a count of 9 yields nothing, and a count of 10 yields
        // ToshiHazard and then ToshiCats on two calls. A count of 20 yields ToshiManhole,
        // ToshiRich and ToshiHazard in that order.
        Assert.Empty(sets.GetNextSetCreateHouse(9, 5, key));
        Assert.Equal(new[] { "ToshiHazard" }, sets.GetNextSetCreateHouse(10, 1, key).Select(h => h.name));
        Assert.Equal(new[] { "ToshiCats" }, sets.GetNextSetCreateHouse(10, 5, key).Select(h => h.name));
        Assert.Equal(new[] { "ToshiManhole", "ToshiRich", "ToshiHazard" }, sets.GetNextSetCreateHouse(20, 5, key).Select(h => h.name));
    }

    [Fact]
    public void AHoleGivesWayUnderTheRunnerAndTheGroundComesBack()
    {
        GameObject runner = StartRun();
        Do("wait 2");
        GameObject ground = House("MichiGround", 0, -3.5f);
        // Odds of 100 make the hole certain. It becomes a child of this ground, 1.5 from its
        // centre.
        ground.GetComponent<CreateHole>().CreateOddsPercentage = 100;
        Do("wait 0.1");
        GameObject hole = Engine.Live().Single(g => g.name == "HolePiece(Clone)");
        Assert.Same(ground.transform, hole.transform.parent);
        Assert.Equal(1.5f, System.Math.Abs(hole.transform.localPosition.x), 3);
        BoxCollider2D theGround = Find<BoxCollider2D>("TheGround");
        // The ground collider turns off over the hole. Jumping then lands the runner back at y
        // -2.75 once the collider is enabled again.
        Until(() => !theGround.enabled);
        Do("press MainAction");
        Until(() => theGround.enabled, 2);
        Do("wait 1");
        Assert.Equal(-2.75f, runner.transform.position.y, 2);

        // Without a jump, the second hole drops the runner: it is removed and the fall sound
        // plays.
        ground = House("MichiGround", 0, -3.5f);
        ground.GetComponent<CreateHole>().CreateOddsPercentage = 100;
        Until(() => !theGround.enabled);
        Until(() => Find("Montaro") == null, 3);
        Assert.Contains("fall (0.50)", Engine.Sounds);
    }

    [Fact]
    public void TwoSecondsOnARoofSkipTheStation()
    {
        GameObject runner = StartRun();
        // The skip is tried twice with a Restart in between, so it must also work after a restart.
        for (int run = 0; run < 2; run++)
        {
            Do("wait 2");
            // A GroundCount of 11 brings the station phase. By the time a roof is left of x 1, the
            // count is 14 and the phase is 4.
            MontaroManager.GroundCount = 11;
            GameObject roof = null;
            Until(() => (roof = Engine.Live().FirstOrDefault(g => g.name == "StationRoof" && g.activeInHierarchy && g.transform.position.x < 1)) != null, 30);
            Assert.Equal((14, "Current Leve: 4"), (MontaroManager.GroundCount, Log.Last(l => l.StartsWith("Current Leve"))));
            Do("press MainAction", "wait 1");
            // After jumping, the runner stands on the roof at about y -1.2.
            Assert.Equal(-1.2f, runner.transform.position.y, 1);
            int sensed = Log.Count(l => l == "SetPlatformEffector2D to 180Degree!");
            // A new effector log line within 1.5 s marks the roof's turn. GroundCount is still 14
            // then and must reach 15 within one more second.
            Until(() => Log.Count(l => l == "SetPlatformEffector2D to 180Degree!") > sensed, 1.5f);
            Assert.Equal(14, MontaroManager.GroundCount);
            Until(() => MontaroManager.GroundCount == 15, 1);
            Find<MontaroManager>("Montaro Manger").Restart();
            Do("wait 1");
            // Restart replaces the runner, so it is found again for the next pass.
            runner = Find("Montaro");
        }
    }
}
