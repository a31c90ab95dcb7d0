// A plain stand-in for the Unity engine (UnityEngine): assets loaded from the Resources folder
// beside the program.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>
        /// Loads Resources/path.* (any extension); null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            if (file == null)
            {
                return null;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
            }
            return new Sprite { name = Path.GetFileName(path) } as T;
        }
    }
}
