// Part of the plain stand-in for the Unity engine (see Engine.cs).
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Only records the name, where Unity replaces the open scene's objects.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.Record($"LoadScene {sceneName}");

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.UI
{
    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? target;
        public Vector3 destination { get => target ?? transform.position; set => target = value; }

        // Straight there: there is no navmesh.
        void Update()
        {
            if (target is not Vector3 to || to == transform.position) return;
            transform.position += (to - transform.position) * MathF.Min(1, speed * Time.deltaTime / Vector3.Distance(transform.position, to));
        }
    }
}
