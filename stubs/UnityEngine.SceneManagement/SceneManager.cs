// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). Scenes are not files here:
// a load, at the end of the frame, destroys every object not kept by DontDestroyOnLoad and then
// raises sceneLoaded, in which the host builds the scene's objects. Host.SetScenes names the
// build's scenes by index. Not Unity's code.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
        public int buildIndex { get; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return Engine.s_activeScene; }

        public static void LoadScene(int sceneBuildIndex)
        {
            string name = sceneBuildIndex < Engine.s_scenes.Length ? Engine.s_scenes[sceneBuildIndex] : sceneBuildIndex.ToString();
            Engine.s_pendingScene = new Scene(sceneBuildIndex, name);
        }

        public static void LoadScene(string sceneName)
        {
            Engine.s_pendingScene = new Scene(Array.IndexOf(Engine.s_scenes, sceneName), sceneName);
        }

        internal static void RaiseLoaded(Scene scene) { sceneLoaded?.Invoke(scene, LoadSceneMode.Single); }

        internal static void ClearHandlers() { sceneLoaded = null; }
    }
}
