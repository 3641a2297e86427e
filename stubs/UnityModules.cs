// Stand-in for Unity's events, UI, audio, scene management and TextMeshPro modules: only the members the
// project's scripts call. Nothing is drawn; a scene load only clears the objects the scene held.
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class RawImage : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Unused; keeps the namespace that the scripts import.</summary>
    public class AudioMixer : Object { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Removes every object whose root was not kept by DontDestroyOnLoad.</summary>
        public static void LoadScene(string sceneName)
        {
            GameObject.all.RemoveAll(g => !g.transform.root.gameObject.kept);
            active = sceneName;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }
}
