using System;
using System.IO;
using Board.Reporting.Report;
using Board.Reporting.Pdf;

namespace Board.Reporting.Excel
{
	/// <summary>
	/// Represents a Workbook.
	/// </summary>
    public interface IWorkbook : IApplicationGetter, IDisposable
    {
        /// <summary>
        /// Returns a collection that represents all the worksheets in the workbook.
        /// </summary>
        IWorksheetCollection Worksheets { get; }
        /// <summary>
        /// Returns an object that represents the custom document properties for the workbook.
        /// </summary>
        ICustomDocumentPropertyCollection CustomDocumentProperties { get; }
        /// <summary>
        /// Returns a collection of the defined names in the workbook.
        /// </summary>
        INameCollection Names { get; }

        /// <summary>
        /// Loads document from the specified file on disk.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        IWorkbook Load(string path);
        
        /// <summary>
        /// Saves the document to the specified file on disk.
        /// </summary>
        /// <param name="path">The path to the output file. File format is determined by the file extension.</param>
        void Save(string path);
        
        /// <summary>
        /// Saves to a new stream that the caller must dispose.
        /// </summary>
        Stream Save();

        /// <summary>
        /// Converts the workbook to PDF format and saves it into new stream.
        /// </summary>
        Stream SaveToPdf(PaperReportSectionSettings settings, PdfWorkbookFitMode fitMode);
    }
}
