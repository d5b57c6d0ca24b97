/*
 * Takes one output folder, creates it if needed, and writes a small sample of each kind of file
 * through the library: an Aspose workbook saved as xlsx and pdf, an Excel interop workbook, Word
 * and PDF reports, and a PowerPoint deck. It then prints the snapshotter settings read from a
 * config file. The sheets share one table from FillTable, and the Word and PDF reports share the
 * page layout from Section and the title page from TitlePage. Most writers hand their document's
 * stream-returning save to Save, which copies the stream into a file. Main prints each Aspose
 * document's license state as its writer returns it.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Board.Reporting.Excel;
using Board.Reporting.Excel.Aspose;
using Board.Reporting.Excel.Interop;
using Board.Reporting.Pdf;
using Board.Reporting.Pdf.Aspose;
using Board.Reporting.PowerPoint;
using Board.Reporting.PowerPoint.Aspose;
using Board.Reporting.Report;
using Board.Reporting.Snapshot.Config;
using Board.Reporting.Word.Aspose;

namespace Board.Reporting.Example
{
    /// <summary>
    /// Calls the library as a caller would: one small file of each kind in the given folder.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string folder;
            try
            {
                // Any argument count other than one gives null. CreateDirectory also succeeds for
                // a folder that already exists and returns its full path.
                folder = args.Length == 1 ? Directory.CreateDirectory(args[0]).FullName : null;
            }
            catch (Exception)
            {
                // A path that cannot be created, such as one with invalid characters or no
                // permission, ends in the usage message rather than a crash.
                folder = null;
            }

            if (folder == null)
            {
                Console.Error.WriteLine("usage: Board.Reporting.Example <output folder>");
                return 1;
            }

            // The writers run one after another; an exception in one stops the rest, and Main then
            // returns no exit code.
            Console.WriteLine("AsposeWorkbook licensed: {0}", WriteAsposeWorkbook(folder));
            WriteInteropWorkbook(folder);
            Console.WriteLine("AsposeWordDocument licensed: {0}", WriteWordReport(folder));
            Console.WriteLine("AsposePdfDocument licensed: {0}", WritePdfReport(folder));
            Console.WriteLine("AsposePowerPointDocument licensed: {0}", WriteDeck(folder));
            PrintSnapshotterSettings();
            return 0;
        }

        /// <summary>
        /// The same small table for each kind of sheet: a bold, bordered header row, values and a
        /// formula that sums them, written cell by cell as a Word worksheet takes them.
        /// </summary>
        private static void FillTable(IWorksheet sheet)
        {
            // A 4 by 2 array indexed from 0; the loop adds one to each index because the sheet's
            // cells are counted from 1. So values[3,1] lands in row 4, column 2, the cell below
            // B2:B3, which hold 120 and 80.
            var values = new object[,]
            {
                { "Region", "Sales" },
                { "North", 120 },
                { "South", 80 },
                { "Total", "=SUM(B2:B3)" }
            };
            for (var row = 0; row < values.GetLength(0); row++)
            {
                for (var column = 0; column < values.GetLength(1); column++)
                {
                    sheet.GetCell(row + 1, column + 1).Value = values[row, column];
                }
            }

            // Cells (1,1) to (1,2), which hold "Region" and "Sales".
            var header = sheet.Cells[sheet.GetCell(1, 1), sheet.GetCell(1, 2)];
            header.Font.Bold = true;
            header.Borders.LineStyle = BorderStyle.Continuous;
            header.Borders.Weight = BorderWeight.Thin;
            header.Borders.Color = Color.Black;
        }

        private static bool WriteAsposeWorkbook(string folder)
        {
            // The using block keeps the workbook open through both saves and the license check.
            using (var workbook = new AsposeWorkbook())
            {
                var sheet = workbook.Worksheets[1];
                sheet.Name = "Sales";
                FillTable(sheet);
                // Covers B2:B3, the two sales values; with the threshold "100", only North's 120
                // is coloured.
                var condition = sheet.Cells[sheet.GetCell(2, 2), sheet.GetCell(3, 2)].FormatConditions
                    .AddCellValue(FormatConditionOperator.Greater, "100");
                condition.Interior.Color = Color.LightGreen;
                // The name spans the same two cells as the conditional format.
                workbook.Names.Add("SalesValues", sheet.Cells[sheet.GetCell(2, 2), sheet.GetCell(3, 2)]);
                workbook.CustomDocumentProperties.Set("Author", "Board.Reporting example", value => value);
                // Adds a second sheet; the first sheet keeps the table.
                workbook.Worksheets.Add("Notes").GetCell(1, 1).Value = "Figures in thousands.";

                Save(workbook.Save, Path.Combine(folder, "workbook.xlsx"));
                // SaveToPdf takes arguments, so a lambda wraps it to fit the parameterless
                // Func<Stream> that Save expects.
                Save(() => workbook.SaveToPdf(new PaperReportSectionSettings { Margin = new ReportMargin { Left = 1, Top = 1, Right = 1, Bottom = 1 } },
                    PdfWorkbookFitMode.FitColsToPage), Path.Combine(folder, "workbook.pdf"));
                return workbook.IsLicensed();
            }
        }

        /// <summary>
        /// Excel is handed in by the caller; under Mono there is no COM, so the workbook is not
        /// disposed (Dispose releases COM objects).
        /// </summary>
        private static void WriteInteropWorkbook(string folder)
        {
            var workbook = InteropWorkbook.Create(new Microsoft.Office.Interop.Excel.Application(), false, false, false);
            // Uses the same table as the Aspose workbook.
            FillTable(workbook.Worksheets[1]);
            var path = Path.Combine(folder, "interop.xlsx");
            // This workbook writes straight to a path rather than returning a stream, so the Save
            // helper is not used and the message is printed here.
            workbook.Save(path);
            Console.WriteLine("wrote {0}", path);
        }

        /// <summary>
        /// Each call builds a new settings object, so the Word and PDF reports do not share one.
        /// </summary>
        private static PaperReportSectionSettings Section()
        {
            var settings = new PaperReportSectionSettings
            {
                Margin = new ReportMargin { Left = 2, Top = 2.5, Right = 2, Bottom = 2.5 },
                Header = new PaperReportHeader { Top = 1 },
                Footer = new PaperReportFooter { Bottom = 1 }
            };
            // The header and footer parts are set after the initializer, once Header and Footer
            // have been assigned.
            settings.Header.Left.Text = "Board.Reporting";
            settings.Footer.Center.Text = "Page @PageNumber of @TotalPageNumber";
            return settings;
        }

        private static ReportFullPageSource TitlePage()
        {
            // The same title page opens the Word report, the PDF report and the deck.
            return new ReportFullPageSource
            {
                Background = Color.Navy,
                Title = "Quarterly report",
                TitleFont = new ReportFont { Family = "Arial", Size = 36, Bold = true, Foreground = Color.White },
                SubTitle = "Made by the Board.Reporting example",
                SubTitleFont = new ReportFont { Family = "Arial", Size = 18, Foreground = Color.White }
            };
        }

        private static bool WriteWordReport(string folder)
        {
            var document = new AsposeWordDocument(Section());
            document.Add(TitlePage());
            document.Add(new ReportTextSource { Text = "Sales by region:" });
            // The using block ends the worksheet before the document is saved below.
            using (var sheet = document.BeginWorksheet())
            {
                FillTable(sheet);
            }

            Save(document.Save, Path.Combine(folder, "report.docx"));
            return document.IsLicensed();
        }

        private static bool WritePdfReport(string folder)
        {
            // Unlike the Word report, this one holds no worksheet, only plain text and an HTML
            // text source.
            var document = new AsposePdfDocument(Section());
            document.Add(TitlePage());
            document.Add(new ReportTextSource { Text = "Sales rose in the North and fell in the South." });
            document.Add(new ReportHtmlTextSource { Html = "<p>The <b>North</b> region sold <i>120</i>.</p>" });
            Save(document.Save, Path.Combine(folder, "report.pdf"));
            return document.IsLicensed();
        }

        private static bool WriteDeck(string folder)
        {
            // The deck is built without paper section settings.
            var document = new AsposePowerPointDocument();
            document.Add(TitlePage());
            document.Add(new PowerPointTextSource { Name = "Summary", Content = "North: 120\nSouth: 80" });
            // Save runs inside this using, so the chart stream is still open while the deck is
            // written; it is disposed only afterwards.
            using (var image = DrawChart())
            {
                // The width and height of 400 and 300 match the bitmap drawn in DrawChart.
                document.Add(new PowerPointStreamSource
                {
                    Name = "Chart",
                    Annotation = "<p>North sold more than South.</p>",
                    OriginWidth = 400,
                    OriginHeight = 300,
                    Stream = image
                });
                Save(document.Save, Path.Combine(folder, "deck.pptx"));
            }

            return document.IsLicensed();
        }

        /// <summary>
        /// A small bar chart drawn here, so the example ships no image.
        /// </summary>
        private static Stream DrawChart()
        {
            // Not disposed here; the caller owns the returned stream.
            var stream = new MemoryStream();
            using (var bitmap = new Bitmap(400, 300))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                // Both bars end at y = 280 (60 + 220 and 133 + 147). Their heights of 220 and 147
                // keep nearly the 120 to 80 ratio of the sales figures (147 / 220 ≈ 0.67).
                graphics.FillRectangle(Brushes.SteelBlue, 60, 60, 100, 220);
                graphics.FillRectangle(Brushes.Orange, 240, 133, 100, 147);
                bitmap.Save(stream, ImageFormat.Png);
            }

            // Writing the PNG leaves the position at the end; rewinding lets readers start at the
            // first byte.
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        private static void Save(Func<Stream> save, string path)
        {
            // Both streams are disposed once the copy is done; File.Create overwrites any existing
            // file.
            using (var stream = save())
            using (var file = File.Create(path))
            {
                // CopyTo reads from the stream's current position onward, so only bytes after that
                // position reach the file.
                stream.CopyTo(file);
            }

            // Printed only after both streams are closed, so the file is complete when it is
            // reported.
            Console.WriteLine("wrote {0}", path);
        }

        private static void PrintSnapshotterSettings()
        {
            // The file is looked up next to the executable, not in the current working directory.
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "snapshotter.config");
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = path },
                ConfigurationUserLevel.None);
            // If the file has no "snapshotter" section, GetSection gives null and the call to
            // Convert throws.
            var settings = ((SnapshotterConfigurationSection) configuration.GetSection("snapshotter")).Convert(path);
            Console.WriteLine("snapshotter settings from {0}:", path);
            // Prints every public property through reflection; values appear as their ToString
            // gives them, and the order of GetProperties is not guaranteed.
            foreach (var property in typeof(SnapshotterConfiguration).GetProperties())
            {
                Console.WriteLine("  {0} = {1}", property.Name, property.GetValue(settings));
            }
        }
    }
}
