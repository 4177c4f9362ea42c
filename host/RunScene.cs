/*
 * Builds the run scene from code, fixing the names, tags, parents and positions that the game's
 * components look up or are handed. It makes the camera, audio and fade panel first, then the HUD
 * labels and game-over panel. Next come the managers, wired to those labels, the fade panel and
 * the spawner parent, followed by the runner with its children, the floor and the death zone.
 * Prefabs for grounds, houses, scenery and hazards are then built and handed to pooled distance
 * spawners held by the spawner manager, and only some of those spawners start active. Free-moving
 * creatures and the bowling round come last.
 */
using System.Collections.Generic;
using System.Linq;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>Builds "Montaro", the run: the runner, the level's managers and spawners, their prefabs and the HUD.</summary>
static class RunScene
{
    public static void Build()
    {
        GameObject cam = Camera().With<PixelPerfectCamera>(p => p.retroSnap = true);
        // Two run songs; only the SaveOptions is kept, because the game-over buttons save through
        // it.
        SaveOptions save = AudioManager("run1", "run2").Get<SaveOptions>();
        FadeAndLoad fade = FadePanel();

        GameObject hud = Obj("HUD").With<Canvas>();
        // Each label is later wrapped in a one-element array, because MontaroManager's text fields
        // take arrays.
        Text last = Label(hud, "LastDistance"), best = Label(hud, "BestDistance"), coins = Label(hud, "DogeCoin");
        Obj("CoinLabel", hud).With<Text>().With<RefreshCoin>();
        GameObject bar = Obj("ProgressBar", hud);
        bar.With<ProgressBar>(p => p.ForegroundBar = Obj("Foreground", bar).transform);
        // The game-over plane and its buttons start inactive, so Find cannot reach them until the
        // plane is shown.
        GameObject gameOver = Obj("GameOverPlane", hud).Off();
        Label(gameOver, "GameOverText", "Game Over");

        GameObject spawners = Obj("SpawnerManager");
        // GameManager, ScreenShake and MontaroManager share one object under a parent named Game.
        // The shake gets the camera component, not the camera's object.
        GameObject manager = Obj("MontaroManager", Obj("Game")).With<GameManager>().With<ScreenShake>(s => s.cam = cam.Get<Camera>())
            .With<MontaroManager>(m =>
            {
                m.LastDistance = new[] { last }; m.BestDistance = new[] { best }; m.TextDogeCoin = new[] { coins };
                m.FadePanel = fade.gameObject; m.spawnersManager = spawners; m.GameOverPlane = gameOver;
            });
        // Both game-over buttons save first, then restart or fade to the title.
        Button(gameOver, "RestartButton", -100, -100, save.CallDoSaveGame, manager.Get<MontaroManager>().Restart);
        Button(gameOver, "BackButton", 100, -100, save.CallDoSaveGame, fade.FadeOutToTitle).With<BackToTitle>();
        Obj("LevelManager").With<LevelManager>();
        Obj("InputManager").With<InputManager>();

        // The runner.
        GameObject dust = Prefab("Dust").Sprite().Anim(("Burst", 0.3f, null)).With<DustControl>().With<MovingObject>();
        // Gravity scale 1.6 and a solid box 0.34 high, shifted 0.08 down. Its bottom is at -2.75 -
        // 0.08 - 0.17 = -3.0, which is exactly the top of TheGround (-3.5 + 0.5), so the runner
        // starts resting on the floor.
        GameObject runner = Obj("Montaro", null, -3.32f, -2.75f).Tag("Player").Body(1.6f).Box(0.44f, 0.34f, false, 0, -0.08f)
            .With<RigidbodyInterface>().With<Animator>().With<SkinSelector>(SetSkins);
        // The sprite and mask children are created here so they can be handed to AnimationControl
        // below.
        GameObject sprite = Obj("Sprite", runner).Sprite().With<PixelSnap>();
        GameObject mask = Obj("Mask", runner).Sprite();
        Obj("Dust", runner, 0, -0.25f);
        // A 3 by 3 trigger centred on the runner and tagged Manekineko carries CoinManeki.
        Obj("Manekineko", runner).Tag("Manekineko").Box(3, 3).With<CoinManeki>();
        // Jump force 7.2. The dust prefab goes into CreateDust's list, with isPlayer set.
        runner.With<Jumper>(j => j.JumpForce = 7.2f).With<AnimationControl>(a => { a.PlayerAnimationGameObject = sprite; a.MaskAnimationGameObject = mask; })
            .With<CreateDust>(c => { c.isPlayer = true; c.ListDust = new List<GameObject> { dust }; });

        // The only solid floor: 30 wide, top edge at -3.0. The death zone below it is a thin
        // trigger with a fall sound.
        Obj("TheGround", null, 0, -3.5f).Box(30, 1, false);
        Obj("DeathZone", null, 0, -3.9f).Box(30, 0.4f).Sound("fall").With<DeadSfxControl>();

        // The level: grounds, scenery and houses with what the runner meets.
        GameObject station = Prefab("Station").Sprite().Box(6, 3).With<StationControl>();
        // Both grounds are 16-wide trigger boxes tagged Eki and Michi; Ground also gives each a
        // StationPosition child.
        GameObject eki = Ground("EkiGround", "Eki"), michi = Ground("MichiGround", "Michi");
        GameObject urbanwall = Obj("Urbanwall", michi, 0, 2).Sprite();
        // The hole has two 0.2-wide trigger walls at x -0.9 and 0.9. The solid fake grounds below
        // span -1.0 to -0.4 and 0.4 to 1.0, leaving a 0.8 gap in the middle.
        GameObject hole = Prefab("HolePiece").Box(0.2f, 6, true, -0.9f).Box(0.2f, 6, true, 0.9f).With<HoleControl>();
        Obj("FakeGroundLeft", hole, -0.7f, 0).Box(0.6f, 1, false);
        Obj("FakeGroundRight", hole, 0.7f, 0).Box(0.6f, 1, false);
        // Empty marker children on the michi ground at x -1.5 and 1.5.
        Obj("Hole1", michi, -1.5f, 0); Obj("Hole2", michi, 1.5f, 0);
        // Find works only because Ground already added the StationPosition child; renaming it
        // there breaks this lookup.
        eki.With<GroundControl>(g => { g.Station = station; g.StationPosition = eki.transform.Find("StationPosition").gameObject; });
        // Only the michi ground gets the urban wall and CreateHole, with the hole prefab and 30 as
        // the odds percentage.
        michi.With<GroundControl>(g => { g.Station = station; g.StationPosition = michi.transform.Find("StationPosition").gameObject; g.MichiGround = true; g.Urbanwall = urbanwall; })
             .With<CreateHole>(c => { c.FakeGroundForHole = hole; c.CreateOddsPercentage = 30; });
        // The roof is a solid box with a PlatformEffector2D, moves with the level and is removed
        // once out of bounds.
        GameObject roof = Prefab("StationRoof").Sprite().Box(6, 0.3f, false).With<PlatformEffector2D>().With<OnRoofControl>().With<MovingObject>().With<OutOfBoundsDestory>();
        // A trigger sensor just ahead of the roof's right end, 2.6 to the right and 0.4 up.
        Obj("Presensor", roof, 2.6f, 0.4f).Box(0.8f, 0.4f).With<OnRoofPresensorControl>();
        // Scenery pieces are 5 by 2 trigger boxes that move with the level and are removed once
        // out of bounds.
        GameObject scenery(string name) => Prefab(name).Sprite().Box(5, 2).With<MovingObject>().With<OutOfBoundsDestory>();
        GameObject jk = Prefab("JK").Sprite().Box(0.5f, 1).With<Animator>().With<MovingObject>(m => m.Speed = 14).With<OutOfBoundsDestory>();
        // PantsuType gets three empty sprites.
        GameObject pantsu = Prefab("PantsuEffect").With<Animator>().Sound("scoreJk", 0.2f).With<PantsuControl>(p => p.PantsuType = new[] { new Sprite(), new Sprite(), new Sprite() });
        Obj("Pantsu", pantsu).Sprite();
        // The anchor is a child 0.8 above the jk prefab, so the effect spawns at that height as
        // the prefab moves.
        jk.With<JKFlyControl>(j => { j.walking = true; j.PantsuAnimationControl = pantsu; j.PantsuAnimationAnchor = Obj("Anchor", jk, 0, 0.8f); });

        spawners.With<SpawnerManager>(s =>
        {
            // Every spawner starts at x 14 with both gaps zero unless changed afterwards; spawning
            // decides whether it runs from the start.
            GameObject spawner(string name, float y, bool spawning, params GameObject[] pool) =>
                Obj(name, spawners, 14, y).Pool(pool).With<DistanceSpawner>(d => { d.Spawning = spawning; d.MinimumGap = d.MaximumGap = Vector3.zero; });
            // The pool keeps argument order, so index 0 is eki and index 1 is michi.
            s.GroundSpawner = spawner("GroundSpawner", -3.5f, true, eki, michi).With<MovingObject>().With<GroundSpwanerControl>();
            // With michi's entry disabled, eki is the only ground the spawner can produce at
            // first.
            s.GroundSpawner.Get<MultipleObjectPooler>().Pool[1].Enabled = false;
            s.ToshiBuildingSpawner = spawner("ToshiBuildingSpawner", 1, false, scenery("ToshiBuilding"));
            s.TrainSpawner = spawner("TrainSpawner", 2.5f, false, scenery("Train"));
            s.StationRoofSpawner = spawner("StationRoofSpawner", -1.6f, false, roof);
            s.StationBuildingSpawner = spawner("StationBuildingSpawner", 3, true, scenery("StationBuilding"));
            s.InakaHouseSpawner = spawner("InakaHouseSpawner", -2.5f, false, InakaHouses());
            s.ToshiHouseSpawner = spawner("ToshiHouseSpawner", -2.5f, false, ToshiHouses());
            // Only the ground, station building and JK spawners start active; the others wait to
            // be switched on.
            s.JKSpawner = spawner("JKSpawner", -2.3f, true, jk);
            // JK spawns are spaced 1 to 10 units apart along x instead of the zero gap the other
            // spawners keep.
            s.JKSpawner.Get<DistanceSpawner>().MinimumGap = Vector3.right;
            s.JKSpawner.Get<DistanceSpawner>().MaximumGap = 10 * Vector3.right;
            s.EkiGround = eki; s.MichiGround = michi;
            // Grounds and roofs come in just outside the view's right edge (x 7.68).
            s.GroundSpawner.transform.position = new Vector3(16, -3.5f);
            s.StationRoofSpawner.transform.position = new Vector3(11, -1.6f);
        });
        // This runs after the SpawnerManager setter has filled ToshiHouseSpawner. The array
        // follows ToshiHouses' return order: 0 hazard, 1 manhole, 2 cats, 3 rich.
        GameObject[] toshi = spawners.Get<SpawnerManager>().ToshiHouseSpawner.Get<MultipleObjectPooler>().Pool.Select(p => p.GameObjectToPool).ToArray();
        // With that order, the set at 10 houses uses hazard and cats, and the set at 20 uses
        // manhole, rich and hazard.
        spawners.Get<SpawnerManager>().ToshiHouseSpawner.With<HouseCreateControl>(h => h.ListHouseCreateSetting = new List<HouseCreateSet>
        {
            new HouseCreateSet { CreateOnHouseCount = 10, HouseSet = new List<GameObject> { toshi[0], toshi[2] } },
            new HouseCreateSet { CreateOnHouseCount = 20, HouseSet = new List<GameObject> { toshi[1], toshi[3], toshi[0] } },
        });

        // What moves about the level on its own.
        GameObject chickens = Obj("ChickenGroup", null, 20, 0).With<MovingObject>(m => m.Speed = 0).Sound("chickens");
        // Four chickens 0.4 apart, each with its own animator, inside a group that starts with
        // speed zero.
        for (int i = 0; i < 4; i++) Obj("Chicken", chickens, 0.4f * i, 0).Sprite().With<Animator>().With<ChickenSingle>();
        chickens.With<ChickenGroupControl>();
        // One pass per bird kind: the first pass builds the objects named 1 and sets the Bird1
        // flags, the second builds those named 2.
        foreach (bool first in new[] { true, false })
        {
            string n = first ? "1" : "2";
            // The attacking bird starts at x 14 and kills the runner on contact.
            GameObject attack = Obj("Bird" + n + "Attack", null, 14, 0).Sprite().Box(0.5f, 0.4f).With<Animator>().With<MovingObject>()
                .With<KillPlayerOnHit>().With<BirdsAttack>(b => b.IsBird1 = first).With<BirdsAnimationControl>(b => b.Bird1 = first);
            // The warning starts still and can only gain speed upward, through its acceleration of
            // 10; it knows its group and which attack object belongs to it.
            Obj("Bird" + n + "Warning", null, 6.5f, -2).Sprite().Sound("warning").With<MovingObject>(m => { m.Direction = Vector3.up; m.Speed = 0; m.Acceleration = 10; })
                .With<LittleBirdsWarningControl>(w => { w.Bird1Group = first; w.AttackObj = attack; });
        }
        Obj("RunCat", null, 5, -2.6f).Sprite().With<MovingObject>(m => m.Speed = 4).With<RunCatControl>();
        // The missile starts with no direction and no speed; only its acceleration of 10 is set.
        Obj("Missile", null, -7, -1).Sprite().With<MovingObject>(m => { m.Direction = Vector3.zero; m.Speed = 0; m.Acceleration = 10; }).With<TestMissile>();
        Obj("Bob", null, -5, 3).Sprite().With<TestSinMmoving>();
        // The wheel gets a 3D Rigidbody, and its controller is given the object's own sprite
        // renderer.
        GameObject wheel = Obj("Wheel", null, 6.5f, 3.5f).Sprite().With<Rigidbody>();
        wheel.With<ExampleWheelController>(w => { w.acceleration = 20; w.motionVectorRenderer = wheel.Get<SpriteRenderer>(); });
        // The round's mover points right at speed zero.
        GameObject round = Obj("BowlingRound", null, 0, -0.5f).With<MovingObject>(m => { m.Direction = Vector3.right; m.Speed = 0; });
        // Three birds 0.5 apart sit in the round; a separate prefab copy is handed to the round's
        // Bird field.
        for (int i = 0; i < 3; i++) BowlingBird(Obj("BowlingBird", round, 0.5f * i, 0));
        round.With<BwlingBirdRound>(b => b.Bird = BowlingBird(Prefab("BowlingBird")));
    }

