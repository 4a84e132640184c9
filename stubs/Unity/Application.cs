// Stand-in for Unity's Application and NetworkReachability: the host sets the reachability, a loaded scene is
// reported, and Quit tells the host to stop.
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName;
        public static event System.Action quitting;

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            System.Console.WriteLine("[engine] loading scene " + name);
        }

        public static void Quit()
        {
            if (quitting != null)
            {
                quitting();
            }
        }
    }
}
