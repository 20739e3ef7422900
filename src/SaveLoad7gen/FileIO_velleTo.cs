using System.IO;
using System.Runtime.Serialization.Json;
using UnityEngine;

namespace SaveLoad7gen
{
    /// <summary>
    /// Reads and writes one object as JSON under Application.persistentDataPath/folder/fileName.
    /// </summary>
    public static class FileIO_velleTo<T>
    {
        /// <summary>
        /// Gives default(T) when there is no file yet.
        /// </summary>
        public static T Load(string folder, string fileName)
        {
            string path = Path.Combine(Application.persistentDataPath, folder, fileName);
            if (!File.Exists(path))
            {
                return default(T);
            }
            using (FileStream stream = File.OpenRead(path))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }

        public static void Save(T data, string folder, string fileName)
        {
            string directory = Path.Combine(Application.persistentDataPath, folder);
            Directory.CreateDirectory(directory);
            using (FileStream stream = File.Create(Path.Combine(directory, fileName)))
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, data);
            }
        }
    }
}
