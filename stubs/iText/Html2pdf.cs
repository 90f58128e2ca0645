// Stands in for iText 7's pdfHTML converter (no registry here serves it): turns simple HTML (table,
// tr, td or th, p, div, and inline tags and entities) into layout elements.
using iText.Layout.Element;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace iText.Html2pdf
{
    public static class HtmlConverter
    {
        private static readonly Regex Token = new Regex(@"<(/?)(\w+)[^>]*?(/?)>|([^<]+)", RegexOptions.Compiled);

        public static IList<IElement> ConvertToElements(string html)
        {
            var top = new List<IElement>();
            var blocks = new Stack<IElement>();   // open table, cell and div elements
            Paragraph paragraph = null;           // the paragraph that text goes into

            void AddBlock(IBlockElement block)
            {
                switch (blocks.Count == 0 ? null : blocks.Peek())
                {
                    case Cell cell: cell.Add(block); break;
                    case Div div: div.Add(block); break;
                    default: top.Add(block); break;
                }
            }

            foreach (Match m in Token.Matches(html))
            {
                if (m.Groups[4].Success)
                {
                    var text = WebUtility.HtmlDecode(m.Groups[4].Value).Replace('\u00a0', ' ').Replace('\u2009', ' ');
                    if (text.Trim().Length == 0 && paragraph == null) continue;
                    if (paragraph == null) AddBlock(paragraph = new Paragraph());
                    paragraph.Add(new Text(text));
                    continue;
                }
                bool closing = m.Groups[1].Value == "/";
                // Only table, tr, td, th, div, p and br change anything here, and all attributes
                // are ignored, so th is laid out exactly like td. The real pdfHTML, by contrast,
                // applies CSS and its default stylesheet to every element.
                switch (m.Groups[2].Value.ToLowerInvariant())
                {
                    case "table":
                        paragraph = null;
                        if (closing) { blocks.Pop(); break; }
                        var table = new Table();
                        AddBlock(table);
                        blocks.Push(table);
                        break;
                    case "tr":
                        if (!closing && blocks.Peek() is Table t && t.Rows.Count > 0) t.StartNewRow();
                        break;
                    case "td":
                    case "th":
                        paragraph = null;
                        if (closing) { blocks.Pop(); break; }
                        var cell = new Cell();
                        ((Table)blocks.Peek()).AddCell(cell);
                        blocks.Push(cell);
                        break;
                    case "div":
                        paragraph = null;
                        if (closing) { blocks.Pop(); break; }
                        var div = new Div();
                        AddBlock(div);
                        blocks.Push(div);
                        break;
                    case "p":
                    case "br":
                        paragraph = null;
                        break;
                }
            }
            return top;
        }
    }
}
