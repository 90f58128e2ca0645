/*
 * Builds pieces for iText PDF reports. changeAltDesc walks a parsed element tree and adds tables,
 * paragraphs and divs to a layout Document, setting fonts and giving cells that hold parenthesized
 * amounts a "negative" alternate description. Footer and HeaderFirst are page event handlers that
 * each treat the first event they receive as the first page. Footer fills its shared page-count
 * placeholder only when WriteTotal runs after the last page exists. DualOutputStream copies every
 * write to two streams, and formatNumber and formatDate turn raw values into HTML text fragments.
 */
using iText.Kernel.Events;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Tagging;
using iText.Kernel.Pdf.Xobject;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using System;
using System.Collections.Generic;
using System.IO;

namespace PICalcService.GenerateReports.Reports
{
    public class SharedReportHelper
    {
        // Handle quirk in iText html2pdf parsing the table cells, duplicating "Alternate Description"
        public static String changeAltDesc(IList<IElement> elements, String previous, Document document)
        {
            // Collects the parenthesized amounts found below this level so the Cell branch can
            // build its description; at top level nothing ever adds to it, so the top-level call
            // always returns "".
            String negativeAmounts = "";
            foreach (IElement element in elements)
            {
                // Dispatch matches the exact runtime class name, so a subclass of Table or Cell
                // with another name is not treated as one and falls through to the later branches.
                String type = element.GetType().Name;
                if (type == "Table")
                {
                    Table table = (Table)element;
                    table.SetFont(PdfFontFactory.CreateFont("Times-Roman"));
                    // The table's cells are handled before the table is added, so their
                    // descriptions and fonts are already in place; the returned text is dropped
                    // because amounts are kept per cell.
                    changeAltDesc(element.GetChildren(), "Table", document);
                    document.Add(table);
                }
                else if (type == "Cell")
                {
                    // Passing "Cell" means only Paragraph children of the cell are searched, and
                    // their Text children in turn. Example: a cell whose paragraph holds
                    // "(1,234.50)" returns "(1,234.50)", giving the description "negative
                    // (1,234.50)".
                    String cell = changeAltDesc(element.GetChildren(), "Cell", document);
                    // An empty result means no parenthesized text was found, and the cell keeps
                    // its default description.
                    if (cell.Length > 0)
                    {
                        ((Cell)element).GetAccessibilityProperties().SetAlternateDescription("negative " + cell);
                    }
                }
                else if (type == "Paragraph" && previous == "Cell")     // Paragraphs inside a cell - collect their negative amounts
                {
                    // Amounts from several paragraphs are joined with no separator, so two
                    // negatives give "(1)(2)".
                    negativeAmounts = negativeAmounts + changeAltDesc(element.GetChildren(), "Cell-Paragraph", document);
                    ((Paragraph)element).SetFont(PdfFontFactory.CreateFont("Times-Roman"));
                }
                else if (type == "Text" && previous == "Cell-Paragraph")        // If cell paragraph text is enclosed in ( and ) then it is a negative number
                {
                    String transText = ((Text)element).GetText().Trim();
                    // Text is trimmed first, so " (12.50) " still counts, while "-12.50" or
                    // "(12.50" do not.
                    if (transText.StartsWith("(") && transText.EndsWith(")")) negativeAmounts += transText;
                }
                else if (previous.Length == 0)  // Top-level elements outside tables - add these to the document
                {
                    // At top level only Paragraph and Div are added; any other top-level element
                    // type is dropped from the output.
                    Paragraph para = element as Paragraph;
                    if (para != null)
                    {
                        document.Add(para);
                    }
                    Div div = element as Div;
                    if (div != null)
                    {
                        document.Add(div);
                    }
                }
            }
            return negativeAmounts;
        }

        // Page event handler that writes the footer on every page and the header from the second page on
        public class Footer : IEventHandler
        {
            /// <summary>
            /// One form object is referenced by every page's "OF" image, so the single draw in
            /// WriteTotal appears on all pages.
            /// </summary>
            private PdfFormXObject placeholder;
            private string foot1;
            private string foot2;
            private string hdr1;
            private string hdr2;
            private int hdr1Ht;
            private int hdr2Ht;
            private float fontSize;

            private float y = 15f;
            private float width1 = 242f;
            private float width2 = 80f;
            private float width3 = 300f;
            private float gap = 30f;            // Spacing between footer columns

            /// <summary>
            /// Tracks the first event handled, not page number 1, so the handler must be registered
            /// before the first page is created.
            /// </summary>
            private bool isFirst = true;

            public Footer(string foot1, string foot2, string hdr1, string hdr2, int hdr1Ht, int hdr2Ht, float fontSize)
            {
                // The shared placeholder starts empty and is filled in by WriteTotal; every page
                // shows it, so every page shows the same total once the document is closed.
                this.placeholder = new PdfFormXObject(new Rectangle(30f, 7f));
                this.foot1 = foot1;
                this.foot2 = foot2;
                this.hdr1 = hdr1;
                this.hdr2 = hdr2;
                this.hdr1Ht = hdr1Ht;
                this.hdr2Ht = hdr2Ht;
                this.fontSize = fontSize;
            }

