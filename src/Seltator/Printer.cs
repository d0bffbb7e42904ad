/*
 * Wraps another DocumentPaginator so that each page prints inside fixed margins with a page label.
 * The constructor shrinks the inner paginator's page size by the margins. GetPage takes the inner
 * page, draws a "Page n" label, stacks both in a container shifted by the margin and reports the
 * full paper size. Page count, validity and source come straight from the wrapped paginator.
 */
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;



namespace Seltator
{
    sealed class Printer : DocumentPaginator
    {
        // Printer Size
        private Size _size;

        // Print-related member 
        private Size _margin;
        private DocumentPaginator pagination;
        private Typeface typeface;

        public Printer(DocumentPaginator doc, Size size, Size margin)
        {
            _size = size;
            _margin = margin;
            pagination = doc;
            // The inner area is the paper minus one margin on each side: 816 by 1056 with 48 by 48
            // margins gives 720 by 960.
            pagination.PageSize = new Size(_size.Width - margin.Width * 2, _size.Height - margin.Height * 2);
        }

        /// <summary>
        /// Shifts a box by the margin to match the translation in GetPage. Rect.Empty is returned
        /// as is, because its negative infinite size cannot be passed to the Rect constructor.
        /// </summary>
        private Rect Move(Rect rect)
        {
            if (rect.IsEmpty)
            {
                return rect;
            }
            else
            {
                return new Rect(rect.Left + _margin.Width,
                                rect.Top + _margin.Height,
                                rect.Width,
                                rect.Height);
            }
        }

        public override DocumentPage GetPage(int pageNumber)
        {   // Offset for margin and page number
            DocumentPage page = pagination.GetPage(pageNumber);

            // Renderer
            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext dc = drawingVisual.RenderOpen();

            // The typeface is created on first use and reused for later pages.
            if (typeface == null)
            {
                typeface = new Typeface("宋体");
            }

            // Print formatted page numbers
            FormattedText ft = new FormattedText(
                string.Format("Page {0}", pageNumber + 1),
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                typeface,
                72,
                Brushes.Black);
            // pageNumber is zero-based, so the label shows pageNumber + 1. Drawn at the origin, it
            // lands at the margin corner once the shared translation applies.
            dc.DrawText(ft, new System.Windows.Point(0, 0));

            dc.Close();

            // Composite drawing objects
            ContainerVisual printVisual = new ContainerVisual();
            ContainerVisual innerVisual = new ContainerVisual();//实际要打印的内容其实往里拉了一层

            int innerChildIndex = innerVisual.Children.Add(page.Visual);
            int pageNumberChildIndex = printVisual.Children.Add(innerVisual);
            int drawingVisualChildIndex = printVisual.Children.Add(drawingVisual);
            // One transform moves both the content and the label by the margin.
            printVisual.Transform = new TranslateTransform(_margin.Width, _margin.Height);

            return new DocumentPage(printVisual, _size, Move(page.BleedBox), Move(page.ContentBox));
        }

        public override bool IsPageCountValid
        {
            get { return pagination.IsPageCountValid; }
        }

        public override int PageCount
        {
            get { return pagination.PageCount; }
        }

        public override Size PageSize
        {
            get { return pagination.PageSize; }
            // Setting PageSize replaces the margin-reduced size set in the constructor.
            set { pagination.PageSize = value; }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return pagination.Source; }
        }
    }
}