    /// <summary>
    /// The body is created with gravity scale zero, and the bird's collider is a 0.4 square
    /// trigger.
    /// </summary>
    static GameObject BowlingBird(GameObject bird) => bird.Sprite().Body().Box(0.4f, 0.4f)
        .With<BwlingBirdControl>(b => { b.HitActionDirection = new Vector2(2, 3); b.HitActionRotating = 5; b.EnableGravity = true; });

    static void SetSkins(SkinSelector s)
    {
        // Every public RuntimeAnimatorController field gets a new controller named after the
        // field, so the controller in use can be told apart by name.
        foreach (var f in typeof(SkinSelector).GetFields().Where(f => f.FieldType == typeof(RuntimeAnimatorController)))
            f.SetValue(s, new RuntimeAnimatorController { name = f.Name });
    }

    static GameObject Ground(string name, string tag)
    {
        // The ground's collider is a trigger, so it does not hold the runner up; TheGround does.
        GameObject ground = Prefab(name).Tag(tag).Sprite().Box(16, 1).With<MovingObject>();
        // The child sits 1.5 above the ground; both GroundControl setters look it up by this name.
        Obj("StationPosition", ground, 0, 1.5f);
        return ground;
    }

    /// <summary>A house moving with the level, counted when seen, removed once out of bounds.</summary>
    static GameObject House(string name) => Prefab(name).Sprite().Box(4, 2).With<MovingObject>().With<HouseControl>().With<LinkedSpawnedObject>().With<OutOfBoundsDestory>();

