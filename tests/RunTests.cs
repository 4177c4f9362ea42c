/*
 * Plays the run from the start and checks the runner's core rules: jumping, pause, side pushes,
 * and the game-over and life-lost controls. It also covers coins and the magnet, hazards, carts,
 * obstacles, bouncers, rushes, and skins with the mask. Points and Body shorten reads that the
 * tests repeat. The positions asserted, such as the resting x of -3.32 and ground y of -2.75, are
 * where the run settles, so each check comes after a wait long enough for a jump, an ease-back or
 * a rush to finish.
 */
using System.Linq;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The run, and the runner's skin and mask, played from the start.</summary>
public class RunTests : Play
{
    /// <summary>
    /// Reads the score from the shared GameManager held on MontaroManager.
    /// </summary>
    static float Points => MontaroManager.MMgameManager.Points;
    static Rigidbody2D Body(GameObject runner) => runner.GetComponent<Rigidbody2D>();

    [Fact]
    public void TheRunnerJumpsOnlyFromTheGroundAndPointsGrow()
    {
        GameObject runner = StartRun();
        float points = Points;
        Do("press MainAction", "wait 0.2");
        Assert.True(runner.transform.position.y > -2);
        float rising = Body(runner).velocity.y;
        Do("press MainAction");
        // A second press in mid-air adds no lift: the vertical velocity only keeps falling from
        // the value before it.
        Assert.True(Body(runner).velocity.y < rising);
        Do("wait 1");
        Assert.Equal(-2.75f, runner.transform.position.y, 2);
        // Over about 1.2 s the score rises by 11 to 14, which fits roughly 10 points a second: 1.2
        // × 10 = 12.
        Assert.InRange(Points - points, 11, 14);
        runner.GetComponent<Jumper>().CooldownBetweenJumps = 5;
        Do("press MainAction", "wait 0.2");
        // With a five-second cooldown, a press right after landing does not leave the ground.
        Assert.Equal(-2.75f, runner.transform.position.y, 2);
    }

    [Fact]
    public void PauseStopsPointsAndMovingThingsUntilPressedAgain()
    {
        GameObject runner = StartRun();
        Do("press MainAction", "wait 0.1", "press Pause");
        // The score, Bob's height, the runner's height and the ground's x are sampled at the
        // pause, and all must be unchanged a second later.
        float points = Points, cat = Find("Bob").transform.position.y, y = runner.transform.position.y;
        GameObject ground = Engine.Live().First(g => g.name == "EkiGround");
        float x = ground.transform.position.x;
        Do("wait 1");
        Assert.Equal(GameManager.GameStatus.Paused, MontaroManager.MMgameManager.Status);
        Assert.Equal((points, x, cat, y), (Points, ground.transform.position.x, Find("Bob").transform.position.y, runner.transform.position.y));
        Do("press Pause", "wait 1");
        // After one second of resumed play, the score has grown by more than 9 and the ground has
        // moved left by more than 1.
        Assert.True(Points > points + 9);
        Assert.True(ground.transform.position.x < x - 1);
    }

    [Fact]
    public void LeftAndRightPushTheRunnerThatEasesBack()
    {
        GameObject runner = StartRun();
        Do("hold Left 1");
        // Holding Left pushes the runner past -3.7. Five seconds later it has eased back to -3.32,
        // and holding Right moves it past -3.2.
        Assert.True(runner.transform.position.x < -3.7f);
        Do("wait 5");
        Assert.Equal(-3.32f, runner.transform.position.x, 1);
        Do("hold Right 0.5");
        Assert.True(runner.transform.position.x > -3.2f);
    }

