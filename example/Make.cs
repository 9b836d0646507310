using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Makes scene objects in code, as the editor would from a scene file. Screen and canvas points are the
/// same: a full-screen canvas has its centre at (960, 540) and is 1920x1080. Art, sound and video are
/// blank placeholders of a set size or length.
/// </summary>
public static class Make
{
    public static GameObject Object(string name, Transform parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>What every scene holds: a camera and an EventSystem.</summary>
    public static void CameraAndEventSystem()
    {
        Object("Main Camera").AddComponent<Camera>();
        Object("EventSystem").AddComponent<EventSystem>();
    }

    public static RectTransform Rect(string name, Transform parent, Vector2 position, Vector2 size)
    {
        var rt = Object(name, parent, position).AddComponent<RectTransform>();
        rt.sizeDelta = size;
        return rt;
    }

    public static T UI<T>(string name, Transform parent, Vector2 position, Vector2 size) where T : Component =>
        Rect(name, parent, position, size).gameObject.AddComponent<T>();

    public static Canvas Canvas(string name)
    {
        var canvas = UI<Canvas>(name, null, new Vector2(960, 540), new Vector2(1920, 1080));
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        return canvas;
    }

    public static Image FullScreen(string name, Transform canvas, Color color, bool raycastTarget)
    {
        var image = UI<Image>(name, canvas, Vector2.zero, new Vector2(1920, 1080));
        image.color = color;
        image.raycastTarget = raycastTarget;
        return image;
    }

    public static Button Button(string name, Transform parent, Vector2 position, UnityAction onClick)
    {
        var button = UI<Image>(name, parent, position, new Vector2(300, 80)).gameObject.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    public static AudioClip Clip(string name, float seconds = 0.5f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    public static Sprite Sprite(string name, int width, int height) =>
        UnityEngine.Sprite.Create(new Texture2D(width, height) { name = name }, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));

    public static Vector2 ScreenPoint(Component c) => c.transform.position;
}
