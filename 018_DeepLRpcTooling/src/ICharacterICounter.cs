/*
 * Contract with one method turning a string into an int count.
 */
namespace DeepL.Rpc.Tooling
{
    internal interface ICharacterICounter
    {
        int CountIs(string text);
    }
}
