// Stand-in for Unity's ad service: it shows no ad, it only remembers what the game asked of it.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported, initialized;
        public static int shown;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static void Show()
        {
            shown++;
        }
    }
}
