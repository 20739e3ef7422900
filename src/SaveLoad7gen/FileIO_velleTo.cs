using System.IO;
using System.Text.Json;
using UnityEngine;

namespace SaveLoad7gen
{
    /// <summary>
    /// Reads and writes one object as JSON under Application.persistentDataPath/folder/fileName.
    /// </summary>
    public static class FileIO_velleTo<T>
    {
        // Fields, as the engine's serializer writes them.
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Gives default(T) when there is no file yet. Members that the file lacks, such as a
        /// version 1.0 file's difficulty, keep their defaults.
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
                return JsonSerializer.Deserialize<T>(stream, options);
            }
        }

        public static void Save(T data, string folder, string fileName)
        {
            string directory = Path.Combine(Application.persistentDataPath, folder);
            Directory.CreateDirectory(directory);
            using (FileStream stream = File.Create(Path.Combine(directory, fileName)))
            {
                JsonSerializer.Serialize(stream, data, options);
            }
        }
    }
}
