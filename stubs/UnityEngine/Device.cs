// Stand-in for the Unity engine (not rebuilt here): the device (screen, input, platform, app),
// read from the driver's settings and the driver's input of the frame.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxPlayer, Android, IPhonePlayer }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape, G, W }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount { get { return Driver.Touches.Count; } }
        public static Touch GetTouch(int index) { return Driver.Touches[index]; }
        public static bool GetKey(KeyCode key) { return Driver.Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Driver.Keys.Contains(key) && !Driver.previousKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !Driver.Keys.Contains(key) && Driver.previousKeys.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get { return Driver.ScreenWidth; } }
        public static int height { get { return Driver.ScreenHeight; } }
        public static float dpi { get { return Driver.ScreenDpi; } }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Driver.DeviceId; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Driver.Print("[log] " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform { get { return Driver.Platform; } }
        public static string dataPath { get { return Driver.DataPath; } }

        public static void OpenURL(string url) { Driver.Print("[url] " + url); }

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

        /// <summary>There is no renderer: writes a blank PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            int w = Screen.width, h = Screen.height;
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + w * 3];
                for (int i = 1; i < row.Length; i++) row[i] = 255;
                for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
            }
            using (BinaryWriter file = new BinaryWriter(File.Create(filename)))
            {
                file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                Chunk(file, "IHDR", BigEndian(w, h, 0x08020000, 0).GetRange(0, 13).ToArray());
                Chunk(file, "IDAT", pixels.ToArray());
                Chunk(file, "IEND", new byte[0]);
            }
            Driver.Print("[screenshot] " + filename);
        }

        static List<byte> BigEndian(params int[] values)
        {
            List<byte> bytes = new List<byte>();
            foreach (int v in values) bytes.AddRange(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
            return bytes;
        }

        static void Chunk(BinaryWriter file, string type, byte[] data)
        {
            List<byte> body = new List<byte>(System.Text.Encoding.ASCII.GetBytes(type));
            body.AddRange(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            file.Write(BigEndian(data.Length).ToArray());
            file.Write(body.ToArray());
            file.Write(BigEndian((int)~crc).ToArray());
        }
    }
}
