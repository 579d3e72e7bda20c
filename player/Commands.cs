// The host's input: one typed command a line, each ending with one frame (see the README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class Commands
{
    /// <summary>
    /// Splits the line at its first space into a command and its argument, so "click Play" passes
    /// "Play" to Press. Every recognized command ends with one Engine.Frame. An unknown command or
    /// a failed when-clause prints a message and returns with no frame.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click": Press(arg, true, go => go.GetComponent<Button>()?.onClick); break;
            case "down": Press(arg, true, go => Pointer(go, EventTriggerType.PointerDown)); break;
            case "up": Press(arg, false, go => Pointer(go, EventTriggerType.PointerUp)); break;
            // Only escape is accepted. Any other key falls to the unknown-command default, as does
            // a wait whose argument does not parse.
            case "key" when arg == "escape": Engine.keyUp = KeyCode.Escape; break;
            case "tap": Engine.mouseDown = true; break;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // The loop runs one frame fewer than the rounded count, because the frame at the
                // end of Run makes up the last one. With a frameStep of 0.25, "wait 1" rounds to
                // 4: three frames here plus the closing one. A wait under one and a half steps
                // runs only the closing frame.
                for (int i = 1; i < Math.Round(seconds / Engine.frameStep); i++) Engine.Frame();
                break;
            case "enter": Touch(arg, "OnTriggerEnter"); break;
            case "leave": Touch(arg, "OnTriggerExit"); break;
            case "hit": Touch(arg, "OnCollisionEnter"); break;
            case "link":
                TextPic text = UnityEngine.Object.FindObjectOfType<TextPic>();
                // Without a TextPic only a message is printed, but the break still lets Run
                // advance one frame.
                if (text == null) Console.WriteLine("no link text");
                else Call(() => text.onHrefClick.Invoke(arg));
                break;
            case "gui": Engine.guiPressed = arg; break;
            case "look": Look(); break;
            case "prefs":
                foreach (var pref in PlayerPrefs.All.OrderBy(p => p.Key)) Console.WriteLine("  " + pref.Key + " = " + pref.Value);
                break;
            default: Console.WriteLine("unknown command: " + line); return;
        }
        Engine.Frame();
    }

    static UnityEvent Pointer(GameObject go, EventTriggerType type)
    {
        // Returns null when the object has no EventTrigger, which Press then reports as no button.
        return go.GetComponent<EventTrigger>()?.triggers.Find(t => t.eventID == type).callback;
    }

    /// <summary>A touch on an active button: a frame with the touch down, then its handlers if it is
    /// still there.</summary>
    static void Press(string name, bool touch, Func<GameObject, UnityEvent> handlers)
    {
        // GameObject.Find only returns active objects, so a button that is hidden, or under a
        // hidden parent, prints no button.
        GameObject go = GameObject.Find(name);
        UnityEvent calls = go == null ? null : handlers(go);
        if (calls == null)
        {
            Console.WriteLine("no button " + name);
            return;
        }
        // Click and down first hold the touch down for one frame. Handlers of that frame may hide
        // or destroy the button, and the activeInHierarchy check then skips the call. Up passes
        // false and calls at once.
        if (touch)
        {
            Engine.mouseDown = true;
            Engine.Frame();
        }
        if (go.activeInHierarchy) Call(calls.Invoke);
    }

    /// <summary>The player's car and NAME touch: both get the message.</summary>
    static void Touch(string name, string message)
    {
        // FindWithTag gives the first active object tagged car, so when several cars are active
        // only that one is touched.
        GameObject car = GameObject.FindWithTag("car"), other = GameObject.Find(name);
        Collider carCollider = car?.GetComponent<Collider>(), otherCollider = other?.GetComponent<Collider>();
        if (carCollider == null || otherCollider == null)
        {
            Console.WriteLine("no collider " + name);
            return;
        }
        // Collision messages get a Collision made from the other object, while trigger messages
        // get the other object's Collider. The car receives its message before the other object.
        bool collision = message == "OnCollisionEnter";
        car.SendMessage(message, collision ? new Collision(other) : otherCollider);
        other.SendMessage(message, collision ? new Collision(car) : carCollider);
    }

    /// <summary>
    /// An exception from a handler goes to Engine.Report instead of leaving Run, so the command's
    /// closing frame still runs.
    /// </summary>
    static void Call(Action handlers)
    {
        try { handlers(); }
        catch (Exception e) { Engine.Report(e); }
    }

    static void Look()
    {
        Console.WriteLine("scene " + Engine.sceneName);
        foreach (GameObject go in Engine.objects)
        {
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            // Only active objects with a Text or an Image are listed, indented two spaces per
            // level: a root object at depth 1 gets two spaces, its child four.
            if (!go.activeInHierarchy || (text == null && image == null)) continue;
            int depth = 1;
            for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
            Console.WriteLine(new string(' ', 2 * depth) + go.name + (button != null ? " [button]" : "") + (go.GetComponent<EventTrigger>() != null ? " [hold]" : "") + (text != null ? " \"" + text.text + "\"" : "")
                + (image != null && image.sprite != null ? " sprite " + image.sprite.name : ""));
        }
        foreach (GameObject car in GameObject.FindGameObjectsWithTag("car"))
            Console.WriteLine("  " + car.name + " [car] turned " + (((int)Math.Round(car.transform.eulerAngles.y) % 360 + 360) % 360));
        VehicleCamera view = UnityEngine.Object.FindObjectOfType<VehicleCamera>();
        if (view != null && view.target != null) Console.WriteLine("  camera on " + view.target.name);
        Arrow arrow = UnityEngine.Object.FindObjectOfType<Arrow>();
        if (arrow != null && arrow.objectToLookAt != null) Console.WriteLine("  arrow to " + arrow.objectToLookAt.name);
        foreach (string shown in Engine.guiShown) Console.WriteLine("  gui " + shown);
    }
}
