// Stand-in for the engine's Resources: placeholder prefabs registered by the host, else files under the game's Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // A registered GameObject becomes an asset: out of the scene, never awake, kept across loads.
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (!(asset is GameObject go) || go.assetRoot) return;
            go.assetRoot = true;
            Engine.ActivationChanged(go);
        }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset) && asset != null) return asset;
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav"))) return null;
            AudioClip clip = new AudioClip();
            clip.name = Path.GetFileName(path);
            assets[path] = clip;
            return clip;
        }

        internal static void Clear() { assets.Clear(); }
    }
}
