// The host: boots the Loading scene, then runs one command a line from standard input, doing the
// engine's part (frames, scenes, taps, keys, the microphone). PlayerPrefs are kept in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program {
    public static void Main (string[] args) {
        // Prefs are read before any scene is built, so scripts see saved values from their first
        // Awake; they are written back only once standard input ends.
        PlayerPrefs.Load (args.Length > 0 ? args[0] : "playerprefs.txt");
        Scenes.Register ();
        Engine.LoadScene ("Loading");
        string line;
        while ((line = Console.ReadLine ()) != null) {
            try {
                // Repeated spaces give no empty words, and a blank line gives an empty array,
                // which Run treats as the empty command. A missing argument throws an index error,
                // which is reported below while the loop goes on.
                Run (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
            } catch (Exception e) {
                // Calls made through reflection wrap the script's exception, so the inner one
                // carries the script's own message.
                Console.Error.WriteLine ("error: " + (e.InnerException ?? e).Message);
            }
        }
        PlayerPrefs.Save ();
    }

    static float Number (string word) {
        return float.Parse (word, CultureInfo.InvariantCulture);
    }

    static void Run (string[] words) {
        switch (words.Length == 0 ? "" : words[0]) {
        case "":
            break;
        case "frames":
            // Each frame is 1/60 s of game time, so "frames 60" advances one second at timeScale
            // 1.
            Engine.Frames (int.Parse (words[1]));
            break;
        case "scene":
            Engine.LoadScene (words[1]);
            break;
        case "call":
            Call (words);
            break;
        case "tap":
            // The tap is queued and one frame runs so that Update can see it; Engine.Frame clears
            // input at its end, so a tap lasts exactly that frame.
            Input.Tap (Number (words[1]), Number (words[2]));
            Engine.Frame ();
            break;
        case "key":
            Input.Key (words[1]);
            Engine.Frame ();
            break;
        case "mic":
            // The level stays until the next mic command, and no frame is run.
            Engine.MicLevel = Number (words[1]);
            break;
        case "show":
            Show ();
            break;
        default:
            Console.Error.WriteLine ("unknown command: " + words[0]);
            break;
        }
    }

    // What a button, a tap on a collider or an inspector event does: OBJECT COMPONENT.METHOD [ARGS].
    static void Call (string[] words) {
        // The second word is split on dots and only its first piece is looked up as a type, so a
        // type inside a namespace cannot be named.
        string[] names = words[2].Split ('.');
        Type type = typeof (PlayerManager).Assembly.GetType (names[0]);
        GameObject target = GameObject.Find (words[1]);
        // The object must be active, since GameObject.Find skips inactive ones.
        if (target == null || type == null || target.GetComponent (type) == null) {
            Console.Error.WriteLine ("no " + words[2] + " on an active " + words[1]);
            return;
        }
        MethodInfo method = type.GetMethod (names[1]);
        ParameterInfo[] parameters = method.GetParameters ();
        object[] values = new object[parameters.Length];
        int next = 3;
        // Words are used left to right: a Vector3 parameter takes three, any other parameter takes
        // one. For a method taking (Vector3, bool), "call A B.M 1 2 3 true" passes (1, 2, 3) and
        // true.
        for (int i = 0; i < parameters.Length; i++) {
            Type kind = parameters[i].ParameterType;
            // Once the words run out, each remaining parameter gets its declared default.
            if (next >= words.Length) {
                values[i] = parameters[i].DefaultValue;
            } else if (kind == typeof (Vector3)) {
                values[i] = new Vector3 (Number (words[next]), Number (words[next + 1]), Number (words[next + 2]));
                next += 3;
            } else {
                // Conversion uses the invariant culture, so decimals are written with a point.
                values[i] = Convert.ChangeType (words[next++], kind, CultureInfo.InvariantCulture);
            }
        }
        method.Invoke (target.GetComponent (type), values);
    }

    static void Show () {
        // Prints one line per active object in creation order, adding only what differs from a
        // plain object and the widget and animation readouts.
        foreach (GameObject g in Engine.objects) {
            if (!g.activeInHierarchy) {
                continue;
            }
            List<string> parts = new List<string> { g.name + " " + g.transform.position };
            // The angle is rounded before the modulo, so 359.7 degrees gives 360 % 360 = 0 and no
            // heading is printed.
            int heading = (int)Math.Round (g.transform.eulerAngles.y) % 360;
            if (heading != 0) parts.Add ("heading " + heading);
            if (g.transform.localScale != Vector3.one) parts.Add ("scale " + g.transform.localScale);
            foreach (Component c in g.components) {
                if (c is UILabel) parts.Add ("label '" + ((UILabel)c).text + "'");
                if (c is UISlider) parts.Add ("slider " + ((UISlider)c).value.ToString (CultureInfo.InvariantCulture));
                if (c is UIButton && ((UIButton)c).normalSprite != null) parts.Add ("sprite " + ((UIButton)c).normalSprite);
                if (c is UISprite) parts.Add ("alpha " + ((UISprite)c).alpha.ToString ("0.00", CultureInfo.InvariantCulture));
                if (c is Renderer && ((Renderer)c).material != null) parts.Add ("material " + ((Renderer)c).material.name);
                if (c is Animator) parts.Add ("state " + ((Animator)c).state);
            }
            Console.WriteLine (string.Join (", ", parts));
        }
    }
}
