// Stand-in for PdfiumViewer's PdfRenderFlags (the PdfiumViewer package is not served).
namespace PdfiumViewer;

/// <summary>
/// How a page is rendered. LcdText asks for text tuned for LCD screens; the renderer anti-aliases
/// text in any case.
/// </summary>
[Flags]
public enum PdfRenderFlags
{
    LcdText = 0x02,
}
