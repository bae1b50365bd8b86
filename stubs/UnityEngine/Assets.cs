// Part of the engine stand-in (stubs/UnityEngine): a plain replacement for the Unity engine, not the engine.
// Assets read from the project's Assets/ folder: a .shader file is a Shader, an image a Texture2D.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Folder { get { return Path.Combine(Application.dataPath, "Resources"); } }

        // The asset of that name (path without extension) under Assets/Resources/.
        public static Object Load(string name)
        {
            string folder = Path.GetDirectoryName(Path.Combine(Folder, name));
            if (!Directory.Exists(folder)) return null;
            return Directory.GetFiles(folder).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(name)).Select(Asset).FirstOrDefault(a => a != null);
        }

        // Every asset of that type under Assets/Resources/path, in name order.
        public static Object[] LoadAll(string path, Type type)
        {
            string folder = Path.Combine(Folder, path);
            if (!Directory.Exists(folder)) return new Object[0];
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(Asset).Where(type.IsInstanceOfType).ToArray();
        }

        // Every object of that type, inactive ones and prefabs too.
        public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.Components(type, Engine.objects); }

        internal static Object Asset(string file)
        {
            Object asset;
            if (loaded.TryGetValue(file, out asset)) return asset;
            string extension = Path.GetExtension(file).ToLowerInvariant();
            if (extension == ".shader") asset = new Shader();
            else if (new[] { ".png", ".jpg", ".exr", ".tga", ".psd" }.Contains(extension)) asset = Image(file);
            if (asset != null) asset.name = Path.GetFileNameWithoutExtension(file);
            return loaded[file] = asset;
        }

        // A PNG's size is read from its header; other images keep 0 by 0.
        static Texture2D Image(string file)
        {
            byte[] head = File.ReadAllBytes(file);
            bool png = head.Length >= 24 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G';
            return png ? new Texture2D(head[18] << 8 | head[19], head[22] << 8 | head[23]) : new Texture2D(0, 0);
        }
    }

    public class WWW
    {
        readonly Texture2D loaded;
        readonly double requested = Engine.now;

        // Reads a file:// URL; a missing file gives no texture and logs an error.
        public WWW(string url)
        {
            string file = new Uri(url).LocalPath;
            if (File.Exists(file)) loaded = Resources.Asset(file) as Texture2D;
            else Debug.LogError("WWW: cannot read " + url);
        }

        // As a download, the request is done from the next frame on; until then there is no texture.
        public bool isDone { get { return Engine.now > requested; } }
        public Texture2D texture { get { return isDone ? loaded : null; } }
    }
}
