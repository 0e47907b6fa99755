/*
 * Declares one read-only Version member; implementers decide its source.
 */
namespace DeepL.ViewModels.App;

public interface IAppInfoViewModel
{
    Version Version { get; }
}
