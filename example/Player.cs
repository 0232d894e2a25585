/*
 * Steps a built scene one fixed frame at a time and turns text commands into taps, pointer moves
 * and reflective method calls. Load resets time and preferences, builds the scene through
 * Scenes.Build and plays its first frame. Every input method then ends in Frame, so each command
 * leaves the scene at least one frame further on. Build and Frame share two static fields: Build
 * stores the scene's after-first-frame action and marks a load, and Frame consumes both. Run
 * parses one command line, dispatches it and turns exceptions into error strings, while Show and
 * Inspect only read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // Plays a scene as the engine would: loads it, steps frames, and feeds it taps, pointer moves and messages.
    public static class Player
    {
        /// <summary>
        /// Seconds of game time per frame; Wait turns seconds into frames with it, e.g. 1 second at
        /// 0.05 gives 20 frames.
        /// </summary>
        public static float FrameSeconds = 0.05f;

        /// <summary>
        /// Written by Build and run by Frame only after the first frame of the scene that set it.
        /// </summary>
        static Action afterFirstFrame;
        /// <summary>
        /// True from a Build until the next Frame starts, so Frame can tell a scene's first frame.
        /// </summary>
        static bool loaded;

        public static void Load(string scene, params string[] keyValues)
        {
            // Clears what an earlier run left: the scene, any paused or scaled time, and every
            // saved preference, so each Load starts the same way.
            EngineHost.UnloadScene();
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            foreach (var keyValue in keyValues)
            {
                // A value that holds '=' itself splits into three parts and is rejected.
                var parts = keyValue.Split('=');
                if (parts.Length != 2)
                {
                    throw new ArgumentException("expected KEY=VALUE, got " + keyValue);
                }
                // Whole numbers are stored as ints, anything else as floats, e.g. Coins=5 stores
                // int 5 and Speed=1.5 stores float 1.5; text that is neither makes Num throw.
                if (int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
                {
                    PlayerPrefs.SetInt(parts[0], i);
                }
                else
                {
                    PlayerPrefs.SetFloat(parts[0], Num(parts[1]));
                }
            }
            // The loader given to EngineHost maps index 0 to the shop scene and any other index
            // back to the scene this Load was called with.
            EngineHost.SceneLoader = n => Build(n == 0 ? "shop" : scene);
            Build(scene);
            // The first frame runs before Load returns, so the scene's after-first-frame action
            // has already run when the first command arrives.
            Frame();
        }

        static void Build(string scene)
        {
            afterFirstFrame = Scenes.Build(scene);
            loaded = true;
        }

        // One frame; after the first frame of a freshly built scene, runs that scene's after-first-frame action.
        static void Frame()
        {
            // Both fields are read and the flag is cleared before stepping, because a scene loaded
            // during Step calls Build and sets them anew.
            bool first = loaded;
            var after = afterFirstFrame;
            loaded = false;
            EngineHost.Step(FrameSeconds);
            if (first)
            {
                // Only the action captured before the step runs here, never one from a scene built
                // during this frame.
                after?.Invoke();
            }
            // A scene loaded at the end of this frame plays its first frame at once, as Load does.
            if (loaded)
            {
                // The new scene's first frame, which also runs its own after-first-frame action.
                Frame();
            }
        }

        public static void Wait(float seconds)
        {
            // Rounds up, with a small margin so float error adds no frame: 0.1 / 0.05 may land a
            // hair above 2 and still gives 2 frames, while 0.12 gives 2.4 and so 3 frames. Zero or
            // negative seconds play no frame.
            for (int i = (int)Math.Ceiling(seconds / FrameSeconds - 0.001f); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Press(string name)
        {
            // Takes the first interactable Button among active objects of that name, so a button
            // that is switched off or sits under an inactive parent counts as missing. The
            // listeners are invoked directly, with no pointer event.
            var button = Active(name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.interactable);
            if (button == null)
            {
                throw new ArgumentException("no active button " + name);
            }
            button.onClick.Invoke();
            Frame();
        }

        /// <summary>
        /// Press and release each get a frame of their own, so scripts see the button down and then
        /// up in separate frames.
        /// </summary>
        public static void Click(float x, float y)
        {
            EngineHost.PressMouse(new Vector2(x, y));
            Frame();
            EngineHost.ReleaseMouse();
            Frame();
        }

        public static void Swipe(float x, float y, float dy)
        {
            // Three frames: press at (x, y), move to (x, y + dy), release there.
            EngineHost.PressMouse(new Vector2(x, y));
            Frame();
            EngineHost.MoveMouse(new Vector2(x, y + dy));
            Frame();
            EngineHost.ReleaseMouse();
            Frame();
        }

        public static void Move(float x, float y)
        {
            EngineHost.MoveMouse(new Vector2(x, y));
            Frame();
        }

        // Calls method on every component of the object that has it, as a native message or an animation event does.
        public static void Send(string name, string method, string arg = null)
        {
            var go = Active(name).FirstOrDefault() ?? throw new ArgumentException("no active object " + name);
            int calls = 0;
            foreach (var component in Components(go))
            {
                // Public and non-public instance methods alike; a type with overloads of that name
                // makes GetMethod throw AmbiguousMatchException, which Run reports as an error.
                var m = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (m == null)
                {
                    continue;
                }
                var ps = m.GetParameters();
                // arg is parsed to the first parameter's type. With no arg, a string parameter
                // gets null and an int parameter fails in Parse with "expected Int32, got
                // nothing".
                var args = ps.Length == 0 ? new object[0] : new[] { Parse(arg, ps[0].ParameterType) };
                m.Invoke(component, args);
                calls++;
            }
            // When no component has the method no frame is played; the error is thrown first.
            if (calls == 0)
            {
                throw new ArgumentException("no method " + method + " on " + name);
            }
            Frame();
        }

        /// <summary>
        /// Lists active objects in EngineHost.Objects order: an enabled Text gives a text line, a
        /// Button a button line, marked (off) when not interactable. An object with both gives two
        /// lines, and an empty list gives an empty string.
        /// </summary>
        public static string Show()
        {
            var lines = new StringBuilder();
            foreach (var go in EngineHost.Objects.Where(o => o.activeInHierarchy))
            {
                var text = go.GetComponent<Text>();
                if (text != null && text.enabled)
                {
                    lines.AppendLine("text " + go.name + ": " + text.text);
                }
                var button = go.GetComponent<Button>();
                if (button != null)
                {
                    lines.AppendLine("button " + go.name + (button.interactable ? "" : " (off)"));
                }
            }
            return lines.ToString().TrimEnd();
        }

        public static string Inspect(string name)
        {
            // Matches by name alone, so unlike Press and Send it also finds inactive objects.
            var go = EngineHost.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
            var lines = new StringBuilder(name + " active=" + go.activeSelf + " position=" + Value(go.transform.position));
            // Only components from the assembly named Game are listed, and of each only the public
            // fields and readable, non-indexed properties declared in that assembly, so members
            // inherited from engine base classes are left out.
            foreach (var component in Components(go).Where(c => c.GetType().Assembly.GetName().Name == "Game"))
            {
                var type = component.GetType();
                foreach (var member in type.GetMembers(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (member.DeclaringType.Assembly != type.Assembly)
                    {
                        continue;
                    }
                    object value;
                    if (member is FieldInfo f)
                    {
                        value = f.GetValue(component);
                    }
                    else if (member is PropertyInfo p && p.CanRead && p.GetIndexParameters().Length == 0)
                    {
                        // A getter that throws shows the inner exception's type name and the
                        // listing goes on.
                        try { value = p.GetValue(component); }
                        catch (TargetInvocationException e) { value = e.InnerException.GetType().Name; }
                    }
                    else
                    {
                        continue;
                    }
                    lines.Append("\n  " + type.Name + "." + member.Name + " = " + Value(value));
                }
            }
            return lines.ToString();
        }

        public static string Run(string line)
        {
            // Words split on spaces only. rest is the line after the first word, so press and
            // inspect take names with spaces, e.g. "press Main Menu" presses "Main Menu".
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
            {
                return "";
            }
            var rest = line.Trim().Substring(w[0].Length).Trim();
            // Arg(i) parses word i; "click 10" without a y throws here, and the catch turns that
            // into an error line.
            float Arg(int i) => i < w.Length ? Num(w[i]) : throw new ArgumentException("missing number in: " + line);
            try
            {
                switch (w[0])
                {
                    case "wait": Wait(Arg(1)); return "";
                    case "press": Press(rest); return "";
                    case "click": Click(Arg(1), Arg(2)); return "";
                    case "swipe": Swipe(Arg(1), Arg(2), Arg(3)); return "";
                    case "move": Move(Arg(1), Arg(2)); return "";
                    case "send":
                        if (w.Length < 3)
                        {
                            return "error: usage: send NAME METHOD [ARG]";
                        }
                        // Words after the method are rejoined with single spaces into one
                        // argument, so runs of spaces inside it become one.
                        Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                        return "";
                    case "show": return Show();
                    case "inspect": return Inspect(rest);
                    default: return "error: unknown command " + w[0] + " (wait, press, click, swipe, move, send, show, inspect)";
                }
            }
            catch (Exception e)
            {
                // A script's exception is reported and play goes on, as the engine does.
                var inner = e is TargetInvocationException t ? t.InnerException : e;
                // Reflection wraps a called method's own exception in TargetInvocationException,
                // so the inner one is reported. An ArgumentException shows its message alone and
                // any other exception its type too, e.g. "error: NullReferenceException: ...".
                return "error: " + (inner is ArgumentException ? inner.Message : inner.GetType().Name + ": " + inner.Message);
            }
        }

        static IEnumerable<GameObject> Active(string name)
        {
            return EngineHost.Objects.Where(o => o.activeInHierarchy && o.name == name);
        }

        // Every component on the object itself.
        static Component[] Components(GameObject go)
        {
            // The search spans every loaded component, those on inactive objects and disabled ones
            // included, then keeps the ones whose gameObject is go.
            return Resources.FindObjectsOfTypeAll<Component>().Where(c => c.gameObject == go).ToArray();
        }

        static float Num(string s)
        {
            // Invariant culture, so "1.5" parses the same on any machine and "1,5" is rejected.
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : throw new ArgumentException("not a number: " + s);
        }

        static object Parse(string arg, Type type)
        {
            try
            {
                // A string parameter receives arg unchanged, null included.
                return type == typeof(string) ? arg : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new ArgumentException("expected " + type.Name + ", got " + (arg ?? "nothing"));
            }
        }

        // Short form: objects by name, collections by count, numbers in the invariant culture.
        static string Value(object value)
        {
            switch (value)
            {
                case null: return "null";
                // Unity's overloaded == makes a destroyed object compare equal to null, so it
                // prints null and not its name.
                case UnityEngine.Object o: return o == null ? "null" : o.name;
                case string s: return "\"" + s + "\"";
                case Vector3 v: return "(" + Value(v.x) + ", " + Value(v.y) + ", " + Value(v.z) + ")";
                // Floats are matched before IFormattable, so 1.23456f prints 1.235 and 2f prints
                // 2.
                case float x: return x.ToString("0.###", CultureInfo.InvariantCulture);
                // A list or array prints only its count, e.g. a three-element array gives [3].
                case ICollection c: return "[" + c.Count + "]";
                case IFormattable x: return x.ToString(null, CultureInfo.InvariantCulture);
                default:
                    var text = value.ToString();
                    // Long texts are cut to their first 60 characters, followed by "...".
                    return text.Length > 60 ? text.Substring(0, 60) + "..." : text;
            }
        }
    }
}
