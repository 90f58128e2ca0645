// Stands in for iText 7's kernel (no registry here serves it): fonts, geometry, page events and a
// PdfDocument that keeps each page's text and writes a plain PDF with the standard fonts on Close.
using iText.Kernel.Events;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace iText.Kernel.Font
{
    /// <summary>One of the standard PDF fonts, by its base font name.</summary>
    public class PdfFont
    {
        internal string Name { get; }
        internal PdfFont(string name) { Name = name; }
        internal float CharWidth(float size) => size * (Name.StartsWith("Courier") ? 0.6f : 0.5f);
    }

    public static class PdfFontFactory
    {
        public static PdfFont CreateFont(string name) => new PdfFont(name);
    }
}

namespace iText.Kernel.Geom
{
    public class Rectangle
    {
        internal float Width { get; }
        internal float Height { get; }
        public Rectangle(float width, float height) { Width = width; Height = height; }
        public float GetTop() => Height;
        public float GetWidth() => Width;
    }

    public class PageSize : Rectangle
    {
        public static readonly PageSize LETTER = new PageSize(612, 792);
        public PageSize(float width, float height) : base(width, height) { }
        public PageSize(Rectangle rectangle) : base(rectangle.GetWidth(), rectangle.GetTop()) { }
        public PageSize Rotate() => new PageSize(Height, Width);
    }
}

namespace iText.Kernel.Colors
{
    /// <summary>Text is drawn in black; no colour is set.</summary>
    public class Color
    {
    }
}

namespace iText.Kernel.Events
{
    public class Event
    {
        internal string Type { get; }
        protected Event(string type) { Type = type; }
    }

    public interface IEventHandler
    {
        void HandleEvent(Event @event);
    }

    public class PdfDocumentEvent : Event
    {
        public const string END_PAGE = "EndPdfPage";
        private readonly iText.Kernel.Pdf.PdfDocument _document;
        private readonly iText.Kernel.Pdf.PdfPage _page;

        internal PdfDocumentEvent(string type, iText.Kernel.Pdf.PdfDocument document, iText.Kernel.Pdf.PdfPage page) : base(type)
        {
            _document = document;
            _page = page;
        }

        public iText.Kernel.Pdf.PdfDocument GetDocument() => _document;
        public iText.Kernel.Pdf.PdfPage GetPage() => _page;
    }
}

namespace iText.Kernel.Pdf
{
    public class PdfWriter
    {
        internal Stream Stream { get; }
        public PdfWriter(Stream stream) { Stream = stream; }
    }

    /// <summary>A text run on a page; its text is read when the document is written (a form XObject's text is filled in up to then).</summary>
    internal class TextRun
    {
        public float X, Y, Size;
        public PdfFont Font;
        public Func<string> Text;
    }

    public class PdfPage
    {
        private readonly Rectangle _size;
        internal List<TextRun> Runs { get; } = new List<TextRun>();
        internal PdfPage(Rectangle size) { _size = size; }
        public Rectangle GetPageSize() => _size;
    }

    public class PdfDocument
    {
        private readonly PdfWriter _writer;
        private readonly List<PdfPage> _pages = new List<PdfPage>();
        private readonly List<(string Type, IEventHandler Handler)> _handlers = new List<(string, IEventHandler)>();
        private bool _closed;
        private int _ended;

        /// <summary>The page whose end-of-page event is running, where fixed-position content goes.</summary>
        internal PdfPage EventPage { get; private set; }

        public PdfDocument(PdfWriter writer) { _writer = writer; }

        public void AddEventHandler(string type, IEventHandler handler) => _handlers.Add((type, handler));
        public int GetPageNumber(PdfPage page) => _pages.IndexOf(page) + 1;
        public int GetNumberOfPages() => _pages.Count;

        internal PdfPage AddNewPage(Rectangle size)
        {
            EndPages(_pages.Count - 1);
            var page = new PdfPage(size);
            _pages.Add(page);
            return page;
        }

        internal PdfPage LastPage => _pages.LastOrDefault();

