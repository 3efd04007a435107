// Stand-in for the Unity engine's SystemInfo: a plain Android phone with no graphics device (nothing is
// drawn). deviceUniqueIdentifier is generated once per data folder and kept there (device_id.txt in
// Application.persistentDataPath), so it stays the same across runs that share the folder.
using System;
using System.IO;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "device_id.txt");
                if (File.Exists(path))
                {
                    string id = File.ReadAllText(path).Trim();
                    if (id.Length > 0) return id;
                }
                string fresh = Guid.NewGuid().ToString("N");
                File.WriteAllText(path, fresh);
                return fresh;
            }
        }

        public static string deviceModel { get { return "Stand-in Android phone"; } }

        public static string deviceName { get { return "<unknown>"; } }

        public static DeviceType deviceType { get { return DeviceType.Handheld; } }

        public static string operatingSystem { get { return "Android OS 10.0.0 / API-29"; } }

        public static int systemMemorySize { get { return 4096; } }

        public static GraphicsDeviceType graphicsDeviceType { get { return GraphicsDeviceType.Null; } }

        public static string graphicsDeviceName { get { return "Null Device"; } }
    }

    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        OpenGL2 = 0,
        Direct3D9 = 1,
        Direct3D11 = 2,
        Null = 4,
        OpenGLES2 = 8,
        OpenGLES3 = 11,
        Metal = 16,
        OpenGLCore = 17,
        Vulkan = 21
    }
}
