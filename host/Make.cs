/*
 * Fluent helpers that create game objects and attach configured components, each returning the
 * object so calls chain. Obj makes and positions an object. With<T> adds a component and runs an
 * optional setter on it before handing the owner back. Most other helpers (Box, Body, Sprite,
 * Sound, Anim, Pool) are With<T> calls with fixed settings. The larger helpers assemble pieces
 * both scenes share: a tagged camera, the audio manager with one source per song, the fade panel
 * whose clips end in load events, and buttons whose listeners run in argument order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The compact helpers the scene builders make and wire their objects with.</summary>
static class Make
{
    /// <summary>A new object, under a parent when one is given, at a local position.</summary>
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // The parent is set before the local position, so x and y are relative to the parent; with
        // no parent they are world coordinates.
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    public static GameObject Prefab(string name) => Engine.Prefab(name);

    /// <summary>
    /// Each call adds another T, so calling Box twice, as the hole prefab does, gives the object
    /// two colliders. The setter runs at once, before the caller gets the object back.
    /// </summary>
    public static GameObject With<T>(this GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return go;
    }

    public static T Get<T>(this GameObject go) => go.GetComponent<T>();
    public static GameObject Tag(this GameObject go, string tag) { go.tag = tag; return go; }
    public static GameObject Off(this GameObject go) { go.SetActive(false); return go; }

    /// <summary>
    /// Colliders are triggers unless told otherwise, so anything meant to be stood on must pass
    /// false. ox and oy shift the collider's centre away from the object's position.
    /// </summary>
    public static GameObject Box(this GameObject go, float w, float h, bool trigger = true, float ox = 0, float oy = 0) =>
        go.With<BoxCollider2D>(b => { b.size = new Vector2(w, h); b.isTrigger = trigger; b.offset = new Vector2(ox, oy); });

    /// <summary>
    /// Gravity scale defaults to zero, so a body made without an argument does not fall.
    /// </summary>
    public static GameObject Body(this GameObject go, float gravity = 0) => go.With<Rigidbody2D>(b => b.gravityScale = gravity);
    public static GameObject Sprite(this GameObject go) => go.With<SpriteRenderer>();
    public static AudioClip Clip(string name, float seconds = 0.5f) => new AudioClip(name, seconds);
    /// <summary>
    /// Every clip made here has the default length of half a second.
    /// </summary>
    public static AudioClip[] Clips(params string[] names) => names.Select(n => Clip(n)).ToArray();
    /// <summary>
    /// The source's clip is a new clip with the given name and length, so several objects can share
    /// one sound name without sharing a clip.
    /// </summary>
    public static GameObject Sound(this GameObject go, string clip, float seconds = 0.5f) => go.With<AudioSource>(a => a.clip = Clip(clip, seconds));

    /// <summary>A legacy Animation with clips of a name, a length and an optional end event.</summary>
    public static GameObject Anim(this GameObject go, params (string name, float length, string endEvent)[] clips) =>
        go.With<Animation>(a => { foreach (var c in clips) a.AddClip(c.name, c.length, c.endEvent); });

    /// <summary>
    /// Listeners are added in argument order, so a click runs them in that order, for example the
    /// save before the fade.
    /// </summary>
    public static GameObject Button(GameObject parent, string name, float x, float y, params Action[] onClick) =>
        Obj(name, parent, x, y).With<Button>(b => { foreach (Action call in onClick) b.onClick.AddListener(call); });

    /// <summary>
    /// Returns the Text component rather than its object, so callers can hand it straight to the
    /// fields that take a Text.
    /// </summary>
    public static Text Label(GameObject parent, string name, string text = "", float x = 0, float y = 0) =>
        Obj(name, parent, x, y).With<Text>(t => t.text = text).Get<Text>();

    public static GameObject Camera()
    {
        GameObject cam = Obj("Main Camera").Tag("MainCamera").With<Camera>();
        // The camera sits at z -10, in front of the 2D objects, which stay at z 0.
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    /// <summary>The music, the sound-effect pool and the save, on one object as the game has them.</summary>
    public static GameObject AudioManager(params string[] songs)
    {
        // The manager's own source starts at volume zero. Each song gets a child object with its
        // own 120-second source, and the list keeps the order in which the songs were passed.
        GameObject audio = Obj("AudioManager").With<AudioSource>(a => a.volume = 0);
        List<AudioSource> sources = songs.Select(s => Obj(s, audio).Sound(s, 120).Get<AudioSource>()).ToList();
        // SaveOptions is given the very object it sits on, which also carries the music and
        // sound-effect controls.
        return audio.With<AudioBGMControl>(b => b.AllBGMAudioSources = sources).With<AudioSFXControl>()
            .With<SaveOptions>(s => s.AudioManager = audio);
    }

    /// <summary>The fade panel: its clips end in FadeAndLoad's LoadGamming and LoadTitle events.</summary>
    public static FadeAndLoad FadePanel() =>
        Obj("FadePanel").Anim(("FadeIn", 0.5f, null), ("FadeOutToGamming", 0.5f, "LoadGamming"), ("FadeOutToTitle", 0.5f, "LoadTitle"))
            .With<FadeAndLoad>().Get<FadeAndLoad>();

    /// <summary>
    /// Each prefab becomes one pool entry in argument order, so Pool[1] later means the second
    /// prefab passed.
    /// </summary>
    public static GameObject Pool(this GameObject spawner, params GameObject[] prefabs) =>
        spawner.With<MoreMountains.Tools.MultipleObjectPooler>(p => p.Pool = prefabs
            .Select(g => new MoreMountains.Tools.MultipleObjectPoolerObject { GameObjectToPool = g }).ToList());
}
