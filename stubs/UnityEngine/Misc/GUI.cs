// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout), used by debug tools from OnGUI:
// nothing is drawn and no control is ever pressed; a text field returns its text unchanged.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) { }

        public static bool Button(Rect position, string text) { return false; }

        public static string TextField(Rect position, string text) { return text; }
    }

    public static class GUILayout
    {
        public static bool Button(string text) { return false; }
    }
}