        /// <summary>
        /// Runs the end-of-page handlers on the pages before <paramref name="count"/> that have not
        /// ended yet. As with iText's layout, a page ends when the page after the next one starts,
        /// and the rest on Close; what is drawn on a page then stays as it was drawn.
        /// </summary>
        private void EndPages(int count)
        {
            for (; _ended < count; _ended++)
            {
                EventPage = _pages[_ended];
                foreach (var h in _handlers.Where(h => h.Type == PdfDocumentEvent.END_PAGE))
                    h.Handler.HandleEvent(new PdfDocumentEvent(PdfDocumentEvent.END_PAGE, this, EventPage));
            }
            EventPage = null;
        }

        /// <summary>Ends the pages not yet ended, then writes the PDF.</summary>
        public void Close()
        {
            if (_closed) return;
            _closed = true;
            if (_pages.Count == 0) AddNewPage(PageSize.LETTER);
            EndPages(_pages.Count);
            Write(_writer.Stream);
            _writer.Stream.Flush();
        }

        private void Write(Stream stream)
        {
            var latin1 = Encoding.GetEncoding(28591);
            var body = new MemoryStream();
            var offsets = new List<long>();
            void Obj(string text)
            {
                offsets.Add(body.Length);
                var bytes = latin1.GetBytes($"{offsets.Count} 0 obj\n{text}\nendobj\n");
                body.Write(bytes, 0, bytes.Length);
            }
            var fonts = _pages.SelectMany(p => p.Runs).Select(r => r.Font.Name).Distinct().ToList();
            int firstPage = 3 + fonts.Count;
            Obj("<< /Type /Catalog /Pages 2 0 R >>");
            Obj($"<< /Type /Pages /Count {_pages.Count} /Kids [{string.Join(" ", _pages.Select((p, i) => $"{firstPage + 2 * i} 0 R"))}] >>");
            foreach (var font in fonts)
                Obj($"<< /Type /Font /Subtype /Type1 /BaseFont /{font} /Encoding /WinAnsiEncoding >>");
            var resources = string.Join(" ", fonts.Select((f, i) => $"/F{i + 1} {3 + i} 0 R"));
            for (int i = 0; i < _pages.Count; i++)
            {
                var page = _pages[i];
                var size = page.GetPageSize();
                var content = new StringBuilder();
                foreach (var run in page.Runs)
                    content.Append(string.Format(CultureInfo.InvariantCulture, "BT /F{0} {1} Tf {2:0.##} {3:0.##} Td ({4}) Tj ET\n",
                        fonts.IndexOf(run.Font.Name) + 1, run.Size, run.X, run.Y, Escape(run.Text())));
                Obj(string.Format(CultureInfo.InvariantCulture, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << {2} >> >> /Contents {3} 0 R >>",
                    size.GetWidth(), size.GetTop(), resources, firstPage + 2 * i + 1));
                Obj($"<< /Length {latin1.GetByteCount(content.ToString())} >>\nstream\n{content}endstream");
            }
            var header = latin1.GetBytes("%PDF-1.4\n");
            var xref = new StringBuilder($"xref\n0 {offsets.Count + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets) xref.Append($"{offset + header.Length:D10} 00000 n \n");
            xref.Append($"trailer\n<< /Size {offsets.Count + 1} /Root 1 0 R >>\nstartxref\n{header.Length + body.Length}\n%%EOF\n");
            stream.Write(header, 0, header.Length);
            body.WriteTo(stream);
            var tail = latin1.GetBytes(xref.ToString());
            stream.Write(tail, 0, tail.Length);
        }

        private static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (var c in text)
            {
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\');
                sb.Append(c < 256 ? c : '?');
            }
            return sb.ToString();
        }
    }
}

namespace iText.Kernel.Pdf.Canvas
{
    /// <summary>Nothing draws on a page's canvas directly; content comes through layout.</summary>
    public class PdfCanvas
    {
    }
}

namespace iText.Kernel.Pdf.Xobject
{
    /// <summary>A form XObject that holds one line of text, shown where its image is placed and written with the document.</summary>
    public class PdfFormXObject
    {
        internal string Content { get; set; } = "";
        public PdfFormXObject(iText.Kernel.Geom.Rectangle bBox) { }
    }
}

namespace iText.Kernel.Pdf.Tagging
{
    public static class StandardRoles
    {
        public const string ARTIFACT = "Artifact";
        public const string H = "H";
    }
}
