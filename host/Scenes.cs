using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PathologicalGames;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The scene data Unity would load. On SceneManager.sceneLoaded, Build runs the scene's table (Build&lt;scene&gt; in
/// Scenes.&lt;scene&gt;.cs): its root objects with their components, serialized references wired to blank placeholders
/// (a child object named after the field, a blank Sprite/TextAsset named after it), the values the scene holds, and
/// the pools' prefabs. Roots are made inactive and all activated together, so every Awake finds the whole scene.
/// </summary>
public static partial class Scenes
{
    const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly Assembly Game = typeof(GameStart).Assembly;
    static readonly List<GameObject> roots = new List<GameObject>();
    // Array/list lengths per field name, set by a scene table before it makes its objects (else see Wire).
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>();
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    static GameObject holder;
    // The locale keys the scenes give the scripts' serialized string ids (the texts are in Resources/Locale).
    static readonly Dictionary<string, string> stringIds = new Dictionary<string, string>
    {
        { "strID_jack_title", "tuto_jack_title" }, { "strID_jack_desc", "tuto_jack_desc" },
        { "strID_Airplanes_title", "tuto_tile_title" }, { "strID_Airplanes_desc", "tuto_tile_desc" },
        { "strID_toytop_title", "tuto_toytop_title" }, { "strID_toytop_desc", "tuto_toytop_desc" },
        { "strID_colorpaper_title", "tuto_colorpaper_title" }, { "strID_colorpaper_desc", "tuto_colorpaper_desc" },
        { "strID_shield_title", "tuto_shield_title" }, { "strID_shield_desc", "tuto_shield_desc" },
        { "strID_Bunny", "tuto_name_bunny" }, { "strID_Teddy", "tuto_name_teddy" }, { "strID_Button", "force_update_button" },
    };

    public static void Build(string sceneName)
    {
        roots.Clear();
        lengths.Clear();
        MethodInfo table = typeof(Scenes).GetMethod("Build" + sceneName, BindingFlags.NonPublic | BindingFlags.Static);
        if (table == null)
        {
            Debug.LogWarning("No scene table for " + sceneName);
            return;
        }
        Root("EventSystem", typeof(EventSystem));
        Camera.main.orthographicSize = Screen.height / 2f;
        Camera.main.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -10f);
        table.Invoke(null, null);
        FieldInfo active = typeof(GameObject).GetField("activeSelfFlag", BindingFlags.Instance | BindingFlags.NonPublic);
        MethodInfo refresh = typeof(GameObject).GetMethod("RefreshTree", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (GameObject r in roots) active.SetValue(r, true);
        foreach (GameObject r in roots) refresh.Invoke(r, null);
    }

