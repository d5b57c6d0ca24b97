// Stand-in for Aspose.Pdf written from the calls in src/: text and HTML fragments, their text state and the fonts they find.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using PdfSharpCore.Utils;

namespace Aspose.Pdf.Text
{
    public class TextSegment
    {
        public TextSegment(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Read-only in this stub, unlike Aspose.Pdf, where TextSegment.Text can also be set.
        /// </summary>
        public string Text { get; }
    }

    public class TextSegmentCollection : Collection<TextSegment>
    {
    }

    /// <summary>
    /// Text in one text state, wrapped at word boundaries; in a header or footer, $p and $P become the page
    /// number and page count.
    /// </summary>
    public class TextFragment : BaseParagraph
    {
        public TextFragment() : this(null)
        {
        }

        public TextFragment(string text)
        {
            Segments = new TextSegmentCollection();
            TextState = new TextState();
            if (text != null)
                Segments.Add(new TextSegment(text));
        }

        public TextSegmentCollection Segments { get; }
        public TextState TextState { get; }

        public string Text
        {
            get { return string.Concat(Segments.Select(s => s.Text)); }
            set
            {
                Segments.Clear();
                Segments.Add(new TextSegment(value));
            }
        }

        internal override List<Piece> Layout(double width, HorizontalAlignment inherited)
        {
            var run = new Run(Text, TextState.ToFont(XFontStyle.Regular), TextState.Brush);
            return Typesetter.Text(new[] { run }, width, TextState.Align ?? inherited);
        }
    }

    /// <summary>
    /// HTML written as text in the text state, keeping bold, italic, underline and line and paragraph breaks.
    /// </summary>
    public class HtmlFragment : BaseParagraph
    {
        private static readonly string[] Blocks = { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "li", "ul", "ol", "tr", "table", "blockquote" };
        private readonly string _html;

        public HtmlFragment(string html)
        {
            _html = html;
        }

        public TextState TextState { get; set; }

        internal override List<Piece> Layout(double width, HorizontalAlignment inherited)
        {
            var state = TextState ?? new TextState();
            var document = new HtmlDocument();
            document.LoadHtml(_html ?? string.Empty);
            var runs = new List<Run>();
            Walk(document.DocumentNode, state, XFontStyle.Regular, runs);
            return Typesetter.Text(runs, width, state.Align ?? inherited);
        }

        private static void Walk(HtmlNode node, TextState state, XFontStyle style, List<Run> runs)
        {
            foreach (var child in node.ChildNodes)
            {
                if (child.NodeType == HtmlNodeType.Text)
                {
                    var text = Regex.Replace(HtmlEntity.DeEntitize(child.InnerText), @"\s+", " ");
                    runs.Add(new Run(text, state.ToFont(style), state.Brush));
                    continue;
                }

                var name = child.Name.ToLowerInvariant();
                if (child.NodeType != HtmlNodeType.Element || name == "script" || name == "style" || name == "head")
                    continue;
                if (name == "br")
                {
                    runs.Add(new Run("\n", state.ToFont(style), state.Brush));
                    continue;
                }

                var inner = style;
                if (name == "b" || name == "strong" || (name.Length == 2 && name[0] == 'h' && char.IsDigit(name[1])))
                    inner |= XFontStyle.Bold;
                if (name == "i" || name == "em")
                    inner |= XFontStyle.Italic;
                if (name == "u")
                    inner |= XFontStyle.Underline;

                var block = Blocks.Contains(name);
                if (block)
                    Break(runs, state, style);
                Walk(child, state, inner, runs);
                if (block)
                    Break(runs, state, style);
            }
        }

        private static void Break(List<Run> runs, TextState state, XFontStyle style)
        {
            if (runs.Count > 0 && !runs[runs.Count - 1].Text.EndsWith("\n", StringComparison.Ordinal))
                runs.Add(new Run("\n", state.ToFont(style), state.Brush));
        }
    }

    [Flags]
    public enum FontStyles
    {
        Regular = 0,
        Bold = 1,
        Italic = 2
    }

    public class TextState
    {
        public TextState()
        {
            FontSize = 12;
            ForegroundColor = Color.Black;
        }

        public Font Font { get; set; }
        public float FontSize { get; set; }
        public Color ForegroundColor { get; set; }
        public bool Underline { get; set; }
        public FontStyles FontStyle { get; set; }

        public HorizontalAlignment HorizontalAlignment
        {
            set { Align = value; }
        }

        internal HorizontalAlignment? Align { get; private set; }

        internal XBrush Brush => (ForegroundColor ?? Color.Black).Brush;

        /// <summary>
        /// The font of this state, with the styles of the markup around the text added.
        /// </summary>
        internal XFont ToFont(XFontStyle markup)
        {
            var style = (XFontStyle) (int) FontStyle | markup | (Underline ? XFontStyle.Underline : XFontStyle.Regular);
            var family = (Font ?? FontRepository.FindFont("Arial", true)).FontName;
            return new XFont(family, FontSize > 0 ? FontSize : 12, style, new XPdfFontOptions(PdfFontEncoding.Unicode));
        }
    }

    public class Font
    {
        internal Font(string fontName)
        {
            FontName = fontName;
        }

        public string FontName { get; }
    }

    /// <summary>
    /// Finds installed font families through PdfSharpCore's font resolver; Arial, Times New Roman and Courier New,
    /// when not installed, are found as their metric-compatible Liberation families.
    /// </summary>
    public static class FontRepository
    {
        private static readonly FontResolver Installed = new FontResolver { NullIfFontNotFound = true };

        private static readonly Dictionary<string, string> Substitutes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Arial", "Liberation Sans" },
            { "Helvetica", "Liberation Sans" },
            { "Times New Roman", "Liberation Serif" },
            { "Times", "Liberation Serif" },
            { "Courier New", "Liberation Mono" },
            { "Courier", "Liberation Mono" }
        };

        /// <summary>
        /// Throws when no installed family matches; fonts are always embedded, so isEmbedded changes nothing.
        /// </summary>
        public static Font FindFont(string fontName, bool isEmbedded)
        {
            string substitute;
            if (Installed.ResolveTypeface(fontName, false, false) != null)
                return new Font(fontName);
            if (Substitutes.TryGetValue(fontName, out substitute) && Installed.ResolveTypeface(substitute, false, false) != null)
                return new Font(substitute);
            // Throws ArgumentException here, where Aspose.Pdf's FindFont throws
            // FontNotFoundException for a font it cannot find.
            throw new ArgumentException("Font '" + fontName + "' is not installed.", nameof(fontName));
        }
    }
}
