/*
 * Checks whether two presentation files match slide by slide. It opens both files and fails if
 * their slide counts differ. Otherwise it renders a thumbnail of each slide pair, compares the
 * thumbnails pixel by pixel, and then compares the slides' notes text. The first difference stops
 * the check and sets errorMessage, either to "different count" or to the 1-based slide number,
 * such as "slide 3" for the third slide.
 */
using System;
using System.Drawing;
using Aspose.Slides;

namespace Board.Reporting.PowerPoint.Aspose
{
    public static class AsposePowerPointComparison
    {
        /// <summary>
        /// Compares the actual presentation with the expected presentation 
        /// </summary>
        /// <param name="expectedPath">Path of the expected presentation</param>
        /// <param name="actualPath">Path of the actual presentation.</param>
        /// <param name="errorMessage">If the presentations not identical, returns an error message description.</param>
        /// <returns> false if not identical.</returns>
        public static bool Compare(string expectedPath, string actualPath, out string errorMessage)
        {
            var expectedPresentation = new Presentation(expectedPath);
            var actualPresentation = new Presentation(actualPath);

            errorMessage = String.Empty;

            if (expectedPresentation.Slides.Count != actualPresentation.Slides.Count)
            {
                errorMessage = "different count";
                return false;
            }
            // Slides are paired by index, and the counts were checked equal above, so each index
            // is valid in both presentations.
            for (int slideNumber = 0; slideNumber < expectedPresentation.Slides.Count; slideNumber++)
            {
                var expectedThumbnail = expectedPresentation.Slides[slideNumber].GetThumbnail();
                var actualThumbnail = actualPresentation.Slides[slideNumber].GetThumbnail();
                if (Compare(expectedThumbnail, actualThumbnail) == false)
                {
                    errorMessage = $"slide {slideNumber + 1}";
                    return false;
                }

                // Each step of the chain yields null when a slide has no notes, so two slides
                // without notes match, while a missing notes frame and an empty notes text do not.
                var expectedNote = expectedPresentation.Slides[slideNumber].NotesSlideManager?.NotesSlide?.NotesTextFrame?.Text;
                var actualNote = actualPresentation.Slides[slideNumber].NotesSlideManager?.NotesSlide?.NotesTextFrame?.Text;
                if (expectedNote != actualNote)
                {
                    errorMessage = $"slide {slideNumber + 1}";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false at once when the sizes differ. Otherwise it scans columns left to right,
        /// each column top to bottom, and stops at the first pixel whose colors differ.
        /// </summary>
        private static bool Compare(Bitmap bmp1, Bitmap bmp2)
        {
            bool result = true;
            bool cancel = false;
            if (bmp1.Size == bmp2.Size)
            {
                for (int x = 0; x < bmp1.Width; x++)
                {
                    for (int y = 0; y < bmp1.Height; y++)
                    {
                        if (bmp1.GetPixel(x, y) != bmp2.GetPixel(x, y))
                        {
                            result = false;
                            cancel = true;
                            break;
                        }
                    }
                    if (cancel)
                        break;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
    }
}
