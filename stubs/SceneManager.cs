// Stand-in for Unity's scene management (see UnityEngine.cs).
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Destroys the objects of the scene being left, then makes the named scene the active one.
        public static void LoadScene(string sceneName)
        {
            GameObject.All.ToList().ForEach(Object.Destroy);
            active = new Scene { name = sceneName };
        }
    }
}

namespace UnityEngine.UI { }
