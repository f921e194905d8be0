// Stand-in for UnityEngine.AssetBundle (Unity is not on this machine, and its bundle files can't be
// built without it): a bundle is a folder holding its assets as files. A texture is read from its PNG
// (decoded by StbImageSharp); any other asset, or one the folder lacks, is a blank placeholder (missing art).
using System;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        string m_Dir;

        /// <summary>The bundle at that path, or null when there is none (as Unity answers).</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            return Directory.Exists(path) ? new AssetBundle { m_Dir = path, name = Path.GetFileName(path) } : null;
        }
        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        internal Object LoadAsset(string name, Type type)
        {
            string file = Path.Combine(m_Dir, name + ".png");
            if (type == typeof(Texture2D) && File.Exists(file)) return ReadPng(File.ReadAllBytes(file), name);
            return Resources.Blank(type, name);
        }

        /// <summary>Decodes a PNG with StbImageSharp; rows go bottom-up as Unity keeps them.</summary>
        static Texture2D ReadPng(byte[] d, string name)
        {
            ImageResult img = ImageResult.FromMemory(d, ColorComponents.RedGreenBlueAlpha);
            var tex = new Texture2D(img.Width, img.Height) { name = name };
            for (int y = 0; y < img.Height; y++)
                for (int x = 0; x < img.Width; x++)
                {
                    int i = (y * img.Width + x) * 4;
                    tex.SetPixel(x, img.Height - 1 - y, new Color32(img.Data[i], img.Data[i + 1], img.Data[i + 2], img.Data[i + 3]));
                }
            return tex;
        }
    }
}