    [Fact]
    public void GameOverAndLifeLostActionsFollowTheControlScheme()
    {
        StartRun();
        MontaroManager first = Find<MontaroManager>("Montaro Manger");
        MontaroManager.MMgameManager.Status = GameManager.GameStatus.GameOver;
        Do("press Left");
        // In GameOver, Left leaves the same manager. MainAction reloads, so a new MontaroManager
        // is found.
        Assert.Same(first, Find<MontaroManager>("Montaro Manger"));
        Do("press MainAction");
        Assert.NotSame(first, Find<MontaroManager>("Montaro Manger"));

        Find<LevelManager>("LevelManager").ControlScheme = LevelManager.Controls.LeftRight;
        GameManager game = Find<GameManager>("Montaro Manger");
        game.Status = GameManager.GameStatus.LifeLost;
        Do("press MainAction");
        // With LeftRight controls, LifeLost ignores MainAction and resumes on Left.
        Assert.Equal(GameManager.GameStatus.LifeLost, game.Status);
        Find("Montaro").transform.position = new Vector3(-5, 0);
        Do("press Left");
        Assert.Equal(GameManager.GameStatus.GameInProgress, game.Status);
        // The runner moved to x -5 is put back at -3.32 on resuming.
        Assert.Equal(-3.32f, Find("Montaro").transform.position.x, 2);
    }

    [Fact]
    public void CoinsAddPointsAndCoinsAndComeBackWithTheirGroup()
    {
        StartRun();
        GameObject house = House("HouseCoins", 0);
        float points = Points, start = Time.time;
        Until(() => MontaroManager.SaveObject.iDogeCoinCount == 3);
        // Removing the time-based 10 points a second leaves 30, so each of the three coins adds
        // 10.
        Assert.Equal(30, Points - points - 10 * (Time.time - start), 0);
        Do("wait 0.3");
        Assert.Equal("3", Find<Text>("CoinLabel").text);
        Assert.Contains(Engine.Live(), g => g.name == "CoinParticle(Clone)");
        Assert.Contains("score (0.42)", Engine.Sounds);
        GameObject group = house.transform.Find("CoinGroup").gameObject;
        Assert.All(Enumerable.Range(0, 3), i => Assert.False(group.transform.GetChild(i).gameObject.activeSelf));
        group.SetActive(false);
        group.SetActive(true);
        // Turning the group off and on reactivates the three collected coins in place, with the
        // second at local x 0.6.
        Assert.All(Enumerable.Range(0, 3), i => Assert.True(group.transform.GetChild(i).gameObject.activeSelf));
        Assert.Equal(0.6f, group.transform.GetChild(1).localPosition.x, 3);
    }

    [Fact]
    public void TheLuckyCatMagnetPullsCoinsOnlyWhileOn()
    {
        StartRun();
        GameObject house = House("ToshiRich", 0);
        Until(() => !house, 8);
        // With the magnet off, the rich house passes without a single coin collected. With
        // Maneiteiru on, the next one gives three.
        Assert.Equal(0, MontaroManager.SaveObject.iDogeCoinCount);
        Find<CoinManeki>("Manekineko").Maneiteiru = true;
        House("ToshiRich", 0);
        Until(() => MontaroManager.SaveObject.iDogeCoinCount == 3);
    }

    [Fact]
    public void ADeadlyHazardKillsTheRunnerWithAHop()
    {
        GameObject runner = StartRun();
        House("ToshiHazard", 0);
        Until(() => runner.GetComponent<AnimationControl>().Dying);
        // Dying disables the box collider, shakes the camera, plays ouch and throws the body
        // upward. Three seconds later the runner is gone and the game is over.
        Assert.False(runner.GetComponent<BoxCollider2D>().enabled);
        Assert.True(ScreenShake.isshakeCamera);
        Assert.Contains("ouch (0.50)", Engine.Sounds);
        Assert.True(Body(runner).velocity.y > 0);
        Do("wait 3");
        Assert.Null(Find("Montaro"));
        Assert.Equal(GameManager.GameStatus.GameOver, MontaroManager.MMgameManager.Status);
    }

    [Fact]
    public void ARushOrARollIsSparedByTheCactus()
    {
        GameObject runner = StartRun();
        Find<MontaroManager>("Montaro Manger").GoRush();
        House("ToshiHazard", 0);
        Do("wait 1.5");
        Assert.False(runner.GetComponent<AnimationControl>().Dying);
        // OnRush is cleared so the second pass is protected by Rolling alone. After StopRolling,
        // the third cactus kills.
        MontaroManager.OnRush = false;
        runner.GetComponent<AnimationControl>().Rolling = true;
        House("ToshiHazard", 0);
        Do("wait 1.5");
        Assert.False(runner.GetComponent<AnimationControl>().Dying);
        runner.GetComponent<AnimationControl>().StopRolling();
        House("ToshiHazard", 0);
        Do("wait 1.5");
        Assert.True(runner.GetComponent<AnimationControl>().Dying);
    }

