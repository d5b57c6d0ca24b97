// Stand-in for Aspose.Words written from the calls in src/: ConvertUtil's unit conversions.
namespace Aspose.Words
{
    public static class ConvertUtil
    {
        private const double PointsPerInch = 72, PixelsPerInch = 96, MillimetersPerInch = 25.4;

        public static double PixelToPoint(double pixels)
        {
            return pixels * PointsPerInch / PixelsPerInch;
        }

        public static double PointToPixel(double points)
        {
            return points * PixelsPerInch / PointsPerInch;
        }

        public static double MillimeterToPoint(double millimeters)
        {
            return millimeters * PointsPerInch / MillimetersPerInch;
        }
    }
}
