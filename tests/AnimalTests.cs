/*
 * Plays the runner into animal and passer-by houses placed through House, and checks how each one
 * reacts: flight, sounds, spawned effects, group chases and score changes. The constructor starts
 * a run and lets it settle for two seconds before every test. The runner field it fills is what
 * JumpWhen measures distances against. Each test then waits on a condition with Until, usually a
 * MontaroManager static flag or a component value flipping, and asserts on what that moment leaves
 * behind.
 */
using System.Linq;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using Xunit;

/// <summary>The animals and the passers-by the runner meets.</summary>
public class AnimalTests : Play
{
    /// <summary>
    /// The running character; the cat test reloads the scene and reassigns this, so later lookups
    /// use the new instance.
    /// </summary>
    GameObject runner;

    /// <summary>
    /// Runs before every Fact, so each test starts on a run that is already two seconds in.
    /// </summary>
    public AnimalTests()
    {
        runner = StartRun();
        Do("wait 2");
    }

    /// <summary>
    /// Waits until the thing is less than ahead units to the right of the runner on x, then presses
    /// MainAction so the jump starts just before contact. For example, with ahead 0.6 and the
    /// runner at its resting x of -3.32, the press comes once the thing's x drops below -2.72.
    /// </summary>
    void JumpWhen(Transform thing, float ahead = 1)
    {
        Until(() => thing.position.x - runner.transform.position.x < ahead);
        Do("press MainAction");
    }

