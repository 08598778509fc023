// Stand-in for the Unity engine: the UI's slider and image.
namespace UnityEngine.UI;

public class Slider : Behaviour {
    /// <summary>
    /// Unclamped, unlike Unity.
    /// </summary>
    public float value;
}

public class Image : Behaviour {
    public Color color;
}
