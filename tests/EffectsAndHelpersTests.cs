/*
 * Checks the run's visual effects and the small helpers the scripts offer: landing and cart dust,
 * camera shake, pixel snapping of the runner sprite, the progress bar, the bob, the missile and
 * the wheel. It also covers list shuffling, button fading and menu focus, best-distance saving and
 * skin unlock flags. Most tests start their own run. HelpersTheScriptsOffer works from the menu
 * instead, and StartRunFromMenu moves from the options screen it leaves open into a run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The run's effects and the helpers the scripts offer.</summary>
public class EffectsAndHelpersTests : Play
{
    /// <summary>
    /// Records the sprite's world position when Unity is about to render it, so the drawn position
    /// can be compared with the transform after the step.
    /// </summary>
    class RenderProbe : MonoBehaviour
    {
        public Vector3 seen;
        void OnWillRenderObject() => seen = transform.position;
    }

    [Fact]
    public void DustBurstsOnLandingAndAtAnchors()
    {
        GameObject runner = StartRun();
        Do("wait 0.5");
        Func<GameObject[]> dusts = () => Engine.Live().Where(g => g.name == "Dust(Clone)").ToArray();
        int before = dusts().Length;
        Do("press MainAction");
        Until(() => dusts().Length > before, 2);
        GameObject dust = dusts().Last();
        Assert.Equal("Burst", dust.GetComponent<Animation>().clip);
        // The newest dust appears 0.3 to the right of the runner's x, to two decimals.
        Assert.Equal(runner.transform.position.x + 0.3f, dust.transform.position.x, 2);

        // GoRush comes before the cart house, so the cart is knocked away and plays its dust
        // particles.
        Find<MontaroManager>("Montaro Manger").GoRush();
        House("HouseCart", 0);
        Until(() => Engine.Live().Any(g => g.name == "CartDustParticles(Clone)"), 3);
        Assert.True(Engine.Live().Single(g => g.name == "CartDustParticles(Clone)").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void ScreenShakePixelSnapAndProgressBar()
    {
        GameObject runner = StartRun();
        Camera cam = Find<Camera>("Main Camera");
        MontaroManager.ToShake();
        Do("wait 0.02");
        Assert.NotEqual(0f, cam.rect.x);
        // Shortly after ToShake, the camera rect's x is off zero but within 0.01. About 0.3 s
        // later the rect is back at 0, 0 and isshakeCamera is false.
        Assert.InRange(cam.rect.x, -0.01f, 0.01f);
        Do("wait 0.3");
        Assert.Equal((0f, 0f, false), (cam.rect.x, cam.rect.y, ScreenShake.isshakeCamera));

        Transform sprite = runner.transform.Find("Sprite");
        sprite.gameObject.AddComponent<RenderProbe>();
        sprite.localPosition = new Vector3(0.1234f, 0);
        Engine.Step();
        // The sprite renders at x -3.20, while its transform stays at -3.32 + 0.1234 = -3.1966, so
        // only the drawn position is snapped.
        Assert.Equal(-3.20f, sprite.GetComponent<RenderProbe>().seen.x, 4);
        Assert.Equal(-3.32f + 0.1234f, sprite.position.x, 4);

        Find<ProgressBar>("ProgressBar").UpdateBar(5, 0, 10);
        // Updating the bar with 5, 0 and 10 sets the foreground's x scale to 0.5.
        Assert.Equal(0.5f, Find("Foreground").transform.localScale.x);
    }

    [Fact]
    public void TheBobMovesTheMissileFollowsAndTheWheelSpins()
    {
        GameObject runner = StartRun();
        float bob = Find("Bob").transform.position.y;
        Do("wait 0.2");
        Assert.NotEqual(bob, Find("Bob").transform.position.y);

        Transform missile = Find("Missile").transform;
        // The test waits until the missile is level with the runner within 0.05. After the jump it
        // stays above -2.7, following the runner up.
        Until(() => Mathf.Abs(missile.position.y - runner.transform.position.y) < 0.05f, 3);
        Do("press MainAction", "wait 0.3");
        Assert.True(missile.position.y > -2.7f);

        Rigidbody wheel = Find<Rigidbody>("Wheel");
        int motion = Shader.PropertyToID("_MotionAmount");
        Do("hold UpArrow 1.5");
        // After holding UpArrow for 1.5 s, the wheel spins at -30 on x and _MotionAmount reads
        // 0.25. Holding DownArrow reverses the spin, and the float then equals -angularVelocity.x
        // / 100.
        Assert.Equal(-30, wheel.angularVelocity.x, 0);
        Assert.Equal(0.25f, Find<SpriteRenderer>("Wheel").material.floats[motion]);
        Do("hold DownArrow 2");
        Assert.Equal(-wheel.angularVelocity.x / 100, Find<SpriteRenderer>("Wheel").material.floats[motion], 3);
        Assert.True(wheel.angularVelocity.x > 0);
    }

    [Fact]
    public void HelpersTheScriptsOffer()
    {
        var list = Enumerable.Range(0, 10).ToList();
        list.Shuffle();
        // Sorting gives back the same ten values, while the unsorted list must differ from 0..9,
        // so a shuffle that keeps the order fails.
        Assert.Equal(Enumerable.Range(0, 10), list.OrderBy(i => i));
        Assert.NotEqual(Enumerable.Range(0, 10), list);

        Find<HideButton>("MainActionButton").FadeOutAndHide();
        Assert.Equal("ButtonFadeOut", Find<Animation>("MainActionButton").clip);
        Do("press MainAction", "wait 1", "click OptionsButton");
        Assert.Equal("OptionsBack", EventSystem.current.currentSelectedGameObject.name);

        var save = new SaveGameObject { fBestDistance = 120 };
        save.Distance = 90;
        // A Distance of 90, below the best of 120, leaves the best alone. A Distance of 150 raises
        // it.
        Assert.Equal((90f, 120f), (save.Distance, save.fBestDistance));
        save.Distance = 150;
        Assert.Equal(150f, save.fBestDistance);

        Assert.True(SettingData.IsSkinUnlock(1));
        Assert.False(SettingData.IsSkinUnlock(16));
        SettingData.SetSkinUnlock(16);
        Assert.True(SettingData.IsSkinUnlock(16));
        Assert.Equal(SettingData.bUnlockedSkin.Length, SettingData.iSkinPrice.Length);
        // Skin 1 starts unlocked and 16 locked. Index 17 throws, so 16 is the last valid index,
        // and the prices array has the same length as the unlock flags.
        Assert.Throws<IndexOutOfRangeException>(() => SettingData.IsSkinUnlock(17));

        GameObject run = StartRunFromMenu();
        Assert.NotNull(Find("EventSystem"));
        // The coin house's LinkedSpawnedObject is also a Spawner.
        Assert.IsAssignableFrom<Spawner>(House("HouseCoins", 20).GetComponent<LinkedSpawnedObject>());
    }

    /// <summary>
    /// Relies on the options screen being open: it backs out, starts the run and returns the
    /// runner.
    /// </summary>
    static GameObject StartRunFromMenu()
    {
        Do("click OptionsBack", "wait 1", "click StartButton", "wait 1");
        return Find("Montaro");
    }
}
