/*
 * Host-level settings, screen updating and culture, plus an interface for reaching them.
 */
using System.Globalization;

namespace Board.Reporting.Excel
{
    public interface IApplication
    {
        bool ScreenUpdating { get; set; }
        CultureInfo Culture { get; set; }
    }
    public interface IApplicationGetter 
    {
        IApplication Application { get; }
    }
}
