/*
 * Wraps an Aspose.Cells Workbook behind IWorkbook. The constructor creates a one-sheet workbook
 * with an 11 point Calibri default style, Load swaps in a file's contents, and Save, Save(path)
 * and SaveToPdf write it out. Worksheets, CustomDocumentProperties and Names build a fresh wrapper
 * around the current library object on each read, so wrappers taken before a Load still refer to
 * the disposed workbook. The single _workbook field is the shared state. Dispose releases it and
 * sets it to null; after that, members that dereference it, such as Save or Worksheets, throw
 * NullReferenceException until Load is called.
 */
#region Using Directives

using System;
using System.IO;
using System.Linq;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Board.Reporting.Report;
using Board.Reporting.Pdf;
using Board.Reporting.Excel;

#endregion


namespace Board.Reporting.Excel.Aspose
{

	/// <summary>
	/// Represents a Workbook.
	/// </summary>
	public class AsposeWorkbook
        : IWorkbook
	{
        /// <summary>
        /// Sets the Aspose license.
        /// </summary>
        static AsposeWorkbook()
        {
            // Runs once, before the first instance or static access. An exception here surfaces as
            // TypeInitializationException and leaves the type unusable for the rest of the
            // process.
            new License().SetLicense("Aspose.Total.lic");
        }
        /// <summary>
        /// Replaced by Load and nulled by Dispose; every property reads it at call time.
        /// </summary>
        private Workbook _workbook;

        public IApplication Application
        {
            get { return new AsposeApplication(_workbook); }
        }

        /// <summary>
        /// Plain auto-property: the value is stored only here and is not forwarded to Aspose.
        /// </summary>
        public bool ScreenUpdating 
        {
            get; set; 
        }
        public IWorksheetCollection Worksheets 
        {
            get { return new AsposeWorksheetCollection(_workbook.Worksheets); }
        }

        public ICustomDocumentPropertyCollection CustomDocumentProperties
        {
            get { return new AsposeCustomDocumentPropertyCollection(_workbook.CustomDocumentProperties); }
        }

        public INameCollection Names
        {
            get { return new AsposeNameCollection(_workbook); }
        }


        public AsposeWorkbook()
        {
            _workbook = new Workbook();
            // Making the built-in Normal style the default gives unformatted cells Calibri 11.
            var st = _workbook.CreateBuiltinStyle(BuiltinStyleType.Normal);
            st.Font.Size = 11;
            st.Font.Name = "Calibri";
            _workbook.DefaultStyle = st;
            // Keep only the first worksheet of the new workbook.
            foreach (var ix in _workbook.Worksheets.Skip(1).Select(w => w.Index).ToList())
            {
                // The indexes are snapshotted with ToList first, because removing sheets while the
                // LINQ query still enumerates the live collection would break that enumeration.
                _workbook.Worksheets.RemoveAt(ix);
            }
        }

        /// <summary>
        /// Loads document from the specified file on disk.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        public IWorkbook Load(string path)
        {
            // The old workbook is disposed before loading. If new Workbook(path) then throws,
            // _workbook stays null.
            if (_workbook != null)
            {
                _workbook.Dispose();
                _workbook = null;
            }

            _workbook = new Workbook(path);
            return this;
        }

        /// <summary>
        /// Saves the document to the specified file on disk.
        /// </summary>
        /// <param name="path">The path to the output file. File format is determined by the file extension.</param>
		public void Save(string path)
		{
            _workbook.Save(path);
		}

        public Stream SaveToPdf(PaperReportSectionSettings settings, PdfWorkbookFitMode fitMode)
        {

            var saveOptions = new PdfSaveOptions
            {
                PrintingPageType = PrintingPageType.Default,
                PdfCompression = PdfCompressionCore.None,
                OptimizationType = PdfOptimizationType.Standard,
                EmbedStandardWindowsFonts = true
            };
            saveOptions.SetImageResample(600, 100);

	        // Page setup is written onto each worksheet itself, so these margin, paper, fit and
	        // orientation changes stay in the workbook and also appear in later Save calls.
	        foreach (Worksheet w in _workbook.Worksheets)
	        {
		        w.PageSetup.BottomMargin = settings.Margin.Bottom;
		        w.PageSetup.TopMargin = settings.Margin.Top;
		        w.PageSetup.LeftMargin = settings.Margin.Left;
		        w.PageSetup.RightMargin = settings.Margin.Right;
		        // Header and footer margins are zeroed and centering is off, so only the section
		        // margins position the content.
		        w.PageSetup.HeaderMargin = 0;
		        w.PageSetup.FooterMargin = 0;
		        w.PageSetup.CenterHorizontally = false;
		        w.PageSetup.CenterVertically = false;
		        // Turning off percent scaling lets the FitToPages values set below control the
		        // scaling instead of a zoom percentage.
		        w.PageSetup.IsPercentScale = false;

		        int row, column, frozenRows, frozenColumns;
		        // Frozen rows and columns become print titles that repeat on each page. A zero on
		        // either axis means no split there. Example: a freeze at row 2, column 1 gives
		        // PrintTitleColumns "$A:$A" and PrintTitleRows "$1:$2".
		        if (w.GetFreezedPanes(out row, out column, out frozenRows, out frozenColumns))
		        {
			        if (column > 0)
			        {
				        w.PageSetup.PrintTitleColumns = "$" + CellsHelper.ColumnIndexToName(0) + ":$" + CellsHelper.ColumnIndexToName(column - 1);
			        }
			        if (row > 0)
			        {
				        w.PageSetup.PrintTitleRows = "$" + CellsHelper.RowIndexToName(0) + ":$" + CellsHelper.RowIndexToName(row - 1);
			        }
		        }
		        // There is no default branch, so a value outside the five page sizes leaves the
		        // sheet's paper size as it was.
		        switch (settings.PageSize)
		        {
			        case ReportPageSize.A4:
				        w.PageSetup.PaperSize = PaperSizeType.PaperA4;
				        break;
			        case ReportPageSize.Letter:
				        w.PageSetup.PaperSize = PaperSizeType.PaperLetter;
				        break;
			        case ReportPageSize.A5:
				        w.PageSetup.PaperSize = PaperSizeType.PaperA5;
				        break;
					case ReportPageSize.Legal:
				        w.PageSetup.PaperSize = PaperSizeType.PaperLegal;
				        break;
			        case ReportPageSize.A3:
				        w.PageSetup.PaperSize = PaperSizeType.PaperA3;
				        break;
		        }
		        // A FitToPages value of 0 leaves that direction unconstrained. FitColsToPage
		        // squeezes all columns into one page width while rows run onto as many pages as
		        // needed; None and any other value constrain neither direction.
		        switch (fitMode)
		        {
			        case PdfWorkbookFitMode.FitToPage:
				        w.PageSetup.FitToPagesTall = 1;
				        w.PageSetup.FitToPagesWide = 1;
				        break;
			        case PdfWorkbookFitMode.FitColsToPage:
				        w.PageSetup.FitToPagesWide = 1;
				        w.PageSetup.FitToPagesTall = 0;
				        break;
			        default:
				        w.PageSetup.FitToPagesWide = 0;
				        w.PageSetup.FitToPagesTall = 0;
				        break;
		        }
				w.PageSetup.Orientation = settings.Landscape ? PageOrientationType.Landscape : PageOrientationType.Portrait;

	        }
            var stream = new MemoryStream();
            _workbook.Save(stream, saveOptions);
            // Rewinds the stream so the caller reads from the start; the caller owns the returned
            // stream and disposes it.
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        public Stream Save()
        {
            var stream = new MemoryStream();
            // Always writes xlsx, whatever format Load read.
            _workbook.Save(stream, SaveFormat.Xlsx);
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        public bool IsLicensed()
        {
            return _workbook.IsLicensed;
        }


        public override string ToString()
        {
            return GetType().ToString();
        }

        public void Dispose()
        {
            // Because the field is nulled, a second Dispose call throws NullReferenceException.
            _workbook.Dispose();
            _workbook = null;
        }
    }
}
