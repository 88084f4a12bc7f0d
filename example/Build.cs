using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers that the scene builders use to make objects the way a scene file would hold them.
/// Art is blank: textures, sprites and clips are named placeholders.
/// </summary>
public static class Build
{
    public static AnimationClip idleClip, hoverClip, clickClip;
    public static AudioClip clickSound;

    public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// A UI object: it carries a RectTransform, as everything on a canvas does.
    /// </summary>
    public static GameObject Ui(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<RectTransform>();
        return go;
    }

    public static Text Txt(string name, Transform parent, string text = "", float x = 0, float y = 0)
    {
        Text t = Ui(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static RawImage Raw(string name, Transform parent, float x = 0, float y = 0)
    {
        return Ui(name, parent, x, y).AddComponent<RawImage>();
    }

    /// <summary>
    /// A button wired as the scenes wire them: a Button whose onClick holds the calls, wrapped by a
    /// ButtonControl that plays the hover and click clips and fires the Button after its delay.
    /// </summary>
    public static Button Btn(string name, Transform parent, float x, float y, bool wrap, params UnityAction[] calls)
    {
        GameObject go = Ui(name, parent, x, y);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        foreach (UnityAction call in calls)
        {
            button.onClick.AddListener(call);
        }
        ButtonControl control = go.AddComponent<ButtonControl>();
        control.idleAnim = idleClip;
        control.hoverOverAnim = hoverClip;
        control.clickAnim = clickClip;
        control.clip = clickSound;
        control.createParent = wrap;
        return button;
    }

    public static Texture Tex(string name)
    {
        return new Texture { name = name };
    }

    public static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, Mathf.RoundToInt(seconds * 1000), 1, 1000, false);
    }

    public static AnimationClip AnimClip(string name, float seconds)
    {
        return new AnimationClip { name = name, length = seconds };
    }
}
