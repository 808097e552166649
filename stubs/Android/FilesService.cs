// Stand-in for the Java class com.brirevan.gameservices.FilesService (the game's own Android
// plugin), reached through the engine stand-in's AndroidJavaClass. Real folders and a real file
// move under Application.persistentDataPath:
//   internal storage  <persistentDataPath>/internal
//   external storage  <persistentDataPath>/external, holding Pictures/<name> and Download
//                     (DataStore.MigrateSnapshots keeps its marker in the Download folder).
using System;
using System.IO;
using UnityEngine;

namespace com.brirevan.gameservices
{
    public class FilesService
    {
        static string InternalRoot => Path.Combine(Application.persistentDataPath, "internal");
        static string ExternalRoot => Path.Combine(Application.persistentDataPath, "external");

        public static string getInternalStorageDirectory(object activity)
        {
            Directory.CreateDirectory(InternalRoot);
            return InternalRoot;
        }

        /// <summary>
        /// &lt;external&gt;/Pictures/&lt;productName&gt;, created, as Java joins it with "/". The phone's
        /// Download folder beside Pictures is created too.
        /// </summary>
        public static string getPicturesFolder(object activity, string productName)
        {
            string folder = Path.Combine(ExternalRoot, "Pictures") + "/" + productName;
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(Path.Combine(ExternalRoot, "Download"));
            return folder;
        }

        /// <summary>
        /// Moves a file (a relative input is read from internal storage, a relative output is
        /// written under external storage), replacing the target. True when the file moved.
        /// </summary>
        public static bool moveToExternalStorage(object activity, string inputFileName, string outputFileName)
        {
            try
            {
                string output = Path.Combine(ExternalRoot, outputFileName);
                Directory.CreateDirectory(Path.GetDirectoryName(output));
                File.Move(Path.Combine(InternalRoot, inputFileName), output, true);
                return true;
            }
            catch (Exception exc)
            {
                Debug.Log("[FilesService] move failed: " + exc.Message);
                return false;
            }
        }
    }
}
