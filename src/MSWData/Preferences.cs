using System;

namespace MSWData
{
    public static class Preferences
    {
        /// <summary>
        /// The folder the import's file dialog opens in; the user's documents unless the host sets
        /// another.
        /// </summary>
        public static string dataPath { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    }
}
