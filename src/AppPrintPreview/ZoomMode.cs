/*
 * Lists the zoom choices a print preview can be set to.
 */
namespace AppPrintPreview
{
    enum ZoomMode
    {
        ActualSize,
        FullPage,
        PageWidth,
        TwoPages,
        Custom
    }
}
