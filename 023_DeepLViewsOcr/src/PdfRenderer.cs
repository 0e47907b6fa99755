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
    private const float RenderDpi = 300;

    public Task<IList<Image>> RenderPdfAsync(string filename, CancellationToken cancellationToken = default)
    {
        return Task.Run<IList<Image>>(() =>
        {
            List<Image> result = new();
            cancellationToken.ThrowIfCancellationRequested();
            // The document is disposed when rendering ends; the returned images outlive it and
            // belong to the caller.
            using var document = PdfDocument.Load(filename);
            try
            {
                for (int i = 0; i < document.PageCount; i++)
                {
                    SizeF size = document.PageSizes[i];
                    cancellationToken.ThrowIfCancellationRequested();
                    // Width and height are taken from the page size in points (1/72 inch), so each page
                    // renders at its own dimensions, at RenderDpi.
                    var image = document.Render(i, (int)(size.Width * RenderDpi / 72), (int)(size.Height * RenderDpi / 72), RenderDpi, RenderDpi, PdfiumViewer.PdfRenderFlags.LcdText);
                    result.Add(image);
                }

                cancellationToken.ThrowIfCancellationRequested();
            }
            catch
            {
                // Pages rendered before a cancel or failure never reach the caller, so they are
                // released here.
                result.ForEach(image => image.Dispose());
                throw;
            }

            return result;
        }, cancellationToken);
    }
}
