using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example afresh for each test, with its own PlayerPrefs file, and drives it with the same
/// commands as a person.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter _console = Console.Out;
    protected readonly StringWriter Out = new StringWriter();

    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.GetTempFileName());
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Console.SetOut(Out);
        Game.Start();
    }

    public void Dispose()
    {
        Console.SetOut(_console);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Game.Execute(command);
    }

    /// <summary>
    /// Starts a new game and lets its scene start.
    /// </summary>
    protected static void NewGame(params string[] commands)
    {
        Do("click NewGame", "wait 0.1");
        Do(commands);
    }

    protected static GameObject Obj(string name)
    {
        return GameObject.Find(name);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static string Inventory
    {
        get { return Find<UI_Inventory>().textItems.text.Replace("\n", ", "); }
    }

    /// <summary>
    /// A private field, as the scene file sets it.
    /// </summary>
    protected static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    protected static object Get(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
