namespace DeepL.Utilities.Shell
{
    /// <summary>
    /// Whether the app runs with administrator rights.
    /// </summary>
    public enum AdminStatus
    {
        Unknown,
        IsNotAdmin,
        IsAdmin,
        Admin = IsAdmin
    }
}
