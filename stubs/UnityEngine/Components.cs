// Stand-in for the Unity engine: placeholders for the components and assets the scripts use.
using System;

namespace UnityEngine;

public class Sprite : Object { }

public class Texture2D : Object { }

public class RuntimeAnimatorController : Object { }

public class Light : Behaviour {
    public float intensity;
}

public class SpriteRenderer : Behaviour {
    public Sprite sprite;
}

public class Animator : Behaviour {
    public RuntimeAnimatorController runtimeAnimatorController;
}

public class Rigidbody2D : Component {
    public bool isKinematic;
    public float gravityScale = 1;
    public Vector3 velocity;
}

// A box of the given size around the object's position; z is ignored.
public class Collider2D : Behaviour {
    public Vector3 size = new Vector3(1, 1, 0);
}

// The speaker's stand-in.
public class AudioSource : Behaviour {
    /// <summary>
    /// Prints the source's name, where Unity plays its clip.
    /// </summary>
    public void Play() => Console.WriteLine("play " + name);
}

public class GUIText : Behaviour {
    public string text;
}

public class GUITexture : Behaviour {
    public Texture2D texture;
}
