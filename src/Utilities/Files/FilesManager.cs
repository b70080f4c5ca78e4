using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Utilities.Files
{
    /// <summary>
    /// Stores and loads [Serializable] objects as binary files. Folders are relative to
    /// Application.persistentDataPath and are written with a leading slash, e.g. "/Saves".
    /// </summary>
    public class FilesManager
    {
        public static void StoreFile(string folder, string fileName, object data)
        {
            string folderPath = Application.persistentDataPath + folder;
            Directory.CreateDirectory(folderPath);

            using (FileStream file = File.Create(folderPath + "/" + fileName))
            {
                new BinaryFormatter().Serialize(file, data);
            }
        }

        /// <summary>
        /// Returns null when the file does not exist.
        /// </summary>
        public static object LoadFile(string folder, string fileName)
        {
            string filePath = Application.persistentDataPath + folder + "/" + fileName;

            if (!File.Exists(filePath))
                return null;

            using (FileStream file = File.OpenRead(filePath))
            {
                return new BinaryFormatter().Deserialize(file);
            }
        }

        /// <summary>
        /// Deletes the folder with every file in it; a missing folder is ignored.
        /// </summary>
        public static void EraseFolder(string folder)
        {
            string folderPath = Application.persistentDataPath + folder;

            if (Directory.Exists(folderPath))
                Directory.Delete(folderPath, true);
        }
    }
}
