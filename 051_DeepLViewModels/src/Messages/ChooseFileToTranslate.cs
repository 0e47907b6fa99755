namespace DeepL.ViewModels.Messages;

/// <summary>
/// Asks for the file dialog that chooses documents to translate.
/// </summary>
public sealed class ChooseFileToTranslate
{
}
