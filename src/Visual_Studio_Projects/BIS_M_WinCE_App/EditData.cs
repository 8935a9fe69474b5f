/*
 * Edits one entry of a DataGridItemCollection: its start address, data format and data text. The
 * constructor stores the collection and index and copies the address and format code, and Load
 * fills the data text and syncs the title and format list. Each key press in the data field goes
 * to a handler for the current DataFormat, which marks the key handled and edits the text itself.
 * The value formats keep a fixed layout of space-separated values (2 hex, 3 decimal or 8 binary
 * digits). Those handlers read selectionStart, which the 25 ms input timer samples while showing
 * the address under the cursor. Picking another list entry converts the text between formats, and
 * OK validates it, writes address, format, data and length back into the entry and sets
 * DialogResult.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace BIS_M_WinCE_App {

    public partial class EditData : Form {
		
		/**
		 * Collection of the data bindings
		 */
		private DataGridItemCollection input;
		
		/**
		 * Index in the list of bindings
		 */
		private int binding_idx;
		
		/**
		 * Cursor position in the data field, refreshed by the input timer
		 */
		private int selectionStart;
		
		/**
		 * Current data format (CH, BY, HE, BI)
		 */
		public string DataFormat;
		
		/**
		 * Set while the input timer is working
		 */
		private bool timerevent;
		
		/// <summary>
		/// Windows CE keyboard API; SuppressKey and tbNewData_KeyDown call it with all-zero
		/// arguments after marking a key handled.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "keybd_event", SetLastError = true)]
		private static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);
		
		/**
		 * Constructor of the Edit Data
		 */
		public EditData(ref DataGridItemCollection oBindingSet, int index) {
			// Must come first, because the lines below write to controls that InitializeComponent
			// creates; index must be valid for the collection.
			InitializeComponent();
			this.input = oBindingSet;
			this.binding_idx = index;
			
			tbNewAddress.Text = input[binding_idx].Address.ToString();
			DataFormat = input[binding_idx].Format;
			// The position box starts at the base address, which matches a cursor at offset 0 of
			// the data.
			tbDataPos.Text    = tbNewAddress.Text;
			
			// The designer creates the position label hidden; this shows it and starts the timer
			// that keeps selectionStart current.
			tbNewData_Enable();
		}

		/**
		 * On load 
		 */
		private void EditData_Load(object sender, EventArgs e) {
			// SetDataFormat sets the list's SelectedIndex, which can raise
			// lbDataFormat_SelectedIndexChanged. DataFormat already holds the same code from the
			// constructor, so that handler returns without converting the text just loaded.
			tbNewData.Text = input[binding_idx].Data;
			SetFormTitle(DataFormat);
			SetDataFormat(DataFormat);
		}

		/**
		 * On click on "OK" button
		 */
		private void btnOk_Click(object sender, EventArgs e) {

			// Empty data leaves the dialog open and the entry unchanged.
			if (tbNewData.Text.Length == 0) {
				return;
			}
			
			uint length;
			
			// Value formats count one byte per space-separated value and Char counts one per
			// character. Example: "0A FF 10" gives 3 values; at address 1048575 the sum is
			// 1048578, which is above 1048577, so the edit is refused.
			switch (DataFormat) {
				case "HE":
				case "BI":
				case "BY":
					string[] values = tbNewData.Text.Split(' ');
					
					if (values.Length + Convert.ToUInt32(tbNewAddress.Text) > 1048577L) {
						Common.ErrorMsgBox("Address and Data may exceed memory!");
						return;
					}
					
					if (!CheckValues(values)) {
						return;
					}
					
					length = (uint)values.Length;
					break;
					
				default:
					if (tbNewData.Text.Length + Convert.ToUInt32(tbNewAddress.Text) > 1048577L) {
						Common.ErrorMsgBox("Address and Data may exceed memory!");
						return;
					}
					
					length = (uint)tbNewData.Text.Length;
					break;
			}
			
			// The entry is written only after every check has passed, so a refused edit leaves it
			// untouched.
			input[binding_idx].Address = Convert.ToUInt32(tbNewAddress.Text);
			input[binding_idx].Format = DataFormat;
			input[binding_idx].Data = tbNewData.Text;
			input[binding_idx].Length = length;
			
			// Setting DialogResult closes a form shown with ShowDialog and returns OK to the
			// caller.
			this.DialogResult = DialogResult.OK;
		}

		/**
		 * Checks the space separated values of the current format
		 */
		private bool CheckValues(string[] values) {
			
			// position sums the value lengths so far, and adding i counts the single spaces before
			// value i. Example: in "0A F 12", at i=1 position is 3, so the selection starts at
			// 3-1+1=3, on "F".
			int digits = GetDigits(DataFormat);
			int position = 0;
			
			for (int i = 0; i < values.Length; i++) {
				
				position += values[i].Length;
				
				if (values[i].Length > 0 && values[i].Length != digits) {
					tbNewData.Select(position - values[i].Length + i, values[i].Length);
					Common.ErrorMsgBox("Use " + digits + "-digit " + GetFormatName(DataFormat) + " format!");
					return false;
				}
				
				// Split(' ') yields an empty part for two adjacent spaces or for a leading or
				// trailing space.
				if (values[i].Length == 0) {
					Common.ErrorMsgBox("Too much space used!");
					return false;
				}
				
				try {
					// The parse only validates the digits for the format's radix; its result is
					// discarded.
					Convert.ToUInt32(values[i], GetRadix(DataFormat));
				} catch (FormatException) {
					tbNewData.Select(position - values[i].Length + i, values[i].Length);
					Common.ErrorMsgBox(GetInvalidFormatMessage(DataFormat));
					return false;
				}
			}
			
			return true;
		}

		/**
		 * On change the content type
		 */
		public void SetFormTitle(string Format) {
			switch (Format) {
				case "HE":
					this.Text = "Edit data... [HEX]";
					break;
				case "CH":
					this.Text = "Edit data... [CHAR]";
					break;
				case "BI":
					this.Text = "Edit data... [BIN]";
					break;
				case "BY":
					this.Text = "Edit data... [BYTE]";
					break;
				default:
					this.Text = "Edit data...";
					break;
			}
		}
		
		/**
		 * Sets the data format, its list entry and the maximum input length
		 */
		private void SetDataFormat(string Format) {
			// A format with width w takes n*(w+1)-1 characters for n values: 8192 values give
			// 32767 decimal and 24575 hex characters, 7281 binary values give 65528, and Char
			// allows 8192 characters. An unknown code selects the Char entry but stays in
			// DataFormat unchanged.
			switch (Format) {
				case "BY":
					SetLbDataFormatIndex("BY");
					DataFormat = Format;
					tbNewData.MaxLength = 32767;
					break;
				case "HE":
					SetLbDataFormatIndex("HE");
					DataFormat = Format;
					tbNewData.MaxLength = 24575;
					break;
				case "BI":
					SetLbDataFormatIndex("BI");
					DataFormat = Format;
					tbNewData.MaxLength = 65528;
					break;
				default:
					SetLbDataFormatIndex("CH");
					DataFormat = Format;
					tbNewData.MaxLength = 8192;
					break;
			}
		}
		
		/**
		 * Selects the list entry of a data format
		 */
		private void SetLbDataFormatIndex(string Format) {
			// The indexes follow the order of the designer's items: Char, Byte, Hex, Bin.
			switch (Format) {
				case "BY":
					lbDataFormat.SelectedIndex = 1;
					break;
				case "HE":
					lbDataFormat.SelectedIndex = 2;
					break;
				case "BI":
					lbDataFormat.SelectedIndex = 3;
					break;
				default:
					lbDataFormat.SelectedIndex = 0;
					break;
			}
		}
		
		/**
		 * On change of the data format: converts the data into the new format
		 */
		private void lbDataFormat_SelectedIndexChanged(object sender, EventArgs e) {
			
			string target;
			
			switch (lbDataFormat.SelectedIndex) {
				case 0: target = "CH"; break;
				case 1: target = "BY"; break;
				case 2: target = "HE"; break;
				case 3: target = "BI"; break;
				default:
					// Index -1, meaning no entry is selected, empties the data text.
					tbNewData.Text = "";
					return;
			}
			
			// This also ends the events raised when SetDataFormat or SetLbDataFormatIndex reselect
			// the current format's entry, so those calls never start a conversion.
			if (DataFormat == target || (DataFormat != "CH" && DataFormat != "BY" && DataFormat != "HE" && DataFormat != "BI")) {
				return;
			}
			
			if (target == "BI") {
				
				int datalength;
				
				switch (DataFormat) {
					// The byte count comes from the text length before converting: "0A FF" has
					// length 5, so (5+1)/3 = 2; "010 255" has length 7, so 8/4 = 2.
					case "HE": datalength = (tbNewData.Text.Length + 1) / 3; break;
					case "BY": datalength = (tbNewData.Text.Length + 1) / 4; break;
					default: datalength = tbNewData.Text.Length; break;
				}
				
				if (!CheckBinaryMaxLength(datalength, true)) {
					// Too many bytes for binary: the list goes back to the current format's entry,
					// and the event this raises returns at the equality check.
					SetDataFormat(DataFormat);
					SetFormTitle(DataFormat);
					return;
				}
			}
			
			string result;
			
			if (DataFormat == "CH") {
				result = ConvertChars(target);
			} else if (!ConvertValues(DataFormat, target, out result)) {
				return;
			}
			
			// DataFormat and the length limit change before the converted text is stored.
			SetDataFormat(target);
			SetFormTitle(target);
			tbNewData.Text = result;
		}
		
		/**
		 * Converts the characters of the data field into the target format
		 */
		private string ConvertChars(string target) {
			
			string result = "";
			
			for (int i = 0; i < tbNewData.Text.Length; i++) {
				
				// Characters 500 to 502 are placeholders that map to the three GetSpecials entries
				// rather than to their own codes.
				int special = tbNewData.Text[i] - 500;
				
				if (special >= 0 && special <= 2) {
					result += FormatSpecial(special, target);
				} else {
					// A char converts to its UTF-16 code; for example 'A' (65) becomes "41 " in
					// hex and "065 " in decimal.
					result += FormatValue(Convert.ToUInt32(tbNewData.Text[i]), target);
				}
			}
			
			// Each value format appends a trailing space, so the last one is trimmed.
			return result.Trim(' ');
		}
		
		/**
		 * Converts the space separated values of the data field into the target format
		 */
		private bool ConvertValues(string format, string target, out string result) {
			
			result = "";
			
			// Leading and trailing spaces are trimmed in the text box itself, so only inner double
			// spaces count as too much space.
			tbNewData.Text = tbNewData.Text.Trim(' ');
			string[] values = tbNewData.Text.Split(' ');
			
			int digits = GetDigits(format);
			string[] specials = GetSpecials(format);
			int idx = 0;
			
			try {
				// For empty text Split gives one empty part, so result stays empty and the
				// conversion succeeds.
				if (values.Length > 0 && values[0].Length > 0) {
					
					for (idx = 0; idx < values.Length; idx++) {
						
						if (values[idx].Length == 0) {
							SetLbDataFormatIndex(format);
							Common.ErrorMsgBox("Too much space used!");
							return false;
						}
						
						if (values[idx].Length != digits) {
							SetLbDataFormatIndex(format);
							Common.ErrorMsgBox("Use " + digits + "-digit " + GetFormatName(format) + " format!");
							return false;
						}
						
						// The match ignores case, so hex "0a" is found at index 1 and becomes
						// placeholder char 501 in Char, not char 10.
						int special = Array.IndexOf(specials, values[idx].ToUpper());
						
						if (special >= 0) {
							result += FormatSpecial(special, target);
						} else {
							result += FormatValue(Convert.ToUInt32(values[idx], GetRadix(format)), target);
						}
					}
					
					result = result.Trim(' ');
				}
			} catch (FormatException) {
				SetLbDataFormatIndex(format);
				// The reported number is idx, the zero-based index of the value that failed to
				// parse.
				Common.ErrorMsgBox("Invalid " + GetFormatName(format) + " value at char " + idx.ToString() + "!");
				return false;
			}
			
			return true;
		}
		
		/**
		 * Writes the placeholder of a zero, line feed or carriage return in the target format
		 */
		private string FormatSpecial(int special, string target) {
			if (target == "CH") {
				// For example, special 2 becomes char 502 in Char, "0D " in hex and "00001101 " in
				// binary.
				return Convert.ToChar(500 + special).ToString();
			}
			return GetSpecials(target)[special] + " ";
		}
		
		/**
		 * Writes a value in the target format
		 */
		private string FormatValue(uint value, string target) {
			switch (target) {
				case "CH":
					// Value formats end with a space separator; 10 gives "0A " in hex and "010 "
					// in decimal, and callers trim the last space.
					return Convert.ToChar(value).ToString();
				case "HE":
					return value.ToString("X2") + " ";
				case "BY":
					return value.ToString("D3") + " ";
				default:
					return Common.ConvertCharToBinary(Convert.ToChar(value)) + " ";
			}
		}
		
		/**
		 * Digits of one value in a format
		 */
		private static int GetDigits(string format) {
			// The key handlers and the timer step by these widths plus one separator: 3, 9 and 4
			// characters per value.
			switch (format) {
				case "HE": return 2;
				case "BI": return 8;
				default: return 3;
			}
		}
		
		/**
		 * Radix of a format
		 */
		private static int GetRadix(string format) {
			switch (format) {
				case "HE": return 16;
				case "BI": return 2;
				default: return 10;
			}
		}
		
		/**
		 * Name of a format in messages
		 */
		private static string GetFormatName(string format) {
			switch (format) {
				case "HE": return "HEX";
				case "BI": return "BIN";
				default: return "DEC";
			}
		}
		
		/**
		 * Values of zero, line feed and carriage return in a format
		 */
		private static string[] GetSpecials(string format) {
			// Entries are in placeholder order, so index n matches placeholder char 500+n.
			switch (format) {
				case "HE": return new string[] { "00", "0A", "0D" };
				case "BI": return new string[] { "00000000", "00001010", "00001101" };
				default: return new string[] { "000", "010", "013" };
			}
		}
		
		/**
		 * Message for an invalid value in a format
		 */
		private static string GetInvalidFormatMessage(string format) {
			switch (format) {
				case "HE": return "Invalid Hexadecimal format!";
				case "BI": return "Invalid binary format!";
				default: return "Invalid decimal format!";
			}
		}
		
		/**
		 * Starts the input timer and shows the address position
		 */
		private void tbNewData_Enable() {
			InputTimer.Enabled = true;
			tbDataPos.Visible = true;
			lbPos.Visible = true;
		}
		
		/**
		 * Consumes a key press
		 */
		private void SuppressKey(KeyPressEventArgs e) {
			// Handled keeps the text box from inserting the character, so the calling handler
			// makes the edit with Select and SelectedText.
			e.Handled = true;
			keybd_event(0, 0, 0, 0);
		}
		
		/**
		 * Digit at a position in the data field
		 */
		private uint DigitAt(int position) {
			// Throws FormatException for a non-digit or ArgumentOutOfRangeException past the end;
			// tbNewData_KeyPress swallows both, which ends the key handling there.
			return Convert.ToUInt32(tbNewData.Text.Substring(position, 1));
		}
		
		/**
		 * On key press in the data field
		 */
		private void tbNewData_KeyPress(object sender, KeyPressEventArgs e) {
			// Any exception silently ends the key handling. With an unknown format no handler runs
			// and the key stays unhandled.
			try {
				switch (DataFormat) {
					case "HE":
						HexKeyPress(e);
						break;
					case "CH":
						CharKeyPress(e);
						break;
					case "BI":
						BinKeyPress(e);
						break;
					case "BY":
						DecKeyPress(e);
						break;
				}
			} catch (Exception) {
			}
		}
		
		/**
		 * Key press in hexadecimal format
		 */
		private void HexKeyPress(KeyPressEventArgs e) {
			
			// Layout "XX XX": digits at 3k and 3k+1 and a separator at 3k+2. selectionStart is the
			// cursor sampled by the last timer tick, while some guards read the live
			// SelectionStart.
			char key = e.KeyChar;
			
			if (key == '\b') {
				SuppressKey(e);
				
				// Deletes only when the cursor is right after a value (mod 2) or at the start of
				// the next (mod 0). Example: in "0A FF 10" with the cursor at 5, characters 2..4
				// (" FF") go; at cursor 2, "0A" goes.
				if ((selectionStart % 3 == 0 || selectionStart % 3 == 2) && selectionStart > 0) {
					if (selectionStart > 2) {
						tbNewData.Select(selectionStart - 3, 3);
					} else {
						tbNewData.Select(selectionStart - 2, 2);
					}
					tbNewData.SelectedText = "";
				}
			} else if (key == ' ') {
				// From this position on, the key is left unhandled and returns to the text box.
				if (tbNewData.SelectionStart >= 24575) {
					return;
				}
				SuppressKey(e);
				
				if (tbNewData.SelectionStart % 3 == 2) {
					tbNewData.Select(selectionStart, 1);
					tbNewData.SelectedText = " ";
				}
			} else if ((key >= '0' && key <= '9') || (key >= 'A' && key <= 'F') || (key >= 'a' && key <= 'f')) {
				if (tbNewData.SelectionStart >= 24575) {
					return;
				}
				SuppressKey(e);
				
				string text = key.ToString().ToUpper();
				
				// At the end of the text a new value gets the typed digit plus a "0" second digit,
				// and the cursor sits between them; elsewhere the digit overwrites.
				if (selectionStart % 3 == 0) {
					if (selectionStart == tbNewData.Text.Length) {
						tbNewData.Text = tbNewData.Text + text + "0";
						tbNewData.SelectionStart = selectionStart + 1;
					} else {
						tbNewData.Select(selectionStart, 1);
						tbNewData.SelectedText = text;
					}
				} else if (selectionStart % 3 == 1) {
					tbNewData.Select(selectionStart, 1);
					tbNewData.SelectedText = text;
				} else if (selectionStart % 3 == 2) {
					// On a separator the digit overwrites the next value's first digit, or at the
					// end appends " X0"; either way the cursor moves two places on.
					if (tbNewData.Text.Length > selectionStart + 1) {
						tbNewData.Select(selectionStart + 1, 1);
						tbNewData.SelectedText = text;
					} else {
						tbNewData.Select(selectionStart + 1, 1);
						tbNewData.SelectedText = " " + text + "0";
					}
					tbNewData.SelectionStart = selectionStart + 2;
				}
			} else {
				SuppressKey(e);
			}
		}
		
		/**
		 * Key press in character format
		 */
		private void CharKeyPress(KeyPressEventArgs e) {
			
			if (e.KeyChar == '\b') {
				SuppressKey(e);
				
				if (tbNewData.SelectionStart > 0) {
					// Backspace removes the character before the sampled cursor.
					tbNewData.Select(selectionStart - 1, 1);
					tbNewData.SelectedText = "";
				}
				return;
			}
			
			if (tbNewData.SelectionStart >= 8192) {
				return;
			}
			SuppressKey(e);
			
			string text = e.KeyChar.ToString();
			
			// Typed characters overwrite the character at the cursor rather than insert; only at
			// the end do they append.
			if (tbNewData.Text.Length == 0 || selectionStart == tbNewData.Text.Length) {
				tbNewData.Text += text;
				tbNewData.SelectionStart = selectionStart + 1;
			} else {
				tbNewData.Select(selectionStart, 1);
				tbNewData.SelectedText = text;
			}
		}
		
		/**
		 * Key press in binary format
		 */
		private void BinKeyPress(KeyPressEventArgs e) {
			
			char key = e.KeyChar;
			
			if (key == '\b') {
				SuppressKey(e);
				
				// Same rule as hex with a width of 9: it deletes the value and its preceding
				// space, or only the first 8 characters.
				if ((selectionStart % 9 == 0 || selectionStart % 9 == 8) && selectionStart > 0) {
					if (selectionStart > 8) {
						tbNewData.Select(selectionStart - 9, 9);
					} else {
						tbNewData.Select(selectionStart - 8, 8);
					}
					tbNewData.SelectedText = "";
				}
			} else if (key == ' ') {
				if (tbNewData.SelectionStart >= 73727) {
					return;
				}
				SuppressKey(e);
				
				if (selectionStart % 9 == 8) {
					// (Length+1)/9 is the current value count; example "00000001" has length 8,
					// gives 1, so adding one checks 2 against the binary limit.
					if (selectionStart >= tbNewData.Text.Length - 1 && !CheckBinaryMaxLength((tbNewData.Text.Length + 1) / 9 + 1, false)) {
						return;
					}
					tbNewData.Select(selectionStart, 1);
					tbNewData.SelectedText = " ";
				}
			} else if (key == '0' || key == '1') {
				if (!CheckBinaryMaxLength((tbNewData.Text.Length + 1) / 9, false)) {
					return;
				}
				if (tbNewData.SelectionStart >= 73727) {
					return;
				}
				SuppressKey(e);
				
				string text = key.ToString();
				
				if (selectionStart % 9 == 0) {
					if (selectionStart == tbNewData.Text.Length) {
						if (!CheckBinaryMaxLength((tbNewData.Text.Length + 1) / 9 + 1, false)) {
							return;
						}
						// A new value gets the typed bit followed by seven zero bits.
						tbNewData.Text = tbNewData.Text + text + "0000000";
						tbNewData.SelectionStart = selectionStart + 1;
					} else {
						tbNewData.Select(selectionStart, 1);
						tbNewData.SelectedText = text;
					}
				} else if (selectionStart % 9 == 8) {
					if (selectionStart == tbNewData.Text.Length) {
						if (!CheckBinaryMaxLength((tbNewData.Text.Length + 1) / 9 + 1, false)) {
							return;
						}
						tbNewData.Text = tbNewData.Text + " " + text + "0000000";
						tbNewData.SelectionStart = selectionStart + 2;
					} else {
						// On a separator inside the text the bit overwrites both the space and the
						// next value's first bit with " X".
						tbNewData.Select(selectionStart, 2);
						tbNewData.SelectedText = " " + text;
					}
				} else {
					tbNewData.Select(selectionStart, 1);
					tbNewData.SelectedText = text;
				}
			} else {
				SuppressKey(e);
			}
		}
		
		/**
		 * Key press in decimal byte format
		 */
		private void DecKeyPress(KeyPressEventArgs e) {
			
			char key = e.KeyChar;
			
			if (key == '\b') {
				SuppressKey(e);
				
				// Same rule with a width of 4 for the three decimal digits and a space.
				if ((selectionStart % 4 == 0 || selectionStart % 4 == 3) && selectionStart > 0) {
					if (selectionStart > 3) {
						tbNewData.Select(selectionStart - 4, 4);
					} else {
						tbNewData.Select(selectionStart - 3, 3);
					}
					tbNewData.SelectedText = "";
				}
			} else if (key == ' ') {
				if (tbNewData.SelectionStart >= 32767) {
					return;
				}
				SuppressKey(e);
				
				if (tbNewData.SelectionStart % 4 == 3) {
					tbNewData.Select(selectionStart, 1);
					tbNewData.SelectedText = " ";
				}
			} else if (key >= '0' && key <= '9') {
				if (tbNewData.SelectionStart >= 32767) {
					return;
				}
				SuppressKey(e);
				
				string text = key.ToString();
				
				if (selectionStart % 4 == 0) {
					// A first digit above 2 is consumed and ignored, which keeps every value at
					// 255 or below.
					if (key > '2') {
						return;
					}
					if (selectionStart == tbNewData.Text.Length) {
						tbNewData.Text = tbNewData.Text + text + "00";
						tbNewData.SelectionStart = selectionStart + 1;
						return;
					}
					tbNewData.Select(selectionStart, 1);
					tbNewData.SelectedText = text;
					
					// After a first digit of 2, digits that would exceed 255 are reset. Example:
					// "199" with '2' typed first gives "299", and since 9 > 5 it becomes "200"
					// with the cursor on the second digit.
					if (key == '2' && (DigitAt(selectionStart + 1) > 5 || (DigitAt(selectionStart + 1) == 5 && DigitAt(selectionStart + 2) > 5))) {
						tbNewData.Select(selectionStart + 1, 2);
						tbNewData.SelectedText = "00";
						tbNewData.SelectionStart = selectionStart + 1;
					}
				} else if (selectionStart % 4 == 3) {
					if (key > '2') {
						return;
					}
					if (selectionStart == tbNewData.Text.Length) {
						tbNewData.Text = tbNewData.Text + " " + text + "00";
						tbNewData.SelectionStart = selectionStart + 2;
						return;
					}
					tbNewData.Select(selectionStart, 2);
					tbNewData.SelectedText = " " + text;
					
					if (key == '2' && (DigitAt(selectionStart + 2) > 5 || (DigitAt(selectionStart + 2) == 5 && DigitAt(selectionStart + 3) > 5))) {
						tbNewData.Select(selectionStart + 2, 2);
						tbNewData.SelectedText = "00";
						tbNewData.SelectionStart = selectionStart + 2;
					}
				} else if (selectionStart % 4 == 1) {
					if (DigitAt(selectionStart - 1) == 2) {
						// After a first digit of 2, a '5' zeroes the third digit first (for
						// example "219" becomes "250"), and digits above 5 are ignored.
						if (key == '5') {
							tbNewData.Select(selectionStart + 1, 1);
							tbNewData.SelectedText = "0";
							tbNewData.SelectionStart = selectionStart + 1;
						} else if (key > '5') {
							return;
						}
					}
					tbNewData.Select(selectionStart, 1);
					tbNewData.SelectedText = text;
				} else {
					// Refuses a third digit above 5 after "25".
					if (key > '5' && DigitAt(selectionStart - 2) == 2 && DigitAt(selectionStart - 1) == 5) {
						return;
					}
					tbNewData.Select(selectionStart, 1);
					tbNewData.SelectedText = text;
				}
			} else {
				SuppressKey(e);
			}
		}
		
		/**
		 * On key down in the data field: the delete key is blocked
		 */
		private void tbNewData_KeyDown(object sender, KeyEventArgs e) {
			// Delete is marked handled and the same zero key event as SuppressKey is sent; removal
			// goes through the backspace branches.
			if (e.KeyData == Keys.Delete) {
				e.Handled = true;
				keybd_event(0, 0, 0, 0);
			}
		}
		
		/**
		 * On timer: shows the address of the cursor position
		 */
		private void InputTimer_Tick(object sender, EventArgs e) {
			try {
				// tbDataPos_GotFocus waits on this flag until a tick in progress has finished.
				timerevent = true;
				
				if (tbNewAddress.Text != null && tbNewAddress.Text.Length > 0) {
					
					uint address = Convert.ToUInt32(tbNewAddress.Text);
					selectionStart = tbNewData.SelectionStart;
					
					int divisor;
					
					switch (DataFormat) {
						case "HE": divisor = 3; break;
						case "BI": divisor = 9; break;
						case "BY": divisor = 4; break;
						default: divisor = 1; break;
					}
					
					// The shown address is the base plus whole values before the cursor. Example:
					// hex at address 100 with the cursor at 7 gives 100 + 7/3 = 102.
					tbDataPos.Text = Convert.ToString(address + selectionStart / divisor);
				}
			} catch (Exception) {
				// A non-numeric address, or any other failure, leaves the position box empty.
				tbDataPos.Text = "";
			} finally {
				timerevent = false;
			}
		}
        
		/**
		 * Clear input fields
		 */
		private void btnClear_Click(object sender, EventArgs e) {
			tbNewAddress.Text = "0";
			tbNewData.Text = "";
		}

		/**
		 * Cursor position in the data field for an address
		 */
		private uint CalcCursorSelection(uint newAddress, uint setAddress) {
			
			uint selection = 0;
			
			// Inverse of the timer's position formula: an address below the base gives 0. Example:
			// hex with base 100 and target 102 gives (102-100)*3 = 6.
			if (setAddress >= newAddress) {
				switch (DataFormat) {
					case "HE": selection = (setAddress - newAddress) * 3u; break;
					case "BI": selection = (setAddress - newAddress) * 9u; break;
					case "BY": selection = (setAddress - newAddress) * 4u; break;
					default: selection = setAddress - newAddress; break;
				}
			}
			
			return selection;
		}

		/**
		 * Setting the cursor in the data field from the address
		 */
		private void tbDataPos_KeyPress(object sender, KeyPressEventArgs e) {
			try {
				// KeyPress runs before the typed character enters the box, so the cursor moves to
				// the address as it stood before this key; Enter then gives the data field focus
				// at that cursor.
				if (tbDataPos.Text != null && tbDataPos.Text.Length > 0) {
					
					uint setAddress = Convert.ToUInt32(tbDataPos.Text);
					int selection = Convert.ToInt32(CalcCursorSelection(Convert.ToUInt32(tbNewAddress.Text), setAddress));
					
					// A binary position past the 7281-value limit moves the cursor to 65528 and
					// sets the box to "7280".
					if (DataFormat == "BI" && !CheckBinaryMaxLength((selection + 1) / 9 + 1, false)) {
						selection = 65528;
						tbDataPos.Text = "7280";
					}
					
					tbNewData.SelectionStart = selection;
				}
				
				if (e.KeyChar == '\r') {
					tbNewData.Focus();
				}
			} catch (Exception) {
				tbNewData.Text = tbNewData.Text;
			}
		}

		/**
		 * On Focus
		 */
		private void tbDataPos_GotFocus(object sender, EventArgs e) {
			// Pumps messages until a running tick has finished, then stops the timer so that the
			// timer does not overwrite the address being typed.
			while (timerevent) {
				Application.DoEvents();
				this.Refresh();
				Thread.Sleep(3);
			}
			InputTimer.Enabled = false;
		}

		/**
		 * On focus lost
		 */
		private void tbDataPos_LostFocus(object sender, EventArgs e) {
			InputTimer.Enabled = true;
		}
		
		/**
		 * Checks the maximum number of bytes for the binary format
		 */
		private bool CheckBinaryMaxLength(int datalength, bool msg) {
			// msg is true only when switching formats; the key handlers refuse silently.
			if (datalength > 7281) {
				if (msg) {
					ErrorMsgBinaryMaxLength();
				}
				return false;
			}
			return true;
		}
		
		/**
		 * Error message for too many bytes in binary format
		 */
		private void ErrorMsgBinaryMaxLength() {
			Common.ErrorMsgBox(string.Format("Editing data more than {0} bytes is not allowed for BINARY!", 7281));
		}
	}
}
