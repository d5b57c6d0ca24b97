using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Board.Reporting.Tests
{
    /// <summary>
    /// Tests that write files: each test gets a temporary folder of its own, deleted afterwards.
    /// </summary>
    public abstract class TempFolderTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        protected TempFolderTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        internal string PathOf(string name)
        {
            return Path.Combine(_folder, name);
        }

        /// <summary>
        /// A PNG image of one colour, drawn here so that no image is shipped.
        /// </summary>
        internal static MemoryStream Png(int width, int height, Color color)
        {
            var stream = new MemoryStream();
            using (var bitmap = new Bitmap(width, height))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(color);
                }

                bitmap.Save(stream, ImageFormat.Png);
            }

            stream.Position = 0;
            return stream;
        }
    }
}
