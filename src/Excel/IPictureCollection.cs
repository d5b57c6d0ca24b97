using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Board.Reporting.Excel
{
    /// <summary>
    /// A collection of pictures.
    /// </summary>
    public interface IPictureCollection : IEnumerable<IPicture>
    {
        /// <summary>
        /// Adds a picture to the worksheet and returns it.
        /// </summary>
        IPicture Add(IRange range, Stream stream);
    }
}
