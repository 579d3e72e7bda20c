// The test helper: a fresh start of the game as the program starts it, typed commands, the printed lines.
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    StringWriter output = new StringWriter();

    /// <summary>Every static of the game as at the program's start, empty prefs, no permission granted, the scenes registered.</summary>
    protected GameTest()
    {
        foreach (Type type in typeof(Engine).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition || type.Name.StartsWith("<") || type.IsDefined(typeof(CompilerGeneratedAttribute))) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            if (type.TypeInitializer == null) continue;
            DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
        PlayerPrefs.DeleteAll();
        File.Delete(AndroidPermissionsManager.file);
        Scenes.Register();
        Console.SetOut(output);
    }

    /// <summary>Starts on the scene when nothing runs yet, then runs the commands; returns what was printed since the last call.</summary>
    protected string Run(params string[] commands)
    {
        if (Engine.sceneName == null) Engine.LoadScene("MainMenu");
        foreach (string command in commands) Commands.Run(command);
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    /// <summary>From the main menu into the gameplay of the level, unlocked as the newest, with the first car.</summary>
    protected string ToLevel(int level, params string[] then)
    {
        PlayerPrefs.SetInt("UnlockedLevel", level);
        return Run("click Play", "click Select", "click Select") + Run(then);
    }

    /// <summary>Drives through every checkpoint of the level to the game-over screen.</summary>
    protected string Finish(int level)
    {
        string printed = ToLevel(level);
        int tasks = Find("Levels").transform.GetChild(level - 1).childCount;
        for (int task = 1; task <= tasks; task++)
            printed += Run("enter Checkpoint" + task, "wait 0.1");
        return printed;
    }

    /// <summary>The level ended on the game-over screen with this outcome.</summary>
    protected static void Ended(string outcome)
    {
        Xunit.Assert.Equal("GameOver", Scene);
        Xunit.Assert.Equal(outcome, PlayerPrefs.GetString("GameOver"));
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
    protected static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }
    protected static string Sprite(string name) { return Find(name).GetComponent<UnityEngine.UI.Image>().sprite?.name; }
    protected static string Scene { get { return Engine.sceneName; } }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
}
