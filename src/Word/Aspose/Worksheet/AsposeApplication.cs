/*
 * Minimal application object for Word worksheets: Culture is fixed to en-US when the object is
 * built and cannot be set, and ScreenUpdating is only stored.
 */
using Board.Reporting.Excel;
using System;
using System.Globalization;

namespace Board.Reporting.Word.Aspose.Worksheet
{
    internal class AsposeApplication : IApplication
    {
        private readonly CultureInfo _cultureInfo;

        public bool ScreenUpdating { get; set; }

        public CultureInfo Culture
        {
            get { return _cultureInfo; }
            set { throw new NotImplementedException(); }
        }

        public AsposeApplication()
        {
            _cultureInfo = CultureInfo.CreateSpecificCulture("en-US");
        }
    }
}
