/*
 * Plays runs through the Play base's scripted commands (press, wait, click) and checks scene
 * names, animation clips, static manager state, the log and files under Data. The tests cover
 * starting from the title, the stored start count, how often the full-screen ad appears across
 * starts, and runs ended by obstacles and then left through BackButton, RestartButton or
 * MainAction. The waits between commands let fades and scene loads finish before each check.
 */
using System.IO;
using System.Linq;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Starting a run from the title and ending it.</summary>
public class StartAndEndTests : Play
{
    /// <summary>
    /// A run counts as over once an object named GameOverPlane exists.
    /// </summary>
    static bool Over => Find("GameOverPlane") != null;

    [Fact]
    public void StartFadesIntoTheRunAndTheStartCountLasts()
    {
        Do("press MainAction", "wait 1", "click StartButton");
        Assert.Equal("FadeOutToGamming", Find<Animation>("FadePanel").clip);
        // Right after the click the fade clip is already playing, but the scene is still
        // MainScene; only the one-second wait reaches Montaro.
        Assert.Equal("MainScene", Engine.SceneName);
        Do("wait 1");
        Assert.Equal("Montaro", Engine.SceneName);
        Assert.Contains("StartCount=1", File.ReadAllLines(Path.Combine(Data, "PlayerPrefs.txt")));

        // After Restart the static count must read back as 1, so the start survives a reload.
        Restart();
        Do("wait 0.1");
        Assert.Equal(1, FadeAndLoad.m_iStartCount);
    }

    [Fact]
    public void FromTheFourthStartAFullScreenAdShowsHalfTheTime()
    {
        StartRun();
        // Indexed by start number minus one; the first start, made by StartRun, leaves index 0 at
        // zero.
        int[] shown = new int[9];
        for (int start = 2; start <= 9; start++)
        {
            int before = Log.Count(l => l.StartsWith("CSJFullscreen: showing"));
            Find<MontaroManager>("Montaro Manger").Restart();
            Do("wait 7");
            shown[start - 1] = Log.Count(l => l.StartsWith("CSJFullscreen: showing")) - before;
        }
        // Starts 1 to 3 never show the ad, and starts 4 to 9 together show between one and five,
        // so neither every start nor none.
        Assert.Equal(new[] { 0, 0, 0 }, shown.Take(3));
        Assert.InRange(shown.Skip(3).Sum(), 1, 5);
        Assert.Equal(3, PlayerPrefs.GetInt("StartCount"));
    }

    [Fact]
    public void BackFromTheGameOverPanelReachesTheTitle()
    {
        StartRun();
        House("ToshiManhole", 0);
        Until(() => Over);
        Do("click BackButton", "wait 1");
        Assert.Equal("MainScene", Engine.SceneName);
        Assert.NotNull(Find("TitleCanvas"));
    }

    [Fact]
    public void LosingTheLastLifeEndsTheRunAndRestartPlaysAFreshOne()
    {
        StartRun();
        Do("wait 1");
        // Points are formatted in zero-padded groups, so 1234 reads 000 001 234.
        Assert.Equal(MontaroManager.MMgameManager.Points.ToString("000 000 000"), Find<Text>("LastDistance").text);
        Assert.Equal("000 000", Find<Text>("DogeCoin").text);
        for (int life = 2; life >= 0; life--)
        {
            House("HouseObstacle", 0);
            Until(() => MontaroManager.MontarLive == life);
        }
        Do("wait 0.1");
        Assert.True(Over);
        float best = MontaroManager.SaveObject.fBestDistance;
        Assert.True(best > 20);
        Assert.False(Find<SpawnerManager>("SpawnerManager").InakaHouseSpawner.activeSelf);
        Assert.True(Find<SpawnerManager>("SpawnerManager").GroundSpawner.activeSelf);
        Do("wait 1");
        Assert.Equal(best, MontaroManager.SaveObject.fBestDistance);

        Do("click RestartButton", "wait 1");
        Assert.False(Over);
        // A restart gives three lives again, GroundCount 1, and at most 8 points after its first
        // second.
        Assert.Equal((3, 1), (MontaroManager.MontarLive, MontaroManager.GroundCount));
        Assert.InRange(MontaroManager.MMgameManager.Points, 0, 8);
        Assert.True(File.Exists(Path.Combine(Data, "SaveData", "Save.sav")));
    }

    [Fact]
    public void ACartEndsTheRunAndMainActionRestartsKeepingTheSave()
    {
        StartRun();
        MontaroManager.SaveObject.iDogeCoinCount = 6;
        House("HouseCart", 0);
        Until(() => Over, 6);
        Assert.Equal(GameManager.GameStatus.GameOver, MontaroManager.MMgameManager.Status);
        float best = MontaroManager.SaveObject.fBestDistance;
        Assert.Equal(MontaroManager.MMgameManager.Points, best, 0);

        Do("press MainAction", "wait 1");
        Assert.False(Over);
        Assert.Equal((best, 6), (MontaroManager.SaveObject.fBestDistance, MontaroManager.SaveObject.iDogeCoinCount));
    }
}
