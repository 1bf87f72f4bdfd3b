// Stands in for UnityEngine.Application and Screen: an Android phone, 720x1280, reachable network.
namespace UnityEngine
{
    public static class Application
    {

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return EngineHost.SystemLanguage; }
        }

        public static void OpenURL(string url)
        {
            System.Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }
    }
}
