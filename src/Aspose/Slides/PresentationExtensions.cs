/*
 * Adds slides to an Aspose.Slides presentation from layouts looked up by name, and finds a slide's
 * title, subtitle and content placeholders by shape name.
 */
using System.Linq;

namespace Aspose.Slides
{
    internal static class PresentationExtensions
    {
        internal static ISlide AddNewSectionHeader(this Presentation presentation)
        {
            // First throws if the presentation has no layout with this name.
            return presentation.Slides.AddEmptySlide(presentation.LayoutSlides.First(layout => layout.Name == @"SectionHeader"));
        }

        internal static ISlide AddNewContentSlide(this Presentation presentation, string name)
        {
            var withTitle = !string.IsNullOrEmpty(name);
            // A non-empty name selects the TitleAndContent layout and fills its title; otherwise
            // the Content layout is used without a title.
            var slide = presentation.Slides.AddEmptySlide(presentation.LayoutSlides.First(layout => layout.Name == (withTitle ? @"TitleAndContent" : @"Content")));

            if (withTitle)
                (slide.Shapes.OfType<AutoShape>().First(s => s.Name == @"Title 1")).TextFrame.Text = name;

            return slide;
        }

        internal static AutoShape GetContentPlaceholder(this ISlide slide)
        {
            // Each lookup returns the first AutoShape with the given name and throws if none has
            // it.
            return slide.Shapes.OfType<AutoShape>().First(s => s.Name == @"Content Placeholder 2");
        }

        internal static AutoShape GetTitlePlaceholder(this ISlide slide)
        {
            return slide.Shapes.OfType<AutoShape>().First(s => s.Name == @"Title 1");
        }

        internal static AutoShape GetSubTitlePlaceholder(this ISlide slide)
        {
            return slide.Shapes.OfType<AutoShape>().First(s => s.Name == @"Text Placeholder 2");
        }
    }
}
