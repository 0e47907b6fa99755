namespace DeepL.ViewModels.Routing
{
    /// <summary>
    /// Which servers the routes point at.
    /// </summary>
    public enum RouteServerViewModel
    {
        Production,
        Test
    }
}