    /// <summary>
    /// Effects remove themselves one second after they are created.
    /// </summary>
    static GameObject Effect(string name) => Prefab(name).Sprite().With<ParticleSystem>().With<TimedAutoDestroy>(t => t.TimeBeforeDestruction = 1);

    static void CoinGroup(GameObject house, float x, float y)
    {
        // One particle and one sparkle prefab per group, shared by its three coins.
        GameObject particle = Effect("CoinParticle"), sparkle = Effect("CoinSparkle");
        GameObject group = Obj("CoinGroup", house, x, y).With<CoinsGroupControl>();
        // Each coin sits in its own animated holder, 0.6 apart, and is a trigger tagged Coin with
        // a score sound.
        for (int i = 0; i < 3; i++)
            Obj("Coin", Obj("CoinHolder", group, 0.6f * i, 0).With<Animator>()).Tag("Coin").Sprite().Box(0.4f, 0.4f).With<Animator>().Sound("score", 0.3f)
                .With<CoinControl>(c => { c.CoinEffectParticle = particle; c.CoinEffectAnimation = sparkle; });
    }

    /// <summary>
    /// The caller's set runs last, so it can override the shared hit defaults; the colliders are
    /// 0.5 triggers on zero-gravity bodies.
    /// </summary>
    static GameObject Animal(GameObject parent, string name, float x, float y, System.Action<LightCatForceTrigger> set) =>
        Obj(name, parent, x, y).Sprite().Body().Box(0.5f, 0.5f).With<Animator>().With<LightCatForceTrigger>(l =>
        {
            l.HitActionDirection = new Vector2(3, 4); l.HitActionRotating = 10; l.EnableGravity = true;
            l.hitAudioSFXClip = Clips("hit1", "hit2"); l.HitEffect = Prefab("HitEffect").Sprite().With<ChickenBirdHitEffect>();
            set(l);
        });

