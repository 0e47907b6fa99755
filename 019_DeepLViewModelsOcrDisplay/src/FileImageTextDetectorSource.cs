using System;

namespace DeepL.ViewModels.Ocr.Display;

/// <summary>
///     Represents an image text detection source from a file.
/// </summary>
/// <param name="filename">The filename of the image file.</param>
public sealed class FileImageTextDetectorSource(string filename) : IImageTextDetectorSource, IDisposable {
    /// <summary>
    ///     Gets the filename of the image file.
    /// </summary>
    public string Filename { get; } = filename;

    /// <inheritdoc />
    public void Dispose() {
    }
}
