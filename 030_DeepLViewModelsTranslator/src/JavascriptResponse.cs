/*
 * Immutable result of a script call: a message, a success flag and the returned object, all set in
 * the constructor.
 */
namespace DeepL.ViewModels.Translator
{
    public class JavascriptResponse
    {
        public JavascriptResponse(string message, bool success, object result)
        {
            Message = message;
            Success = success;
            Result = result;
        }

        public string Message { get; }

        public bool Success { get; }

        public object Result { get; }
    }
}