    static GameObject BirdGroup(GameObject house, bool first)
    {
        // The lone bird prefab is flagged Single and handed to the group as SingleBirdObj.
        GameObject single = Prefab("SingleBird").With<MovingObject>();
        Animal(single, "Bird", 0, 0, l => { l.IsBird1 = first; l.IsBird2 = !first; }).With<MovingObject>(m => { m.Direction = new Vector3(-1, 1); m.Speed = 0; })
            .With<LittleBirdControl>(b => b.Single = true);
        // The group sits 1.3 above its house, and its three birds are placed at x -0.5, 0 and 0.5.
        GameObject group = Obj("BirdGroup" + (first ? 1 : 2), house, 0, 1.3f).With<BirdsGroupControl>(g => { g.isBird1 = first; g.SingleBirdObj = single; });
        for (int i = 0; i < 3; i++)
            Animal(group, "Bird", 0.5f * i - 0.5f, 0, l => { l.IsBird1 = first; l.IsBird2 = !first; }).With<MovingObject>(m => { m.Direction = new Vector3(-1, 1); m.Speed = 0; })
                .With<LittleBirdControl>();
        return group;
    }

    static GameObject[] InakaHouses()
    {
        GameObject coins = House("HouseCoins");
        CoinGroup(coins, -0.6f, -0.2f);
        GameObject obstacle = House("HouseObstacle");
        // The obstacle carries the crash clip twice, once on the destroy test and once on
        // MultiAudioSfxClip.
        Obj("Obstacle", obstacle, 0, -0.2f).Sprite().Body().Box(0.4f, 0.5f)
            .With<ColliderTriggerForceDestoryTest>(o => { o.HitActionDirection = new Vector2(4, 4); o.HitActionRotating = 10; o.EnableGravity = true; o.audioClips = Clips("crash"); })
            .With<MultiAudioSfxClip>(m => m.audioClips = Clips("crash"));
        GameObject bouncer = House("HouseBouncer");
        // The bouncer is tagged Banana and shakes the screen when it triggers.
        Obj("Bouncer", bouncer, 0, -0.4f).Tag("Banana").Sprite().Box(0.6f, 0.3f).With<Animator>().Sound("boing").With<ColliderTriggerJumpTest>(j => j.EnableShake = true);
        GameObject chicken = House("HouseChicken");
        Animal(chicken, "Chicken", 0, -0.2f, l => l.IsChicken = true);
        // Only the crow also kills the runner on hit; the chicken below it does not.
        Animal(chicken, "Crow", 0, 0.9f, l => l.IsCrow = true).With<KillPlayerOnHit>();
        GameObject cart = House("HouseCart");
        GameObject holder = Obj("CartHolder", cart, 0, -0.3f).Anim(("CartHit", 0.5f, null));
        GameObject body = Obj("Cart", holder).Sprite().Body().Box(1.2f, 0.6f).Sound("cartCrash")
            .With<ColliderTriggerForceCartTest>(c => { c.EnableOnlyWhenOnRush = true; c.HitActionDirection = new Vector2(4, 5); c.HitActionRotating = 20; c.EnableGravity = true; c.RecycleDelayTime = 1; });
        // The box rides on the cart with its own body and collider, flagged as the box and not as
        // the cart.
        Obj("montaro_Box", body, -0.01f, 0.08f).Body().Box(1, 0.4f).With<ColliderTriggerForceCartTest>(c => { c.isBox = true; c.isCart = false; c.RecycleDelayTime = 1; });
        // The two platform boxes on the cart are solid, so the runner can stand on them.
        Obj("montaro_Cart(Platform1)", body, -0.4f, 0.35f).Box(0.4f, 0.1f, false);
        Obj("montaro_Cart(Platform2)", body, 0.4f, 0.35f).Box(0.4f, 0.1f, false);
        Obj("Dust1", body, 0, -0.3f);
        body.With<CreateDust>(c => c.ListDust = new List<GameObject> { Prefab("CartDustParticles").With<ParticleSystem>().With<DustControl>(d => d.particleSystem = d.GetComponent<ParticleSystem>()) });
        // The cart dust follows the cart body through CreatedByAnchorControl.
        Obj("CartDust", holder, 0, -0.3f).With<Animator>().With<CreatedByAnchorControl>(c => c.createdByGameObject = body).With<DustBurstControl>();
        GameObject birds = House("HouseBirds");
        BirdGroup(birds, true);
        GameObject lightCat = Obj("LightCat", birds, 1.5f, -0.2f).Box(0.5f, 0.5f).With<Animator>().Sound("meow").With<LightCatControl>();
        Animal(lightCat, "LightCatBody", 0, 0.1f, l => l.IsLightCat = true);
        // The hat is placed above the light cat and anchored to it.
        Obj("Hat", birds, 1.5f, 0.2f).Sprite().With<MovingObject>().With<CreatedByAnchorControl>(c => c.createdByGameObject = lightCat).With<HatOfLightCatControl>();
        GameObject rush = House("HouseRush");
        Obj("RushItem", rush, 0, -0.2f).Sprite().Box(0.4f, 0.4f).With<ColliderTriggerDestoryTest>();
        // The pool index follows this order, not the build order: rush comes before cart.
        return new[] { coins, obstacle, bouncer, chicken, rush, cart, birds };
    }

