/*
 * Negates a bool as a method call, e.g. true.Not() is false.
 */
namespace DeepL.Utilities.Extensions
{
    public static class BoolExtensions
    {
        public static bool Not(this bool value) => !value;
    }
}
