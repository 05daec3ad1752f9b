/*
 * The host's part of a scene: builds the objects that the game's scenes hold, setting serialized
 * fields by reflection before the object wakes, as the engine does.
 */
using System.Reflection;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Adds the script to the object, sets its fields from name and value pairs, then wakes it.
    /// </summary>
    public static T Add<T>(GameObject gameObject, params object[] fields) where T : MonoBehaviour, new()
    {
        gameObject.SetActive(false);
        T script = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
        }
        gameObject.SetActive(true);
        return script;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// A bubble as the scene holds it: ten planes with renderers and colliders and a text object
    /// below it, and an appear and a disappear sound beside it.
    /// </summary>
    internal static SpeechBubble Bubble()
    {
        GameObject root = new GameObject("SpeechBubble");
        Transform[] planes = new Transform[10];
        for (int i = 0; i < planes.Length; i++)
        {
            planes[i] = Child(root, "Plane" + i).transform;
            planes[i].gameObject.AddComponent<Renderer>();
            planes[i].gameObject.AddComponent<Collider>();
        }
        GameObject text = Child(root, "Text");
        text.AddComponent<Renderer>();
        return Add<SpeechBubble>(root,
            "_textMesh", text.AddComponent<TextMesh>(),
            "_configText", text.AddComponent<ConfigText>(),
            "_planes", planes,
            "_appearSound", new[] { new GameObject("Appear").AddComponent<AudioSource>() },
            "_disappearSound", new[] { new GameObject("Disappear").AddComponent<AudioSource>() });
    }
}