    /// <summary>A root object of the scene with the given components, wired.</summary>
    static GameObject Root(string name, params Type[] types)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return Add(go, types);
    }

    /// <summary>A child object with the given components, wired.</summary>
    static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return Add(go, types);
    }

    static GameObject Add(GameObject go, Type[] types)
    {
        List<Component> added = new List<Component>();
        foreach (Type t in types) added.Add(go.AddComponent(t));
        foreach (Component c in added) Wire(c);
        return go;
    }

    /// <summary>The prefab a pool spawns under that name: an object with the given components, wired, kept under an
    /// inactive holder that outlives scene loads (made anew by each scene that uses the pool).</summary>
    static GameObject Prefab(string pool, string name, params Type[] types)
    {
        GameObject go;
        if (prefabs.TryGetValue(pool + "/" + name, out go)) UnityEngine.Object.DestroyImmediate(go);
        if (holder == null)
        {
            holder = new GameObject("Prefabs");
            holder.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(holder);
        }
        go = Child(holder, name, types);
        prefabs[pool + "/" + name] = go;
        PoolManager.Pools[pool].AddPrefab(name, go.transform);
        return go;
    }

    /// <summary>The scene's root component of that type.</summary>
    static T Get<T>() where T : Component
    {
        foreach (GameObject r in roots)
            if (r.GetComponent<T>() != null) return r.GetComponent<T>();
        return null;
    }

    static void Len(int length, params string[] fields)
    {
        foreach (string f in fields) lengths[f] = length;
    }

    /// <summary>LocaleManager with its two fonts and the embedded tables found in Resources/Locale (code.json); only
    /// English ships, so it stands in for the others.</summary>
    static void Locale()
    {
        Len(2, "fonts");
        LocaleManager locale = Root("LocaleManager", typeof(LocaleManager)).GetComponent<LocaleManager>();
        foreach (FieldInfo f in typeof(LocaleManager).GetFields(Own))
        {
            string code = f.Name.StartsWith("embededLocale_") ? f.Name.Substring(14).ToLowerInvariant() : null;
            TextAsset table = code == null ? null : Resources.Load<TextAsset>("Locale/" + (code == "kr" ? "ko" : code));
            if (code != null) f.SetValue(locale, table ?? Resources.Load<TextAsset>("Locale/en"));
        }
    }

    /// <summary>
    /// A canvas root at the screen's centre in the camera's world, one unit a pixel scaled to the camera (a camera-space
    /// canvas), so UI and board objects share one space.
    /// </summary>
    static void OnCanvas(GameObject go)
    {
        Vector3 c = Camera.main.transform.position;
        go.transform.position = new Vector3(c.x, c.y, 0f);
        go.transform.localScale = Vector3.one * (2f * Camera.main.orthographicSize / Screen.height);
    }

    /// <summary>Popups on a canvas at the screen's centre, their content under Switch, hidden until shown.</summary>
    static void Popups(params Type[] types)
    {
        foreach (Type type in types)
        {
            GameObject go = Root(type.Name, type, typeof(PopupTween), typeof(Canvas));
            OnCanvas(go);
            UnderSwitch(go, (GameObject)type.GetField("Switch").GetValue(go.GetComponent(type)));
        }
    }

    /// <summary>The object's other children moved under its Switch, which is off until the code shows it.</summary>
    static void UnderSwitch(GameObject go, GameObject sw)
    {
        foreach (Transform t in go.transform)
            if (t != sw.transform) t.SetParent(sw.transform, false);
        sw.SetActive(false);
    }

    // Fills the serialized fields a scene would have set and that are still empty.
    static void Wire(Component c)
    {
        for (Type t = c.GetType(); t.Assembly == Game; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(Own))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                Type ft = f.FieldType;
                object v = f.GetValue(c);
                Type item = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                if (item != null && !typeof(IList).IsAssignableFrom(item))
                {
                    // Lists (runtime collections) start empty (nested ones null: Unity keeps none) and arrays of assets long, unless the scene table says.
                    bool asset = !typeof(Component).IsAssignableFrom(item) && item != typeof(GameObject);
                    int n = lengths.TryGetValue(f.Name, out n) ? n : !ft.IsArray ? 0 : asset ? 64 : 5;
                    IList list = (IList)v;
                    if (ft.IsArray && (list == null || list.Count == 0)) list = Array.CreateInstance(item, n);
                    if (list == null) list = (IList)Activator.CreateInstance(ft);
                    if (typeof(UnityEngine.Object).IsAssignableFrom(item))
                    {
                        while (!ft.IsArray && list.Count < n) list.Add(null);
                        for (int i = 0; i < list.Count; i++)
                            if (list[i] as UnityEngine.Object == null) list[i] = Make(item, f.Name + i, c, false);
                    }
                    f.SetValue(c, list);
                }
                else if (typeof(UnityEngine.Object).IsAssignableFrom(ft))
                {
                    if (v as UnityEngine.Object == null) f.SetValue(c, Make(ft, f.Name, c, true));
                }
                else if (v == null && ft == typeof(AnimationCurve)) f.SetValue(c, AnimationCurve.Linear(0f, 0f, 1f, 1f));
                else if (v == null && ft == typeof(string)) f.SetValue(c, stringIds.TryGetValue(f.Name, out string id) ? id : "");
            }
        }
    }

    // A blank stand-in for what the scene would reference: for a game script, the owner's own one (single fields) or
    // the scene's object with it (a manager) or none; a blank asset; else a child object named after the field.
    static object Make(Type type, string name, Component owner, bool single)
    {
        bool component = typeof(Component).IsAssignableFrom(type);
        if (single && component && !typeof(Transform).IsAssignableFrom(type) && owner.GetComponent(type) != null) return owner.GetComponent(type);
        if (type.Assembly == Game)
        {
            foreach (GameObject r in roots)
                foreach (Component s in r.GetComponentsInChildren<Component>(true))
                    if (type.IsInstanceOfType(s)) return s;
            return null;
        }
        if (type.IsAbstract) return null;
        if (!component && type != typeof(GameObject))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
        GameObject go = new GameObject(name);
        go.transform.SetParent(owner.transform, false);
        if (type == typeof(GameObject)) return go;
        if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
        return go.AddComponent(type);
    }
}

/// <summary>Stands in for a scene's vertical layout group: keeps the children in a column, top down.</summary>
public class Column : MonoBehaviour
{
    public float step = 150f;

    void LateUpdate()
    {
        int i = 0;
        foreach (Transform t in transform) t.localPosition = new Vector3(0f, -step * i++, 0f);
    }
}