    [Fact]
    public void AHitChickenFliesOffAndItsGroupRunsAcrossAndBack()
    {
        // The chicken is met head-on with no jump, and the checks below are taken at the moment
        // the group trigger turns on.
        Transform chicken = House("HouseChicken", 0).transform.Find("Chicken");
        Until(() => MontaroManager.TriggerChickenGroup);
        Assert.True(chicken.GetComponent<Animator>().GetBool("Flying"));
        Assert.True(chicken.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.Equal("Something in Front of Player", chicken.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.Contains("hit1 (0.50)", Engine.Sounds);
        Assert.Contains(Engine.Live(), g => g.name == "HitEffect(Clone)");
        Do("wait 0.35");
        // A destroyed Unity object converts to false, so this passes once the hit chicken has been
        // destroyed within the 0.35 s wait.
        Assert.False(chicken);
        // left and right hold the furthest x the group reaches on each side. inView adds up the
        // seconds spent near the middle. facingRight keeps the first child's rotation w from the
        // last step spent moving right; it starts at -1, so a group that never moves right fails
        // the last check.
        float left = 0, right = 0, inView = 0, facingRight = -1;
        Until(() =>
        {
            Transform group = Find("ChickenGroup").transform;
            float x = group.position.x;
            // Only x under 19 counts, so positions far to the right don't inflate right.
            if (x < 19) { left = System.Math.Max(-x, left); right = System.Math.Max(x, right); }
            if (group.GetComponent<MovingObject>().Speed > 0 && group.GetComponent<MovingObject>().Direction.x > 0) facingRight = group.GetChild(0).localRotation.w;
            // Each step with |x| under 7 adds Engine.StepSeconds, so inView is measured in
            // seconds, and more than 2 is required.
            if (System.Math.Abs(x) < 7) inView += Engine.StepSeconds;
            // The loop ends when the group trigger clears, with 12 passed to Until as the limit.
            return !MontaroManager.TriggerChickenGroup;
        }, 12);
        Assert.True(left > 6 && right > 6);
        Assert.True(inView > 2);
        // A w of 1 means the child's local rotation is the identity while the group runs right, so
        // the sprite is not turned.
        Assert.Equal(1, facingRight);
    }

    [Fact]
    public void AHitCrowComesBack()
    {
        Transform crow = House("HouseChicken", 2).transform.Find("Crow");
        // With the default ahead of one unit, the runner meets the crow in the air.
        JumpWhen(crow);
        // The hit disables the crow's killing and sets its Animator Skin to 1. Within 0.4 s
        // killing is back on, its vertical velocity is zero and it still has a parent, so it
        // returns instead of being removed.
        Until(() => crow.GetComponent<KillPlayerOnHit>().IsDisabled, 1);
        Assert.Equal(1, crow.GetComponent<Animator>().GetInteger("Skin"));
        Do("wait 0.4");
        Assert.False(crow.GetComponent<KillPlayerOnHit>().IsDisabled);
        Assert.Equal(Vector2.zero.y, crow.GetComponent<Rigidbody2D>().velocity.y);
        Assert.NotNull(crow.gameObject.transform.parent);
    }

    [Fact]
    public void ScaredBirdsSpreadFearAndTheWarnedAttackBirdParksAndClearsTheFlag()
    {
        GameObject house = House("HouseBirds", 0);
        // This second bird house is far out of reach. Its BirdGroup1 is expected to be gone once
        // the trigger is set, so the trigger reaches groups beyond the one the runner jumped at.
        GameObject unseen = House("HouseBirds", 20);
        Transform group = house.transform.Find("BirdGroup1");
        JumpWhen(group, 0.6f);
        Until(() => MontaroManager.TriggerBird1Group, 1);
        // A short wait lets every bird in the group pick up Scared before the check.
        Do("wait 0.05");
        Assert.All(Enumerable.Range(0, group.childCount), i => Assert.True(group.GetChild(i).GetComponent<LittleBirdControl>().Scared));
        // The first two birds' Skin values must sum to between 1 and 8, so at least one of them
        // wears a nonzero skin.
        Assert.InRange(group.GetChild(0).GetComponent<Animator>().GetInteger("Skin") + group.GetChild(1).GetComponent<Animator>().GetInteger("Skin"), 1, 8);
        Assert.Null(unseen.transform.Find("BirdGroup1"));
        Assert.Contains(Engine.Live(), g => g.name == "SingleBird(Clone)");

        SpriteRenderer sign = Find<SpriteRenderer>("Bird1Warning");
        // The warning sign fades in to full alpha level with the runner's y, to 0 decimals. The
        // attack bird then arrives at the sign's height, to 1 decimal.
        Until(() => sign.color.a == 1, 3);
        Assert.Equal(runner.transform.position.y, sign.transform.position.y, 0);
        Transform attack = Find("Bird1Attack").transform;
        Until(() => attack.position.x < 10, 3);
        Assert.Equal(sign.transform.position.y, attack.position.y, 1);
        Assert.True(attack.GetComponent<Animator>().enabled);
        // When TriggerBird1Group clears, the attack bird is parked at x 14 with its MovingObject
        // disabled.
        Until(() => !MontaroManager.TriggerBird1Group, 7);
        Assert.Equal(new Vector3(14, 0).x, attack.position.x);
        Assert.False(attack.GetComponent<MovingObject>().enabled);
    }

    [Fact]
    public void BowlingBirdsFlyOffWhenTheRichCatPassesAndTheRoundComesBack()
    {
        Transform round = Find("BowlingRound").transform;
        // The bowling round is already in the scene; its third child is watched while the rich-cat
        // house passes.
        Transform bird = round.GetChild(2);
        House("ToshiRich", 4);
        Until(() => bird.GetComponent<Rigidbody2D>().velocity.y > 0, 4);
        Assert.Equal(1.6f, bird.GetComponent<Rigidbody2D>().gravityScale);
        // The round counts as rebuilt when it again has three children and the first one is a
        // BowlingBird clone. At that point it sits near x -5, and seven seconds later it has
        // stopped at 0 with Speed 0.
        Until(() => round.childCount == 3 && round.GetChild(0).name == "BowlingBird(Clone)", 4);
        Assert.Equal(-5f, round.position.x, 0);
        Do("wait 7");
        Assert.Equal(0f, round.position.x, 0);
        Assert.Equal(0f, round.GetComponent<MovingObject>().Speed);
    }

    [Fact]
    public void TheLightCatJumpsAndWearsItsHatOnlyWhenUnlocked()
    {
        // This cat is placed before the unlock, so no Hat is found. Setting bLightCatEnable makes
        // the next cat wear the Hat.
        Transform cat = House("HouseBirds", 8).transform.Find("LightCat");
        Do("wait 0.1");
        Assert.Null(cat.parent.Find("Hat"));
        SettingData.bLightCatEnable = true;
        cat = House("HouseBirds", 2).transform.Find("LightCat");
        Do("wait 0.1");
        Assert.NotNull(cat.Find("Hat"));
        Until(() => cat.GetComponent<Animator>().GetBool("Jump"));
        Assert.Contains("meow (0.50)", Engine.Sounds);
        Do("wait 0.1");
        // Shortly after the jump starts, the cat's Animator is disabled, which holds its pose.
        Assert.False(cat.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void TheCatsKickTheRunnerAndTheDogeStopsAtARandomFrame()
    {
        House("ToshiCats", 0);
        Rigidbody2D body = runner.GetComponent<Rigidbody2D>();
        // The gravity saved here must be unchanged after the kick, which sets Fly and gives the
        // body more than 1 rightward and 2 upward velocity.
        float gravity = body.gravityScale;
        Until(() => runner.GetComponent<Animator>().GetBool("Fly"));
        Assert.True(body.velocity.x > 1 && body.velocity.y > 2);
        Assert.Equal(gravity, body.gravityScale);
        Assert.Contains("nya (0.50)", Engine.Sounds);

        // Reloading the scene gives a fresh runner, so the field is looked up again before the
        // second cat house pushes it left.
        Engine.LoadScene("Montaro");
        runner = Find("Montaro");
        House("ToshiCats", 1.7f);
        Until(() => runner.GetComponent<Rigidbody2D>().velocity.x < -1, 4);

        Animator doge = Find<Animator>("Doge");
        Assert.True(doge.enabled && doge.GetBool("Play"));
        int frame = 0;
        // Frames 0 to 4 are sent one at a time, stopping as soon as the Animator turns off. Any of
        // them may stop the doge, and at most five are tried.
        for (; frame < 5 && doge.enabled; frame++) Do($"send Doge SetCurrentFrame {frame}");
        Assert.False(doge.enabled);
    }

    [Fact]
    public void JumpingIntoAPasserByMakesHerFlyAndDropHerPantsu()
    {
        Transform jk = House("JK", 4, -2.3f).transform;
        JumpWhen(jk, 0.6f);
        Until(() => jk.GetComponent<Animator>().GetBool("Fly"), 1);
        float points = MontaroManager.MMgameManager.Points;
        // After the hit, Speed is 8, one pantsu is counted, and a PantsuEffect and the scoreJk
        // sound appear. Sending SetHasFlied then sets HasFlied and raises Speed to 10.5.
        Do("wait 0.05");
        Assert.Equal(8f, jk.GetComponent<MovingObject>().Speed);
        Assert.Equal(1, MontaroManager.SaveObject.iPantsuCount);
        Assert.Contains(Engine.Live(), g => g.name == "PantsuEffect(Clone)");
        Assert.Contains("scoreJk (0.50)", Engine.Sounds);
        jk.gameObject.SendMessage("SetHasFlied");
        Assert.True(jk.GetComponent<Animator>().GetBool("HasFlied"));
        Assert.Equal(10.5f, jk.GetComponent<MovingObject>().Speed, 3);
    }

    [Fact]
    public void RollingOrRushingMakesHerRunAndPassingMarksHerPassed()
    {
        Transform passed = House("JK", 0, -2.3f).transform;
        // Plain running only passes the JK: Pass is set and Fly is not.
        Until(() => passed.GetComponent<Animator>().GetBool("Pass"), 3);
        Assert.False(passed.GetComponent<Animator>().GetBool("Fly"));

        // While Rolling, the next JK runs at Speed 8 without Pass.
        runner.GetComponent<AnimationControl>().Rolling = true;
        Transform rolled = House("JK", 0, -2.3f).transform;
        Until(() => rolled.GetComponent<Animator>().GetBool("Run"), 3);
        Assert.Equal(8f, rolled.GetComponent<MovingObject>().Speed);
        Assert.False(rolled.GetComponent<Animator>().GetBool("Pass"));

        // Rolling is cleared so the third case is a rush alone. That encounter also makes the JK
        // run, and it brings the pantsu count to 2.
        runner.GetComponent<AnimationControl>().Rolling = false;
        Find<MontaroManager>("Montaro Manger").GoRush();
        Transform rushed = House("JK", 0, -2.3f).transform;
        Until(() => rushed.GetComponent<Animator>().GetBool("Run"), 3);
        Do("wait 0.05");
        Assert.False(rushed.GetComponent<Animator>().GetBool("Pass"));
        Assert.Equal(2, MontaroManager.SaveObject.iPantsuCount);
    }
}
