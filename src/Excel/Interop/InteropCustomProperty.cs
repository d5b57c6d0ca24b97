/*
 * Wraps one worksheet custom property, exposing its name, its value as text via ToString, and its
 * removal from the sheet.
 */
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropCustomProperty : BaseWrapper<CustomProperty>, ICustomProperty
    {
        public string Name { get { return Data.Name; } }

        public string Value { get { return Data.Value.ToString(); } }

        internal InteropCustomProperty(CustomProperty data) : base(data)
        {
        }

        public void Delete()
        {
            Data.Delete();
        }
    }
}
