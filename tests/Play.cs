using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, in a fresh temporary data folder with the game's static state
/// as a new process has it, and drives it with the host's own commands.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "montaro-test-" + Guid.NewGuid().ToString("N"));
    protected readonly List<string> Log = new List<string>();

    protected Play()
    {
        UnityEngine.Random.InitState(1);
        Restart();
    }

    /// <summary>A second start of the program on the same data folder; setup runs before it starts.</summary>
    protected void Restart(Action setup = null)
    {
        ResetStatics();
        setup?.Invoke();
        Engine.Log = Log.Add;
        Game.Start(Data);
    }

    /// <summary>Runs each static constructor of the game's own types again, as a new process would.</summary>
    static unsafe void ResetStatics()
    {
        foreach (Type t in typeof(MontaroManager).Assembly.GetTypes())
        {
            if (t.Namespace != null && !t.Namespace.StartsWith("MoreMountains") || t.ContainsGenericParameters || t.Name.Contains('<')) continue;
            FieldInfo[] fields = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (fields.Any(f => f.IsInitOnly)) continue;
            foreach (FieldInfo f in fields.Where(f => !f.IsLiteral))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer != null) ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
        }
    }

    /// <summary>From the title into a run, as a player starts one.</summary>
    protected static GameObject StartRun()
    {
        Do("press MainAction", "wait 1", "click StartButton", "wait 1");
        Assert.Equal("Montaro", Engine.SceneName);
        return Find("Montaro");
    }

    /// <summary>A copy of a prefab from the run's own spawner pools, placed at x (and y) as a spawner would.</summary>
    protected static GameObject House(string name, float x, float y = -2.5f)
    {
        Transform spawners = Find("SpawnerManager").transform;
        GameObject prefab = Enumerable.Range(0, spawners.childCount).SelectMany(i => spawners.GetChild(i).GetComponent<MoreMountains.Tools.MultipleObjectPooler>().Pool)
            .First(p => p.GameObjectToPool.name == name).GameObjectToPool;
        GameObject copy = UnityEngine.Object.Instantiate(prefab);
        copy.transform.position = new Vector3(x, y);
        return copy;
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected static void Until(Func<bool> condition, float seconds = 5)
    {
        for (float t = 0; !condition(); t += Engine.StepSeconds)
        {
            Assert.True(t < seconds, "timed out");
            Engine.Step();
        }
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) Assert.Null(Game.Do(c));
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static IEnumerable<GameObject> All(string name) => Engine.Live().Where(g => g.activeInHierarchy && g.name == name);

    public void Dispose()
    {
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }
}
