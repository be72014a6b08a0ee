// Stand-in for the Unity engine's UI, navigation and scene modules: only the members that the
// scripts and the start call, written from those callers.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) => this.text = text;
        }

        public List<OptionData> options = new List<OptionData>();
        /// <summary>The index of the chosen option.</summary>
        public int value;
        public Text captionText;

        /// <summary>Shows the option at value, kept within the list, in captionText.</summary>
        public void RefreshShownValue()
        {
            captionText.text = options.Count == 0 ? "" : options[Math.Clamp(value, 0, options.Count - 1)].text;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>The frame loop walks its object straight to the destination at speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        internal bool hasDestination;
        public float speed = 3.5f;

        public Vector3 destination
        {
            get => hasDestination ? target : transform.position;
            set
            {
                target = value;
                hasDestination = true;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };

        /// <summary>The scene is destroyed and built anew at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Engine.loading = sceneBuildIndex;
    }
}
