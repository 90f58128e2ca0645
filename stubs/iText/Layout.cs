// Stands in for iText 7's layout module (no registry here serves it): the elements that the report
// code builds, and a Document that lays them out top-down in lines and table rows, starting a new
// page when one is full, and places fixed-position paragraphs where they are asked for; a Canvas
// writes a line of text on a form XObject.
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Xobject;
using iText.Layout.Element;
using iText.Layout.Properties;
using System.Collections.Generic;
using System.Linq;

namespace iText.Layout.Properties
{
    public enum TextAlignment
    {
        LEFT,
        CENTER,
        RIGHT
    }
}

namespace iText.Layout
{
    public class Document
    {
        /// <summary>
        /// TopMargin puts 72 points above the first line of each page, while iText's Document uses
        /// 36 points on every side by default.
        /// </summary>
        private const float Margin = 36f, TopMargin = 72f, Leading = 1.25f;
        private readonly PdfDocument _pdf;
        private readonly PageSize _pageSize;
        private PdfPage _page;
        private float _y;

        /// <summary>
        /// This stub defaults to Letter; iText's Document takes the PdfDocument's default page
        /// size, which is A4 unless set otherwise.
        /// </summary>
        public Document(PdfDocument pdf) : this(pdf, PageSize.LETTER) { }

        public Document(PdfDocument pdf, PageSize pageSize)
        {
            _pdf = pdf;
            _pageSize = pageSize;
        }

        public Document Add(IBlockElement element)
        {
            if (element is Paragraph p && p.Fixed != null)
            {
                var page = _pdf.EventPage ?? _pdf.LastPage ?? _pdf.AddNewPage(_pageSize);
                var (x, y, width) = p.Fixed.Value;
                Line(page, p, x, y, width);
                return this;
            }
            if (element is Table table)
            {
                // Columns are the page width split evenly by the longest row, while iText's Table
                // gets its columns from its constructor.
                float width = (_pageSize.GetWidth() - 2 * Margin) / System.Math.Max(1, table.Rows.Max(r => (int?)r.Count) ?? 1);
                foreach (var row in table.Rows)
                {
                    var lines = row.Select(c => c.Texts().ToList()).ToList();
                    float size = row.Select(c => c.Size(table.FontSize ?? 7f)).DefaultIfEmpty(7f).Max();
                    Room(size * Leading * lines.Max(l => l.Count));
                    for (int i = 0; i < row.Count; i++)
                        for (int l = 0; l < lines[i].Count; l++)
                            Line(_page, lines[i][l], Margin + i * width, _y - size * Leading * (l + 1), width, row[i].Font(table.OwnFont));
                    _y -= size * Leading * System.Math.Max(1, lines.Max(l => l.Count));
                }
                return this;
            }
            if (element is Div div)
            {
                foreach (var child in div.GetChildren().OfType<IBlockElement>()) Add(child);
                return this;
            }
            var paragraph = (Paragraph)element;
            float lineSize = paragraph.Size(10f);
            float pageWidth = _pageSize.GetWidth() - 2 * Margin;
            int perLine = System.Math.Max(1, (int)(pageWidth / paragraph.Font(null).CharWidth(lineSize)));
            var text = paragraph.Text();
            // Text is cut every perLine characters using one fixed character width, while iText
            // breaks lines at spaces using each glyph's width.
            for (int start = 0; start == 0 || start < text.Length; start += perLine)
            {
                Room(lineSize * Leading);
                _y -= lineSize * Leading;
                var part = text.Substring(start, System.Math.Min(perLine, text.Length - start));
                _page.Runs.Add(new TextRun { X = Margin, Y = _y, Size = lineSize, Font = paragraph.Font(null), Text = () => part });
            }
            return this;
        }

        public void Close() => _pdf.Close();

        /// <summary>Starts a new page when the next height does not fit on this one.</summary>
        private void Room(float height)
        {
            if (_page == null || _y - height < Margin)
            {
                _page = _pdf.AddNewPage(_pageSize);
                _y = _pageSize.GetTop() - TopMargin;
            }
        }

        /// <summary>One paragraph on one line, with its text as it is now (a form XObject's as it is when written).</summary>
        private static void Line(PdfPage page, Paragraph p, float x, float y, float width, PdfFont inherited = null)
        {
            var font = p.Font(inherited);
            float size = p.Size(7f);
            float free = width - font.CharWidth(size) * p.Text().Length;
            if (p.Alignment == TextAlignment.CENTER) x += free / 2;
            else if (p.Alignment == TextAlignment.RIGHT) x += free;
            page.Runs.Add(new TextRun { Size = size, Font = font, Y = y, X = x, Text = p.Drawn() });
        }
    }

