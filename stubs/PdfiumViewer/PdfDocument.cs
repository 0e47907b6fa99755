// Stand-in for PdfiumViewer's PdfDocument (the PdfiumViewer package is not served): loads a PDF and
// renders its pages with PDFtoImage, which carries PDFium for x64 and arm64.
using System.Drawing;
using PDFtoImage;
using SkiaSharp;

namespace PdfiumViewer;

/// <summary>
/// A PDF file held in memory, so the file is not kept open.
/// </summary>
public sealed class PdfDocument : IDisposable
{
    private readonly byte[] content;

    private PdfDocument(byte[] content)
    {
        this.content = content;
        PageSizes = Conversion.GetPageSizes(content).ToList();
    }

    public static PdfDocument Load(string path) => new(File.ReadAllBytes(path));

    public int PageCount => PageSizes.Count;

    /// <summary>
    /// The size of each page in points (1/72 inch).
    /// </summary>
    public IList<SizeF> PageSizes { get; }

    /// <summary>
    /// Renders the page (zero-based) to a bitmap of the given size in pixels.
    /// </summary>
    public Image Render(int page, int width, int height, float dpiX, float dpiY, PdfRenderFlags flags)
    {
        var options = new RenderOptions(Dpi: (int)Math.Round(Math.Max(dpiX, dpiY)), Width: width, Height: height, WithAnnotations: true);
        using var skBitmap = Conversion.ToImage(content, page, options: options);
        using var png = skBitmap.Encode(SKEncodedImageFormat.Png, 100);
        using var stream = new MemoryStream(png.ToArray());
        // GDI+ needs the stream of a bitmap for the bitmap's lifetime, so the pixels are copied out.
        using var decoded = new Bitmap(stream);
        return new Bitmap(decoded);
    }

    public void Dispose()
    {
    }
}
