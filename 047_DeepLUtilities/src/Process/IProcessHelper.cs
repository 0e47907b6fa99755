using System;

namespace DeepL.Utilities.Process
{
    /// <summary>
    /// Opens web sites, files, folders and other targets with the program the shell chooses.
    /// </summary>
    public interface IProcessHelper
    {
        void OpenExternalWebsite(Uri uri);
        void OpenFolder(string directory);
        void OpenFile(string file);
        void Open(string target);
    }
}
