// Stand-in for the Unity engine: Object, Component, GameObject, Transform and MonoBehaviour.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

    public static void Destroy(Object obj, float t = 0f) {
        Engine.doomed.Add((obj, Engine.now + t));
    }

    public static void DontDestroyOnLoad(Object target) {
        ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
    }

    public static T[] FindObjectsOfType<T>() where T : Component {
        return Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    // Clones the object with its children and components; fields that pointed into the original point at the clone.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        var map = new Dictionary<Object, Object>();
        GameObject clone = Clone(original, map);
        foreach (Object part in map.Values) {
            foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                if (field.GetValue(part) is Object old && map.TryGetValue(old, out Object mine))
                    field.SetValue(part, mine);
            }
        }
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        return clone;
    }

    static GameObject Clone(GameObject original, Dictionary<Object, Object> map) {
        var clone = new GameObject(original.name) { tag = original.tag };
        clone.SetActive(original.activeSelf);
        clone.transform.position = original.transform.position;
        clone.transform.rotation = original.transform.rotation;
        map[original] = clone;
        map[original.transform] = clone.transform;
        foreach (Component part in original.components) {
            var copy = (Component)part.MemberwiseClone();
            map[part] = copy;
            clone.Attach(copy);
        }
        foreach (Transform child in original.transform.children)
            Clone(child.gameObject, map).transform.SetParent(clone.transform);
        return clone;
    }
}

public class Component : Object {
    public GameObject gameObject;

    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public Collider2D collider2D => gameObject.GetComponent<Collider2D>();
    public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, steps = routine });
}

public class GameObject : Object {
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new List<Component>();
    internal bool kept;
    bool active = true;

    // Joins the running scene.
    public GameObject(string name) {
        this.name = name;
        transform = new Transform { gameObject = this, name = name };
        Engine.objects.Add(this);
    }

    public GameObject gameObject => this;
    public bool activeSelf => active;

    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    internal Component Attach(Component part) {
        part.gameObject = this;
        components.Add(part);
        if (part is MonoBehaviour behaviour)
            Engine.fresh.Add(behaviour);
        return part;
    }

    // For the host: a prefab is a template kept out of the scene.
    public void KeepOutOfScene() {
        Engine.objects.Remove(this);
        foreach (Transform child in transform.children)
            child.gameObject.KeepOutOfScene();
    }
}

// One position and one rotation: the local names are the same values, with no parent maths.
public class Transform : Component {
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    internal Transform parent;
    internal List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get => position; set => position = value; }
    public Quaternion localRotation { get => rotation; set => rotation = value; }

    public Transform GetChild(int index) => children[index];

    /// <summary>
    /// Unlike Unity, the transform is not taken out of an old parent's children, and a null parent
    /// throws instead of making the transform a root.
    /// </summary>
    public void SetParent(Transform parent) {
        this.parent = parent;
        parent.children.Add(this);
    }
}
