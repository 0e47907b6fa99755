/*
 * Declares the write side: sending one message line to the output.
 */
namespace DeepL.Utilities
{
    public interface IDevOutputWriter
    {
        void WriteLine(string message);
    }
}
