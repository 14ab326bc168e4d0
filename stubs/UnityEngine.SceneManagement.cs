// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): at the end of the frame every object is
// destroyed and the scene is built again by the HOST builder (the example and the tests set it to Scenes.Load).
using System;

namespace UnityEngine.SceneManagement;
public static class SceneManager
{
    public static Action<int> builder;
    static int pending = -1;

    public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    internal static void Apply()
    {
        if (pending >= 0)
        {
            int index = pending;
            pending = -1;
            foreach (GameObject g in PlayerLoop.objects.ToArray())
            {
                g.Kill();
            }
            Object.doomed.Clear();
            builder(index);
        }
    }
}
