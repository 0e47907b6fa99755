/*
 * Abstract base that satisfies IMapper and leaves Map to subclasses.
 */
namespace DeepL.Utilities
{
    public abstract class Mapper<TFrom, TTo>: IMapper<TFrom, TTo>
    {
        public abstract TTo Map(TFrom value);
    }
}
