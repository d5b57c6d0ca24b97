// Stand-in for Aspose.Words written from the calls in src/: HTML text written through the builder, parsed by HtmlAgilityPack.
using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace Aspose.Words.BuildingBlocks
{
    /// <summary>
    /// Walks the HTML: text becomes runs in the base font plus the bold, italic and underline of
    /// the tags around it; br is a line break; block tags start and end paragraphs.
    /// </summary>
    internal class HtmlImport
    {
        /// <summary>
        /// Keeps only text, line breaks, bold, italic and underline from the HTML, and turns block
        /// tags into paragraph breaks. Tables, lists, images and CSS come out as plain paragraphs
        /// of text, whereas DocumentBuilder.InsertHtml in Aspose.Words builds tables and images
        /// from them.
        /// </summary>
        private static readonly string[] Blocks = { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "li", "ul", "ol", "table", "tr", "blockquote", "pre" };
        private readonly DocumentBuilder _builder;
        private readonly Font _font;
        private bool _pendingParagraph;

        internal HtmlImport(DocumentBuilder builder, Font font)
        {
            _builder = builder;
            _font = font;
        }

        internal void Insert(string html)
        {
            var document = new HtmlDocument();
            document.LoadHtml(html ?? string.Empty);
            Walk(document.DocumentNode, _font.Clone());
        }

        private void Walk(HtmlNode node, Font font)
        {
            if (node.NodeType == HtmlNodeType.Text)
            {
                var text = Regex.Replace(HtmlEntity.DeEntitize(node.InnerText), @"\s+", " ");
                if (_builder.CurrentParagraph.Runs.Count == 0 || _pendingParagraph)
                    text = text.TrimStart();
                if (text.Length == 0)
                    return;
                BreakIfPending();
                _builder.Write(text, font);
                return;
            }
            if (node.NodeType != HtmlNodeType.Element && node.NodeType != HtmlNodeType.Document)
                return;
            var name = node.Name.ToLowerInvariant();
            if (name == "script" || name == "style" || name == "head")
                return;
            if (name == "br")
            {
                BreakIfPending();
                _builder.Write("\v", font);
                return;
            }
            var block = Blocks.Contains(name);
            if (block && _builder.CurrentParagraph.Runs.Count > 0)
                _pendingParagraph = true;
            font = font.Clone();
            if (name == "b" || name == "strong" || Regex.IsMatch(name, "^h[1-6]$"))
                font.Bold = true;
            if (name == "i" || name == "em")
                font.Italic = true;
            if (name == "u" || name == "ins")
                font.Underline = Underline.Single;
            foreach (var child in node.ChildNodes)
                Walk(child, font);
            if (block && _builder.CurrentParagraph.Runs.Count > 0)
                _pendingParagraph = true;
        }

        private void BreakIfPending()
        {
            if (_pendingParagraph)
                _builder.InsertBreak(BreakType.ParagraphBreak);
            _pendingParagraph = false;
        }
    }
}
