/*
 * Holds two compile-time string constants shared across the library.
 */
namespace DeepL.Utilities.Constants
{
    public static class Constants
    {
        public  const string DeepL = "DeepL";
        public  const string DeepLSe = "DeepL SE";
    }
}
