using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using PdfiumViewer;

namespace DeepL.Views.Ocr;

/// <summary>
/// Renders every page of a PDF to a bitmap on a worker thread, returning one image per page in page
/// order.
/// </summary>
internal class PdfRenderer : IPdfRenderer
{
    public Task<IList<Image>> RenderPdfAsync(string filename, CancellationToken cancellationToken = default)
    {
        return Task.Run<IList<Image>>(() =>
        {
            List<Image> result = new();
            cancellationToken.ThrowIfCancellationRequested();
            // The document is disposed when rendering ends; the returned images outlive it and
            // belong to the caller.
            using var document = PdfDocument.Load(filename);
            for (int i = 0; i < document.PageCount; i++)
            {
                SizeF size = document.PageSizes[i];
                cancellationToken.ThrowIfCancellationRequested();
                // Width and height are taken from the page size, so each page renders at its own
                // dimensions.
                var image = document.Render(i, size.Width, size.Height, PdfiumViewer.PdfRenderFlags.LcdText);
                result.Add(image);
            }

            cancellationToken.ThrowIfCancellationRequested();

            return result;
        }, cancellationToken);
    }
}
