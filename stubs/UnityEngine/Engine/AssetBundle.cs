// Stand-in for UnityEngine.AssetBundle (Unity is not on this machine, and its bundle files can't be
// built without it): a bundle is a folder holding its assets as files. A texture is read from its PNG
// (8-bit RGB or RGBA); any other asset, or one the folder lacks, is a blank placeholder (missing art).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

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
        public Object LoadAsset(string name, Type type)
        {
            string file = Path.Combine(m_Dir, name + ".png");
            if (type == typeof(Texture2D) && File.Exists(file)) return ReadPng(File.ReadAllBytes(file), name);
            return Resources.Blank(type, name);
        }
        public void Unload(bool unloadAllLoadedObjects) { }

        static int Int(byte[] d, int p) { return d[p] << 24 | d[p + 1] << 16 | d[p + 2] << 8 | d[p + 3]; }
        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
        /// <summary>Decodes a PNG: its chunks, the zlib image data, the row filters; rows go bottom-up as Unity keeps them.</summary>
        static Texture2D ReadPng(byte[] d, string name)
        {
            int w = 0, h = 0, bpp = 4;
            var idat = new MemoryStream();
            for (int p = 8; p + 8 <= d.Length; p += Int(d, p) + 12)
            {
                string chunk = Encoding.ASCII.GetString(d, p + 4, 4);
                if (chunk == "IHDR") { w = Int(d, p + 8); h = Int(d, p + 12); bpp = d[p + 17] == 6 ? 4 : 3; }
                else if (chunk == "IDAT") idat.Write(d, p + 8, Int(d, p));
            }
            idat.Position = 0;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
            byte[] r = raw.ToArray();
            int stride = w * bpp;
            byte[] prev = new byte[stride], cur = new byte[stride];
            var tex = new Texture2D(w, h) { name = name };
            for (int y = 0; y < h; y++)
            {
                int row = y * (stride + 1), f = r[row];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                    int pred = f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? Paeth(a, b, c) : 0;
                    cur[i] = (byte)(r[row + 1 + i] + pred);
                }
                for (int x = 0; x < w; x++)
                    tex.SetPixel(x, h - 1 - y, new Color32(cur[x * bpp], cur[x * bpp + 1], cur[x * bpp + 2], bpp == 4 ? cur[x * bpp + 3] : (byte)255));
                byte[] t = prev; prev = cur; cur = t;
            }
            return tex;
        }
    }
}
