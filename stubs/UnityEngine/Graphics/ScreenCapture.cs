// Stand-in for the engine's screen capture: nothing is drawn here, so a screenshot is a blank 1x1 PNG
// written to the file asked for.
using System;
using System.IO;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        private static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, BlankPng);
        }
    }
}
