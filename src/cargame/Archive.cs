/*
 * Reads and writes whole byte files under Application.persistentDataPath, with each name taken
 * relative to that folder.
 */
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace cargame
{
    public class Archive
    {

        public static byte[] Read(string name)
        {
            name = Application.persistentDataPath + "/" + name;

            // A missing file yields null rather than an exception, so callers must handle null.
            if (File.Exists(name))
            {
                FileStream fs = new FileStream(name, FileMode.Open, FileAccess.Read);
                int length = (int)fs.Length;

                byte[] data = new byte[length];
                fs.Read(data, 0, length);

                fs.Close();

                return data;
            }

            return null;
        }

        public static void Save(string name, byte[] data)
        {
            name = Application.persistentDataPath + "/" + name;

            // FileMode.Create truncates an existing file, so each Save replaces the whole content.
            FileStream fs = new FileStream(name, FileMode.Create, FileAccess.Write);

            fs.Write(data, 0, data.Length);
            fs.Close();
        }

    }
}
