// Stand-ins for outside code that the game's scripts call: NGUI's UILabel and UISlider, Unity UI's
// Text, the namespace UnityEngine.SceneManagement and Standard Assets' SmoothFollow camera.
// Written from their callers; not the makers' code.
using UnityEngine;

/// <summary>NGUI label: its text.</summary>
public class UILabel : MonoBehaviour
{
    public string text = "";
}

/// <summary>NGUI slider: its value, 0 to 1.</summary>
public class UISlider : MonoBehaviour
{
    public float value;
}

/// <summary>Standard Assets' camera script: keeps its camera behind and above its target.</summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10;
    public float height = 5;

    void LateUpdate()
    {
        if (target) transform.position = target.position + new Vector3(0, height, -distance);
    }
}

namespace UnityEngine.UI
{
    /// <summary>Unity UI text: its text.</summary>
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Present only so that the namespace exists for the scripts' using directive.</summary>
    internal static class SceneNamespace { }
}
