// Stand-in for the Unity engine's Display and TouchScreenKeyboard: the one display is the stand-in
// Screen; the on-screen keyboard is never shown.
namespace UnityEngine
{
    public class Display
    {
        private static readonly Display Main = new Display();

        public static Display main { get { return Main; } }

        public int systemWidth { get { return Screen.width; } }

        public int systemHeight { get { return Screen.height; } }
    }

    public class TouchScreenKeyboard
    {
        public static bool visible { get { return false; } }
    }
}
