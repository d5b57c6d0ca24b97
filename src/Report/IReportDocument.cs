/*
 * Accumulates sources through Add, then renders everything into one stream through Save.
 */
using System.IO;

namespace Board.Reporting.Report
{
    public interface IReportDocument<in TSource>
    {
        void Add(TSource source);

        Stream Save();
    }
}
