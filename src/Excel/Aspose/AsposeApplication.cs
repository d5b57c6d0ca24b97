/*
 * Adapts an Aspose Workbook to IApplication, sending culture reads and writes to the workbook's
 * settings.
 */
using System.Globalization;
using Aspose.Cells;


namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeApplication : BaseWrapper<Workbook>, IApplication
	{
		
		#region Properties
		/// <summary>
		/// A plain stored value; changing it does not touch the workbook.
		/// </summary>
		public bool ScreenUpdating
		{
			get;
			set;
		}
		
		public CultureInfo Culture
		{
			get { return Data.Settings.CultureInfo; }
			set { Data.Settings.CultureInfo = value; }
		}
		
		#endregion
		
		
		#region Ctors

		public AsposeApplication(Workbook data) : base(data)
		{

		}

		#endregion
	}
}
