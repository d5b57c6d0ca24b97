// Stand-in for Aspose.Words written from the calls in src/: run fonts to and from WordprocessingML run properties.
using System.Drawing;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words.Fonts
{
    /// <summary>
    /// Sizes are half-points in the file; a missing size is the document default of 12 points.
    /// </summary>
    internal static class FontXml
    {
        /// <summary>
        /// Carries only a run's font name, size, bold, italic, colour and underline to and from run
        /// properties. Aspose.Words keeps further properties such as strike-through and highlight,
        /// which this stub drops, and it reads every non-none underline back as single.
        /// </summary>
        internal static string Hex(Color color)
        {
            return color.IsEmpty ? "auto" : $"{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        internal static W.RunProperties Write(Font font)
        {
            var properties = new W.RunProperties();
            if (!string.IsNullOrEmpty(font.Name))
                properties.Append(new W.RunFonts { Ascii = font.Name, HighAnsi = font.Name, ComplexScript = font.Name, EastAsia = font.Name });
            if (font.Bold)
                properties.Append(new W.Bold());
            if (font.Italic)
                properties.Append(new W.Italic());
            if (!font.Color.IsEmpty)
                properties.Append(new W.Color { Val = Hex(font.Color) });
            var size = ((int) System.Math.Round(font.Size * 2)).ToString();
            properties.Append(new W.FontSize { Val = size }, new W.FontSizeComplexScript { Val = size });
            if (font.Underline == Underline.Single)
                properties.Append(new W.Underline { Val = W.UnderlineValues.Single });
            return properties;
        }

        internal static void Read(Font font, W.RunProperties properties)
        {
            font.Name = properties?.RunFonts?.Ascii?.Value;
            font.Size = double.TryParse(properties?.FontSize?.Val?.Value, out var halfPoints) ? halfPoints / 2 : 12;
            font.Bold = properties?.Bold != null && (properties.Bold.Val == null || properties.Bold.Val.Value);
            font.Italic = properties?.Italic != null && (properties.Italic.Val == null || properties.Italic.Val.Value);
            var underline = properties?.Underline?.Val;
            font.Underline = underline != null && underline.Value != W.UnderlineValues.None ? Underline.Single : Underline.None;
            var color = properties?.Color?.Val?.Value;
            font.Color = color == null || color == "auto" ? Color.Empty : Color.FromArgb(int.Parse("FF" + color, System.Globalization.NumberStyles.HexNumber));
        }
    }
}
