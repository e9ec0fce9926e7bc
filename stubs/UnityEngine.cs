// Plain stand-in for the Unity engine, which is not on these machines and is not rebuilt: named
// objects, MonoBehaviour, GameObject and AssetBundle, with the members that the plug-in and the
// other stubs call. The placeholder bundle's prefabs are blank GameObjects with the asked name.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";
    }

    public class MonoBehaviour : Object
    {
    }

    public class GameObject : Object
    {
        public GameObject(string name) => this.name = name;
    }

    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> _assets = new();

        /// <summary>Reads the whole bundle; the placeholder holds no assets of its own.</summary>
        public static AssetBundle LoadFromStream(Stream stream)
        {
            stream.CopyTo(Stream.Null);
            return new AssetBundle();
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            if (!_assets.TryGetValue(name, out Object? asset))
                _assets[name] = asset = new GameObject(name);
            return (T)asset;
        }
    }
}