            public virtual void HandleEvent(Event @event)
            {
                PdfDocumentEvent docEvent = (PdfDocumentEvent)@event;
                PdfDocument pdf = docEvent.GetDocument();
                PdfPage page = docEvent.GetPage();
                int pageNumber = pdf.GetPageNumber(page);
                Rectangle pageSize = page.GetPageSize();
                var document = new Document(pdf, new PageSize(pageSize));
                // Footer columns sit 15 points above the page bottom: x=20, x2=20+242+30=292,
                // x3=292+80+30=402, and the page counter starts at 402+100=502.
                float x = 20f;
                float x2 = x + width1 + gap;
                float x3 = x2 + width2 + gap;

                PdfFont fontMono = PdfFontFactory.CreateFont("Courier");
                PdfFont fontBold = PdfFontFactory.CreateFont("Times-Bold");
                PdfFont fontNorm = PdfFontFactory.CreateFont("Times-Roman");

                // Header heights are distances down from the page top to each paragraph's bottom
                // edge. Example: top 792 and hdr1Ht 40 give a base of 752, so a larger height
                // places the line lower.
                float headerBase1 = pageSize.GetTop() - this.hdr1Ht;
                float headerBase2 = pageSize.GetTop() - this.hdr2Ht;

                var footerLeft = new Paragraph(this.foot1)
                    .SetFont(fontMono)
                    .SetFontSize(7f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetFixedPosition(x, this.y, this.width1+this.gap);
                // The ARTIFACT role keeps repeated footer text out of the tagged structure, so
                // assistive tools reading a tagged PDF skip it.
                footerLeft.GetAccessibilityProperties().SetRole(StandardRoles.ARTIFACT);
                var footerCapital = new Paragraph(this.foot2)
                    .SetFontSize(7f)
                    .SetFont(fontMono)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetFixedPosition(x2, this.y, this.width2 + this.gap);
                footerCapital.GetAccessibilityProperties().SetRole(StandardRoles.ARTIFACT);
                var footerPage = new Paragraph();
                // The time is read on each event, so pages rendered on either side of a minute
                // boundary can show different times.
                DateTime now = DateTime.Now;
                var footerDate = footerPage.Add(new Text(now.ToString("MM/dd/yyyy  hh:mm tt")).SetFontSize(7f))
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetFont(fontMono)
                    .SetFixedPosition(x3, this.y, this.width3 + this.gap);
                footerDate.GetAccessibilityProperties().SetRole(StandardRoles.ARTIFACT);
                // The page total is not known yet, so the placeholder image stands where the count
                // will later be drawn by WriteTotal.
                var footerDateTime = new Paragraph()
                        .Add(new Text("    PAGE ").SetFontSize(7f))
                        .Add(new Text(pageNumber.ToString()).SetFontSize(7f).SetFont(fontMono))
                        .Add(new Text(" OF ").SetFontSize(7f).SetFont(fontMono))
                        .Add(new Image(this.placeholder))
                        .SetFont(fontMono)
                        .SetTextAlignment(TextAlignment.LEFT)
                        .SetFixedPosition(x3 + 100f, y, width3 + gap);
                footerDateTime.GetAccessibilityProperties().SetRole(StandardRoles.ARTIFACT);
                document.Add(footerLeft)
                .Add(footerCapital)
                .Add(footerDate)
                .Add(footerDateTime);
                // Don't show a header until the second page
                if (this.isFirst)
                {
                    // The first page still receives the footer above; only the running header is
                    // skipped here, since HeaderFirst draws its own header on that page.
                    this.isFirst = false;
                    return;
                }
                var headerText = new Paragraph(this.hdr1)
                    .SetFont(fontBold)
                    .SetFontSize(fontSize)
                    .SetFixedPosition(0, headerBase1, page.GetPageSize().GetWidth())
                    .SetTextAlignment(TextAlignment.CENTER);
                var headerText2 = new Paragraph(this.hdr2)
                    .SetFont(fontNorm)
                    .SetFontSize(fontSize)
                    .SetFixedPosition(0, headerBase2, page.GetPageSize().GetWidth())
                    .SetTextAlignment(TextAlignment.CENTER);
                headerText.GetAccessibilityProperties().SetRole(StandardRoles.ARTIFACT);
                headerText2.GetAccessibilityProperties().SetRole(StandardRoles.ARTIFACT);
                document.Add(headerText).Add(headerText2);
            }
            public void WriteTotal(PdfDocument pdf)
            {
                // Draws the page count at the placeholder's origin. It must run after the last
                // page is added, or the count shown on every page is too low.
                new Canvas(this.placeholder, pdf).SetFont(PdfFontFactory.CreateFont("Courier")).SetFontSize(7f)
                    .ShowTextAligned(pdf.GetNumberOfPages().ToString(), 0, 0, TextAlignment.LEFT).Close();
            }
        }