    [Fact]
    public void KillsPlayerOnTouchAndTheDeathZone()
    {
        StartRun();
        // With the ground collider off, the runner falls, the fall sound plays and the camera
        // shakes. Two seconds later the runner is gone.
        Find<BoxCollider2D>("TheGround").enabled = false;
        Until(() => ScreenShake.isshakeCamera, 1);
        Assert.Contains("fall (0.50)", Engine.Sounds);
        Do("wait 2");
        Assert.Null(Find("Montaro"));

        // A reloaded scene gives a fresh run for the manhole, which kills on touch and ends the
        // game.
        Engine.LoadScene("Montaro");
        House("ToshiManhole", 0);
        Until(() => Find("Montaro") == null);
        Assert.Equal(GameManager.GameStatus.GameOver, MontaroManager.MMgameManager.Status);
    }

    [Fact]
    public void OutsideARushACartKillsAndUnlocksTheLightCat()
    {
        GameObject runner = StartRun();
        GameObject house = House("HouseCart", 0);
        Until(() => runner.GetComponent<AnimationControl>().Dying);
        // A cart hit outside a rush sets bLightCatEnable in both SettingData and the save, logs
        // CartHit and plays CartHit on the holder.
        Assert.True(SettingData.bLightCatEnable && MontaroManager.SaveObject.bLightCatEnable);
        Assert.Contains("CartHit!", Log);
        Assert.Equal("CartHit", house.transform.Find("CartHolder").GetComponent<Animation>().clip);
    }

