namespace DeepL.Utilities.Url
{
    public enum HttpMethod
    {
        Get,
        Post
    }
}
