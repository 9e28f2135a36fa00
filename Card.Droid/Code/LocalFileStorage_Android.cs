/*
 * Saves and loads text files by name in the app's personal folder, registered for
 * DependencyService as the Android ILocalFileStorage. Both methods join the name to the same
 * folder, so text saved under a name loads back by that name.
 */
using System;
using Card.Interfaces;
using Xamarin.Forms;
using System.IO;
using static System.Environment;

[assembly: Dependency(typeof(Card.Droid.Code.LocalFileStorage))]

namespace Card.Droid.Code
{
    public class LocalFileStorage : ILocalFileStorage
    {
        public void SaveText(string filename, string text)
        {
            var documentsPath = GetFolderPath(SpecialFolder.Personal);
            string filePath = System.IO.Path.Combine(documentsPath, filename);
            // Replaces any existing file of that name.
            System.IO.File.WriteAllText(filePath, text);
        }

        public string LoadText(string filename)
        {
            var documentsPath = GetFolderPath(SpecialFolder.Personal);
            string filePath = System.IO.Path.Combine(documentsPath, filename);
            // Throws if nothing was saved under this name.
            var text = System.IO.File.ReadAllText(filePath);
            return text;
        }
    }
}