    [Fact]
    public void InARushACartIsKnockedAwayAndPutBack()
    {
        GameObject runner = StartRun();
        Find<MontaroManager>("Montaro Manger").GoRush();
        GameObject house = House("HouseCart", 0);
        Transform cart = house.transform.Find("CartHolder").Find("Cart");
        Until(() => cart.GetComponent<ColliderTriggerForceCartTest>().HasHitByPlayer);
        Do("wait 0.3");
        Assert.False(runner.GetComponent<AnimationControl>().Dying);
        // In a rush the hit cart rises above 0.5, montaro_Box becomes a trigger and the dust
        // bursts.
        Assert.True(cart.localPosition.y > 0.5f);
        Assert.True(cart.Find("montaro_Box").GetComponent<BoxCollider2D>().isTrigger);
        Assert.True(house.transform.Find("CartHolder").Find("CartDust").GetComponent<Animator>().GetBool("Burst"));
        Do("wait 0.8");
        // About 1.1 s after the hit the cart is back at 0, its platform collider is solid again
        // and the box is back at local y 0.08.
        Assert.Equal(0f, cart.localPosition.y, 3);
        Assert.False(cart.Find("montaro_Cart(Platform1)").GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(new Vector3(-0.01f, 0.08f).y, cart.Find("montaro_Box").localPosition.y, 3);
    }

    [Fact]
    public void ObstaclesCostALifeAndTheLastMovesTheRunnerLeft()
    {
        GameObject runner = StartRun();
        // Three obstacle houses count MontarLive down from 2 to 0. Each knocked obstacle flies
        // right and is gone 0.4 s later.
        for (int life = 2; life >= 0; life--)
        {
            GameObject house = House("HouseObstacle", 0);
            Transform obstacle = house.transform.Find("Obstacle");
            Until(() => MontaroManager.MontarLive == life);
            Assert.True(obstacle.GetComponent<Rigidbody2D>().velocity.x > 0);
            Do("wait 0.4");
            Assert.Null(house.transform.Find("Obstacle"));
        }
        Do("wait 9");
        // After the last life is lost, the runner drifts left to about -7.18 within nine seconds.
        Assert.Equal(-7.18f, runner.transform.position.x, 1);
    }

    [Fact]
    public void LandingOnABouncerThrowsTheRunnerUpByItsFallSpeed()
    {
        GameObject runner = StartRun();
        Do("wait 2");
        House("HouseBouncer", -1.2f);
        Do("press MainAction");
        Until(() => Body(runner).velocity.y < -5 && runner.transform.position.y < -2.4f);
        // fall is the downward speed just before contact, taken once the runner falls faster than
        // 5 below y -2.4.
        float fall = -Body(runner).velocity.y;
        // The sounds are cleared so the single boing check counts only this bounce.
        Engine.Sounds.Clear();
        Do("wait 0.06");
        // The bounce gives at most 1.1 times the fall speed and no more than 3 below that. For
        // example, a fall of 10 must bounce between 8 and 11.
        Assert.InRange(Body(runner).velocity.y, fall * 1.1f - 3, fall * 1.1f);
        Assert.True(runner.GetComponent<AnimationControl>().Rolling);
        Assert.True(runner.GetComponent<Jumper>().JumpedByItem);
        Assert.Equal(0.005f, Find<ScreenShake>("Montaro Manger").shakeDelta);
        Assert.Single(Engine.Sounds, s => s.StartsWith("boing"));

        // Landed, the roll runs backwards until the sprite stands a quarter turn round.
        Until(() => Body(runner).velocity.y == 0 && runner.transform.position.y < -2.7f, 3);
        Do("send Montaro ReveseRolling");
        Assert.Equal(-1, runner.GetComponent<Animator>().GetFloat("PlayerSpeed"));
        // This quaternion is a -90 degree turn about z.
        runner.transform.Find("Sprite").localRotation = new Quaternion(0, 0, -0.7071f, 0.7071f);
        Do("wait 0.05");
        Assert.Equal(1, runner.GetComponent<Animator>().GetFloat("PlayerSpeed"));
    }

    [Fact]
    public void ARushItemStartsARushThatEndsAfterItsGrounds()
    {
        GameObject runner = StartRun();
        // RushThroughHouseCount is lowered to 1 before the rush item is met; the rush then ends
        // within the waits below.
        Find<MontaroManager>("Montaro Manger").RushThroughHouseCount = 1;
        House("HouseRush", 0);
        Until(() => MontaroManager.OnRush);
        // During the rush, MaximumSpeed is 4, points come at 16 a second and there is no jump
        // cooldown. The runner moves to -2.82, and RunCat settles at -2.
        Assert.Equal((4f, 16f, 0f), (Find<LevelManager>("LevelManager").MaximumSpeed, MontaroManager.MMgameManager.PointsPerSecond, runner.GetComponent<Jumper>().CooldownBetweenJumps));
        Do("wait 2");
        Assert.Equal(-2.82f, runner.transform.position.x, 1);
        Until(() => Find("RunCat").transform.position.x <= -2, 4);
        Do("wait 0.5");
        Assert.Equal(-2f, Find("RunCat").transform.position.x, 1);
        Until(() => !MontaroManager.OnRush, 8);
        // After the rush, the values return to 2.5, 10 and 0.3, and the runner eases back to
        // -3.32.
        Assert.Equal((2.5f, 10f, 0.3f), (Find<LevelManager>("LevelManager").MaximumSpeed, MontaroManager.MMgameManager.PointsPerSecond, runner.GetComponent<Jumper>().CooldownBetweenJumps));
        Do("wait 2");
        Assert.Equal(-3.32f, runner.transform.position.x, 1);
    }

    [Fact]
    public void TheRunnerWearsTheSelectedSkinAndTheMaskOnlyOnTheOriginal()
    {
        SettingData.bMaskOn = true;
        GameObject runner = StartRun();
        Assert.Equal("SkinOriginalAnimator", runner.GetComponent<Animator>().runtimeAnimatorController.name);
        Do("wait 0.1");
        // With bMaskOn, the original skin shows the Mask after a short wait. SetSkin 2 swaps in
        // Skin2Animator and hides the Mask.
        Assert.True(runner.transform.Find("Mask").gameObject.activeSelf);
        Do("send Montaro SetSkin 2", "wait 0.1");
        Assert.Equal("Skin2Animator", runner.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.False(runner.transform.Find("Mask").gameObject.activeSelf);
    }
}
