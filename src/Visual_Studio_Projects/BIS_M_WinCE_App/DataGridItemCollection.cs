using System.Collections.Generic;

namespace BIS_M_WinCE_App {

	/**
	 * One data item: start address, format (CH, BY, HE, BI), data and number of bytes
	 */
	public class DataGridItem {
		public uint Address { get; set; }
		public string Format { get; set; }
		public string Data { get; set; }
		/// <summary>
		/// Number of bytes set on OK: the count of values, or the count of characters in CH format.
		/// </summary>
		public uint Length { get; set; }
	}
	
	/**
	 * The data items shown in the grid of the main window
	 */
	public class DataGridItemCollection : List<DataGridItem> {
	}
}
