// Stand-in for NGUI: widgets, labels, sprites, buttons, event delegates, NGUITools, UICamera.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
    public Color color = Color.white;
    public int depth;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget {
    public string text;
}

public class UISprite : UIWidget {
    public string spriteName;
}

public class UIButton : MonoBehaviour {
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class EventDelegate {
    public delegate void Callback();
    Callback MyCallback;

    public EventDelegate(Callback call) {
        MyCallback = call;
    }

    public void Execute() {
        MyCallback();
    }

    public static void Set(List<EventDelegate> list, Callback call) {
        list.Clear();
        Add(list, call);
    }

    public static void Add(List<EventDelegate> list, Callback call) {
        list.Add(new EventDelegate(call));
    }

    // a copy: a callback may change the list
    public static void Execute(List<EventDelegate> list) {
        foreach(EventDelegate d in list.ToArray()) d.Execute();
    }
}

public static class NGUITools {
    /// <summary>
    /// NGUI's AddChild also gives the copy the parent's layer; this stub does not.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab) {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static T AddMissingComponent<T>(GameObject go) where T : Component, new() {
        T c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }
}

/// <summary>
/// A plain field that stays as set; NGUI works it out from what the pointer is over.
/// </summary>
public static class UICamera {
    public static bool isOverUI;
}
