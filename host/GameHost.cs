using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does what the Unity player does for the game (loads the boot scene, runs the frame loop, feeds the
/// pointer and keys) and reads commands from standard input or a file. See README for the commands.
/// </summary>
public static class GameHost
{
    static bool hooked;
    static List<KeyValuePair<FieldInfo, object>> statics;
    static GameObject pressed;

    public static void Main(string[] args)
    {
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        Start();
        string line;
        while (!EngineLoop.QuitRequested && (line = input.ReadLine()) != null)
        {
            string output;
            try
            {
                output = Command(line);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidCastException)
            {
                output = "bad command: " + line;
            }
            if (output.Length > 0) Console.WriteLine(output);
        }
    }

    /// <summary>A fresh start of the player: empty engine, the game's static state as in a new process, the scene loaded.</summary>
    public static void Start(string scene = "GameStart")
    {
        EngineLoop.Reset();
        if (statics == null)
        {
            statics = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type t in typeof(GameStart).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, Fresh(f.GetValue(null))));
            }
        }
        foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, Fresh(s.Value));
        if (!hooked) SceneManager.sceneLoaded += (s, mode) => Scenes.Build(s.name);
        hooked = true;
        SceneManager.LoadScene(scene);
        EngineLoop.Frame();
    }

    // A new copy of a static field's first value: arrays cloned, collections and other objects made anew when they can be.
    static object Fresh(object v)
    {
        if (v is Array a) return a.Clone();
        if (v == null || v is string || v is Delegate || v.GetType().IsValueType || v.GetType().GetConstructor(Type.EmptyTypes) == null) return v;
        return Activator.CreateInstance(v.GetType());
    }

    /// <summary>Runs frames for the given game time, then while server answers are pending (at most 10 s of real time).</summary>
    public static void Run(float seconds)
    {
        for (int i = (int)Math.Ceiling(seconds / Time.Step - 0.001); i > 0; i--) EngineLoop.Frame();
        DateTime until = DateTime.UtcNow.AddSeconds(10);
        while (BestHTTP.HTTPManager.PendingRequests > 0 && DateTime.UtcNow < until)
        {
            Thread.Sleep(5);
            EngineLoop.Frame();
        }
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    /// <summary>Executes one command line and returns its output ("" when there is nothing to say).</summary>
    public static string Command(string line)
    {
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return "";
        switch (a[0])
        {
            case "wait": Run(Num(a[1])); return "";
            case "down": Pointer(a, true, "down"); return "";
            case "drag": Pointer(a, true, "enter"); return "";
            case "up": Pointer(a, false, "click"); return "";
            case "tap": Pointer(a, true, "down"); Pointer(a, false, "click"); return "";
            case "key": Key(a[1].Split('+')); return "";
            case "focus": EngineLoop.SendFocus(bool.Parse(a[1])); EngineLoop.Frame(); return "";
            case "scene": SceneManager.LoadScene(a[1]); EngineLoop.Frame(); return "";
            case "send": return Send(a);
            case "dump": return Dump(a.Length > 1 ? a[1] : "");
            case "quit": EngineLoop.Quit(); return "";
        }
        return "unknown command: " + a[0];
    }

    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // A key press for one frame; keys before the last (e.g. LeftControl+S) are held during it.
    static void Key(string[] keys)
    {
        for (int i = 0; i < keys.Length; i++)
        {
            KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), keys[i], true);
            if (i < keys.Length - 1) Input.SetKey(k, true); else Input.PressKey(k);
        }
        EngineLoop.Frame();
        for (int i = 0; i < keys.Length - 1; i++) Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), keys[i], true), false);
    }

    // Moves the pointer; a press or a release also reaches the UI object under it, as the input module would
    // (a click only on the object the press went to), then one frame runs.
    static void Pointer(string[] a, bool down, string kind)
    {
        Vector3 p = new Vector3(Num(a[1]), Num(a[2]), 0f);
        Input.SetMouse(p, down);
        GameObject hit = UiAt(p);
        if (EventSystem.current != null) EventSystem.current.pointerOverObject = hit;
        if (EventSystem.current != null && hit != null && (kind != "click" || hit == pressed))
            EventSystem.current.SendPointer(hit, kind, PointerEventData.InputButton.Left);
        if (kind == "down") pressed = hit;
        EngineLoop.Frame();
    }

    // Where an object shows on the screen, through the camera.
    static Vector3 ScreenPos(Transform t)
    {
        return Camera.main.WorldToScreenPoint(t.position);
    }

    // The topmost (last drawn) active UI handler whose rect holds the screen point.
    static GameObject UiAt(Vector3 p)
    {
        GameObject hit = null;
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null) Walk(t, p, ref hit);
        }
        return hit;
    }

    static void Walk(Transform t, Vector3 p, ref GameObject hit)
    {
        if (!t.gameObject.activeInHierarchy) return;
        Component handler = (Component)t.GetComponent<IPointerClickHandler>() ?? (Component)t.GetComponent<IPointerDownHandler>() ?? (Component)t.GetComponent<IPointerEnterHandler>();
        RectTransform r = t as RectTransform;
        if (handler != null && r != null)
        {
            Vector3 s = t.lossyScale, c = ScreenPos(t);
            float ppu = Screen.height / (2f * Camera.main.orthographicSize);
            float w = r.sizeDelta.x * Mathf.Abs(s.x) * ppu, h = r.sizeDelta.y * Mathf.Abs(s.y) * ppu;
            float x0 = c.x - r.pivot.x * w, y0 = c.y - r.pivot.y * h;
            if (p.x >= x0 && p.x <= x0 + w && p.y >= y0 && p.y <= y0 + h) hit = t.gameObject;
        }
        foreach (Transform child in t) Walk(child, p, ref hit);
    }

    // What a scene button's onClick does: calls the public METHOD (with the argument, if any) on the named active object's components.
    static string Send(string[] a)
    {
        GameObject go = GameObject.Find(a[1]);
        if (go == null) return "no active object " + a[1];
        foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != a[2] || ps.Length != a.Length - 3) continue;
                object[] args = ps.Length == 0 ? null : new object[] { Convert.ChangeType(a[3], ps[0].ParameterType, CultureInfo.InvariantCulture) };
                try
                {
                    m.Invoke(c, args);
                }
                catch (TargetInvocationException e)
                {
                    EngineLoop.Exceptions.Add(e.InnerException);
                    Console.WriteLine("[Exception] " + e.InnerException);
                }
                EngineLoop.Frame();
                return "";
            }
        }
        return "no method " + a[2] + " on " + a[1];
    }

    // The renderer's stand-in: the active objects that show something (path, screen position, texts, sprite and font names, button
    // state), or with a filter every active object whose path contains it.
    static string Dump(string filter)
    {
        StringBuilder sb = new StringBuilder();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null) DumpTree(t, t.name, filter, sb);
        }
        return sb.ToString().TrimEnd();
    }

    static void DumpTree(Transform t, string path, string filter, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;
        StringBuilder shown = new StringBuilder();
        foreach (Component c in t.GetComponents<Component>())
        {
            PropertyInfo text = c.GetType().GetProperty("text", typeof(string));
            PropertyInfo sprite = c.GetType().GetProperty("sprite", typeof(Sprite));
            if (text != null) shown.Append(" \"").Append(text.GetValue(c)).Append('"');
            if (sprite != null && sprite.GetValue(c) is Sprite sp && sp != null) shown.Append(" [").Append(sp.name).Append(']');
            if (c is Text txt && txt.font != null) shown.Append(" <").Append(txt.font.name).Append('>');
            if (c is Selectable sel) shown.Append(sel.interactable ? " (on)" : " (off)");
        }
        if (filter.Length > 0 ? path.Contains(filter) : shown.Length > 0)
        {
            Vector3 p = ScreenPos(t);
            sb.Append(path).Append(" (").Append(p.x.ToString("0.##", CultureInfo.InvariantCulture)).Append(", ")
                .Append(p.y.ToString("0.##", CultureInfo.InvariantCulture)).Append(')').Append(shown).Append('\n');
        }
        foreach (Transform child in t) DumpTree(child, path + "/" + child.name, filter, sb);
    }
}