    static GameObject[] ToshiHouses()
    {
        GameObject hazard = House("ToshiHazard");
        // Both flags are set false, so a rush or a roll does not make the cactus trigger.
        Obj("Cactus", hazard, 0, -0.3f).Sprite().Box(0.4f, 0.6f).Sound("ouch").With<KillPlayerOnHit>(k => k.OnRushAlsoTrigger = k.OnRollingAlsoTrigger = false);
        GameObject manhole = House("ToshiManhole");
        Obj("Manhole", manhole, 0, -0.4f).Box(0.6f, 0.3f).With<KillsPlayerOnTouch>();
        // The manhole house carries the second bird group.
        BirdGroup(manhole, false);
        GameObject cats = House("ToshiCats");
        Obj("UpsidedownCat", cats, -1, -0.2f).Sprite().Box(0.5f, 0.5f).With<UpsidedownCatControl>(u => u.audioClips = Clips("nya"));
        Obj("UpupCat", cats, 1, -0.2f).Sprite().Box(0.5f, 0.5f).With<UpupCateControl>();
        Obj("Doge", cats, 0, 0.8f).Sprite().With<Animator>().With<DogeAnimationControl>();
        Obj("HitDownBird", cats, 0, 1.5f).Sprite().Body().Box(0.5f, 0.5f).With<Animator>()
            .With<HitDownByMouse>(h => { h.HitAudioClips = Clips("hit1", "hit2", "hit3"); h.HitEffect = Prefab("HitEffect").Sprite().With<MovingObject>(); });
        GameObject rich = House("ToshiRich");
        Obj("richneko", rich, 0, 2).Sprite().Box(0.5f, 0.5f);
        Obj("WallCat", rich, 1.5f, -0.4f).Sprite().Box(0.6f, 0.3f).With<Animator>().Sound("nya").With<ColliderTriggerJumpTest>(j => j.IsWallCat = true);
        CoinGroup(rich, -0.6f, 0.6f);
        // ToshiHouseSpawner's HouseCreateControl picks these by index in this order.
        return new[] { hazard, manhole, cats, rich };
    }
}
