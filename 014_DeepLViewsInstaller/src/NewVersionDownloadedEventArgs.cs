using System;

namespace DeepL.Views.Installer;

/// <summary>
/// Indicates that a new version of DeepL has been downloaded.
/// </summary>
public class NewVersionDownloadedEventArgs : EventArgs
{
    /// <summary>
    /// The version string is stored exactly as passed; it is not parsed or checked against the
    /// "major.minor.patch" form.
    /// </summary>
    public NewVersionDownloadedEventArgs(string version)
    {
        Version = version;
    }

    /// <summary>
    /// The new version number in the form of "major.minor.patch".
    /// </summary>
    public string Version {get;}
}
