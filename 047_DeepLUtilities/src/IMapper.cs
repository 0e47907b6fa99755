/*
 * Declares a one-way conversion, contravariant in TFrom and covariant in TTo.
 */
namespace DeepL.Utilities
{
    public interface IMapper<in TFrom, out TTo>
    {
        TTo Map(TFrom value);
    }
}
