/*
 * Declares the asynchronous, cancellable step that turns a PDF file, given by name, into a list of
 * images.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;

namespace DeepL.Views.Ocr
{
    public interface IPdfRenderer
    {
        Task<IList<Image>> RenderPdfAsync(string filename, CancellationToken cancellationToken = default);
    }
}
