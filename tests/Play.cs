// The test helper: a fresh start of the game as the program starts it, typed commands, the printed lines.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    StringWriter output = new StringWriter();

    /// <summary>Every static of the game as at the program's start, empty prefs, the scenes registered.</summary>
    protected GameTest()
    {
        foreach (Type type in typeof(Engine).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition || type.Name.StartsWith("<") || type.IsDefined(typeof(CompilerGeneratedAttribute))) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            type.TypeInitializer?.Invoke(null, null);
        }
        PlayerPrefs.DeleteAll();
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

    protected static GameObject Find(string name) { return GameObject.Find(name); }
}
