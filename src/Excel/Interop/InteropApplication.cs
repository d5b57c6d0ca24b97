/*
 * Wraps the Excel Application, passing ScreenUpdating straight through; Culture reads and writes
 * the culture of the calling thread, not anything on the Excel object.
 */
using System.Globalization;
using System.Threading;
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropApplication : BaseWrapper<Application>, IApplication
    {
        public bool ScreenUpdating
        {
            get { return Data.ScreenUpdating; }
            set { Data.ScreenUpdating = value; }
        }

        public CultureInfo Culture
        {
            get { return Thread.CurrentThread.CurrentCulture; }
            set { Thread.CurrentThread.CurrentCulture = value; }
        }

        internal InteropApplication(Application data) : base(data) { }
    }
}