        /// <summary>
        /// Draws the two header lines on the first event only, tagged as headings rather than
        /// artifacts, so the first-page title is part of the document structure, unlike Footer's
        /// repeated copy.
        /// </summary>
        public class HeaderFirst : IEventHandler
        {
            private string hdr1;
            private string hdr2;
            private int hdr1Ht;
            private int hdr2Ht;
            private float fontSize;

            private bool isFirst = true;

            public HeaderFirst(string hdr1, string hdr2, int hdr1Ht, int hdr2Ht, float fontSize)
            {
                this.hdr1 = hdr1;
                this.hdr2 = hdr2;
                this.hdr1Ht = hdr1Ht;
                this.hdr2Ht = hdr2Ht;
                this.fontSize = fontSize;
            }

            public virtual void HandleEvent(Event @event)
            {
                PdfDocumentEvent docEvent = (PdfDocumentEvent)@event;
                PdfDocument pdf = docEvent.GetDocument();
                PdfPage page = docEvent.GetPage();
                int pageNumber = pdf.GetPageNumber(page);
                Rectangle pageSize = page.GetPageSize();
                var document = new Document(pdf, new PageSize(pageSize));

                PdfFont fontBold = PdfFontFactory.CreateFont("Times-Bold");
                PdfFont fontNorm = PdfFontFactory.CreateFont("Times-Roman");

                float headerBase1 = pageSize.GetTop() - this.hdr1Ht;
                float headerBase2 = pageSize.GetTop() - this.hdr2Ht;

                // Both paragraphs are built on every event but added only when isFirst is still
                // set.
                var headerText = new Paragraph(this.hdr1)
                    .SetFont(fontBold)
                    .SetFontSize(fontSize)
                    .SetFixedPosition(0, headerBase1, page.GetPageSize().GetWidth())
                    .SetTextAlignment(TextAlignment.CENTER);
                var headerText2 = new Paragraph(this.hdr2)
                    .SetFont(fontNorm)
                    .SetFontSize(fontSize)
                    .SetFixedPosition(0, headerBase2, page.GetPageSize().GetWidth())
                    .SetTextAlignment(TextAlignment.CENTER);
                // Show this header only on the first page
                if (this.isFirst)
                {
                    // Accessibility settings
                    headerText.GetAccessibilityProperties().SetRole(StandardRoles.H);
                    headerText2.GetAccessibilityProperties().SetRole(StandardRoles.H);
                    this.isFirst = false;
                    document.Add(headerText).Add(headerText2);
                }
            }
        }

        // Helper class to write simultaneously to 2 output streams
        public class DualOutputStream : Stream
        {
            private readonly Stream _fileStream;
            private readonly Stream _memoryStream;

            public DualOutputStream(Stream fileStream, Stream memoryStream)
            {
                _fileStream = fileStream;
                _memoryStream = memoryStream;
            }

            public override void Flush()
            {
                _fileStream.Flush();
                _memoryStream.Flush();
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                throw new NotSupportedException();
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                _fileStream.SetLength(value);
                _memoryStream.SetLength(value);
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                // The file stream is written first; if that write throws, the memory stream does
                // not receive the same bytes.
                _fileStream.Write(buffer, offset, count);
                _memoryStream.Write(buffer, offset, count);
            }

            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position
            {
                get => throw new NotSupportedException();
                set => throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Returns an HTML fragment for a table cell. DBNull.Value converts to an empty string and
        /// yields "", while a null obj throws. Parsing follows the current culture, and zero or
        /// unparsable input gives "".
        /// </summary>
        public static string formatNumber(object obj, int dec)
        {
            double val;
            if (Double.TryParse(obj.ToString(), out val))
            {
                // The zero test runs before rounding, so 0.004 with dec 2 is not blank and becomes
                // "0.00" with trailing spacing.
                if (val == 0) return "";
                if (dec != -1)
                    val = Math.Round(val, dec);
                // Example: -1234.5 with dec 2 formats as "-1,234.50"; the next step turns it into
                // "<negative>  (1,234.50) </negative>", the parenthesized form that changeAltDesc
                // detects after HTML parsing.
                String valStr = dec == -1 ? val.ToString("#,0.###############") : val.ToString(String.Format("N{0}", dec)); // If -1 passed as argument, use largest decimal precision
                if (val < 0)
                    valStr = "<negative>  (" + valStr.Replace("-", "") + ") </negative>"; // Handles negative numbers and paren accounting
                else
                    valStr += "&nbsp;&thinsp;"; // Trailing spacing for positive numbers
                return valStr;
            }
            return "";
        }
        /// <summary>
        /// Parses with the current culture and reformats with the given pattern; unparsable text or
        /// DBNull gives "", and null throws.
        /// </summary>
        public static string formatDate(object date, String format)
        {
            DateTime val;
            if (DateTime.TryParse(date.ToString(), out val))
                return val.ToString(format);
            return "";
        }
    }
}