    /// <summary>Draws text on a form XObject.</summary>
    public class Canvas
    {
        private readonly PdfFormXObject _xObject;
        public Canvas(PdfFormXObject xObject, PdfDocument pdf) { _xObject = xObject; }
        /// <summary>
        /// The font here and the size below are ignored, unlike iText's Canvas, which applies them
        /// to the text it shows.
        /// </summary>
        public Canvas SetFont(PdfFont font) => this;
        public Canvas SetFontSize(float size) => this;
        /// <summary>
        /// Only the text is kept, as the form XObject's content; x, y and alignment are ignored,
        /// while iText draws the text at that spot on the XObject.
        /// </summary>
        public Canvas ShowTextAligned(string text, float x, float y, TextAlignment? alignment) { _xObject.Content = text; return this; }
        public void Close() { }
    }
}

namespace iText.Layout.Element
{
    public interface IElement
    {
        IList<IElement> GetChildren();
    }

    public interface IBlockElement : IElement
    {
    }

    public class AccessibilityProperties
    {
        internal string Role { get; private set; }
        internal string AlternateDescription { get; private set; }
        public AccessibilityProperties SetRole(string role) { Role = role; return this; }
        public AccessibilityProperties SetAlternateDescription(string description) { AlternateDescription = description; return this; }
    }

    public abstract class ElementBase<T> : IElement where T : ElementBase<T>
    {
        internal List<IElement> Children { get; } = new List<IElement>();
        internal PdfFont OwnFont { get; private set; }
        internal float? FontSize { get; private set; }
        internal TextAlignment? Alignment { get; private set; }
        private readonly AccessibilityProperties _accessibility = new AccessibilityProperties();

        public IList<IElement> GetChildren() => Children;
        public T SetFont(PdfFont font) { OwnFont = font; return (T)this; }
        public T SetFontSize(float size) { FontSize = size; return (T)this; }
        public T SetTextAlignment(TextAlignment? alignment) { Alignment = alignment; return (T)this; }
        public AccessibilityProperties GetAccessibilityProperties() => _accessibility;

        internal PdfFont Font(PdfFont inherited) => OwnFont ?? inherited ?? PdfFontFactory.CreateFont("Helvetica");
        internal float Size(float fallback) => FontSize ?? fallback;
    }

    public class Text : ElementBase<Text>
    {
        private string _text;
        public Text(string text) { _text = text; }
        public string GetText() => _text;
        public void SetText(string text) { _text = text; }
    }

    public class Paragraph : ElementBase<Paragraph>, IBlockElement
    {
        internal (float X, float Y, float Width)? Fixed { get; private set; }

        public Paragraph() { }
        public Paragraph(string text) { Add(new Text(text)); }

        public Paragraph Add(Text text) { Children.Add(text); return this; }
        public Paragraph Add(Image image) { Children.Add(image); return this; }
        public Paragraph SetFixedPosition(float left, float bottom, float width) { Fixed = (left, bottom, width); return this; }

        internal string Text() => Drawn()();

        /// <summary>The texts as they are now; an image's form XObject is read when called.</summary>
        internal System.Func<string> Drawn()
        {
            var texts = Children.Select(c => (c as Text)?.GetText()).ToList();
            return () => string.Concat(Children.Select((c, i) => c is Image image ? image.XObject.Content : texts[i]));
        }
    }

    /// <summary>An image of a form XObject, placed in a paragraph's line.</summary>
    public class Image : ElementBase<Image>
    {
        internal PdfFormXObject XObject { get; }
        public Image(PdfFormXObject xObject) { XObject = xObject; }
    }

    public class Div : ElementBase<Div>, IBlockElement
    {
        public Div Add(IBlockElement element) { Children.Add(element); return this; }
    }

    public class Cell : ElementBase<Cell>, IBlockElement
    {
        public Cell Add(IBlockElement element) { Children.Add(element); return this; }

        /// <summary>The cell's paragraphs, each on a line of its own.</summary>
        internal IEnumerable<Paragraph> Texts() => Children.OfType<Paragraph>();
    }

    public class Table : ElementBase<Table>, IBlockElement
    {
        internal List<List<Cell>> Rows { get; } = new List<List<Cell>>();

        public Table AddCell(Cell cell)
        {
            if (Rows.Count == 0) Rows.Add(new List<Cell>());
            Rows.Last().Add(cell);
            Children.Add(cell);
            return this;
        }

        public Table StartNewRow() { Rows.Add(new List<Cell>()); return this; }
    }
}
