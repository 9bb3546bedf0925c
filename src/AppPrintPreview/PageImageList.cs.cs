/*
 * A plain list of System.Drawing images that adds nothing beyond an empty constructor.
 */
using System.Collections.Generic;
using System.Drawing;

namespace AppPrintPreview
{
    class PageImageList : List<System.Drawing.Image>
    {
        public PageImageList()
        { }
    }
}
