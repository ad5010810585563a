// Stand-in for Unity's UI and scene modules.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static AsyncOperation loading;

        public static AsyncOperation LoadSceneAsync(string sceneName) => loading = new AsyncOperation { sceneName = sceneName };

        internal static void Advance()
        {
            // Progress rises a quarter per frame and reaches 1 on the fourth frame; Unity's
            // progress follows actual loading.
            if (loading != null && (loading.progress = Math.Min(1, loading.progress + 0.25f)) == 1)
            {
                Console.WriteLine("Scene loaded: " + loading.sceneName);
                loading = null;
            }
        }
    }
}
