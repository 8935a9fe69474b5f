using System;
using System.Windows.Forms;

namespace BIS_M_WinCE_App {

	public static class Common {
		
		/**
		 * Value of a character as 8 binary digits
		 */
		public static string ConvertCharToBinary(char value) {
			// PadLeft only pads, so values above 255 give more than 8 digits; 'A' (65) gives
			// "01000001".
			return Convert.ToString(value, 2).PadLeft(8, '0');
		}
		
		/**
		 * Shows an error message
		 */
		public static void ErrorMsgBox(string message) {
			MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
		}
	}
}
