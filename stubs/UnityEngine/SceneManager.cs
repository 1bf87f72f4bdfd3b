// Stands in for UnityEngine.SceneManagement: LoadScene(Async) by build index runs the builder the host
// registered (EngineHost.RegisterScene) at the start of the next frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            LoadSceneAsync(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_onDone = () => EngineHost.LoadSceneNow(sceneBuildIndex);
            return op;
        }

    }
}
