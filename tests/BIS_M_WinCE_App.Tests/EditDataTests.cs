using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BIS_M_WinCE_App {

	public class EditDataTests : IDisposable {
		
		/// <summary>
		/// Not readonly, since EditData takes it by ref.
		/// </summary>
		private DataGridItemCollection items = new DataGridItemCollection();
		private EditData dialog;
		private ErrorBoxes errors;
		
		private TextBox Address { get { return Dialogs.Get<TextBox>(dialog, "tbNewAddress"); } }
		private TextBox Data { get { return Dialogs.Get<TextBox>(dialog, "tbNewData"); } }
		private TextBox Position { get { return Dialogs.Get<TextBox>(dialog, "tbDataPos"); } }
		private ComboBox Format { get { return Dialogs.Get<ComboBox>(dialog, "lbDataFormat"); } }
		private Button Ok { get { return Dialogs.Get<Button>(dialog, "btnOk"); } }
		
		/**
		 * Shows the dialog on an item, as the main window does
		 */
		private void Open(string format, string data, uint address) {
			errors = new ErrorBoxes();
			items.Add(new DataGridItem { Address = address, Format = format, Data = data });
			dialog = new EditData(ref items, 0);
			dialog.Show();
		}
		
		/**
		 * Presses a key in the data field with the cursor at a position, once the input timer has seen it
		 */
		private void Press(int position, char key) {
			Data.SelectionStart = position;
			// Called directly so that the dialog reads the cursor without waiting for its timer.
			Dialogs.Call(dialog, "InputTimer_Tick", null, EventArgs.Empty);
			Dialogs.Call(dialog, "tbNewData_KeyPress", Data, new KeyPressEventArgs(key));
		}
		
		/**
		 * Closes the dialog; an error box that the test did not ask for fails it
		 */
		public void Dispose() {
			dialog.Dispose();
			errors.Dispose();
			Assert.Empty(errors.Shown);
		}
		
		/**
		 * Address, data, format in the list and the title, address of the cursor
		 */
		[Fact]
		public void ShowsItsItem() {
			Open("BY", "072 105", 16);
			Data.SelectionStart = 4;
			Dialogs.Call(dialog, "InputTimer_Tick", null, EventArgs.Empty);
			
			// Each Byte value takes 4 characters, so position 4 is the second byte: address 16 + 1
			// = 17.
			Assert.Equal(new[] { "16", "072 105", "17", "Edit data... [BYTE]" }, new[] { Address.Text, Data.Text, Position.Text, dialog.Text });
			Assert.Equal(1, Format.SelectedIndex);
			string[] titles = { "[CHAR]", "[BYTE]", "[HEX]", "[BIN]" };
			for (int i = 0; i < 4; i++) {
				Format.SelectedIndex = i;
				Assert.Equal("Edit data... " + titles[i], dialog.Text);
			}
		}
		
		/**
		 * Choosing a format converts the data, and back
		 */
		[Fact]
		public void ConvertsBetweenFormats() {
			Open("CH", "Hi", 0);
			
			string[] expected = { "072 105", "48 69", "01001000 01101001", "Hi" };
			for (int i = 0; i < 4; i++) {
				// (i + 1) % 4 runs Byte, Hex, Bin and back to Char, each converted from the one
				// before.
				Format.SelectedIndex = (i + 1) % 4;
				Assert.Equal(expected[i], Data.Text);
			}
		}
		
		/**
		 * Zero, line feed and carriage return take their placeholders in Char, and give them back
		 */
		[Fact]
		public void PlaceholdersStandForZeroLineFeedAndCarriageReturn() {
			Open("HE", "00 0A 0D 41", 0);
			
			Format.SelectedIndex = 0;
			// 00, 0A and 0D become U+01F4, U+01F5 and U+01F6; 41 stays "A".
			Assert.Equal("\u01F4\u01F5\u01F6A", Data.Text);
			Format.SelectedIndex = 3;
			Assert.Equal("00000000 00001010 00001101 01000001", Data.Text);
		}
		
		/**
		 * A conversion is refused with a message, and the data and format are kept
		 */
		[Fact]
		public void ConversionRefusalsKeepDataAndFormat() {
			Open("HE", "", 0);
			string[,] cases = {
				{ "4 42", "Use 2-digit HEX format!" },
				{ "41  42", "Too much space used!" },
				{ "41 4G", "Invalid HEX value at char 1!" },
			};
			
			for (int i = 0; i < cases.GetLength(0); i++) {
				Data.Text = cases[i, 0];
				Assert.Equal(cases[i, 1], errors.Of(() => Format.SelectedIndex = 3));
				Assert.Equal(cases[i, 0], Data.Text);
				Assert.Equal(2, Format.SelectedIndex);
				Assert.Equal("HE", dialog.DataFormat);
			}
			
			// Emptied first so that the switch to Char has nothing to convert.
			Data.Text = "";
			Format.SelectedIndex = 0;
			// One character more than the Bin limit, so the switch is refused and the data stays
			// in Char.
			Data.Text = new string('A', 7282);
			Assert.Equal("Editing data more than 7281 bytes is not allowed for BINARY!", errors.Of(() => Format.SelectedIndex = 3));
			Assert.Equal(new object[] { 7282, 0, "CH" }, new object[] { Data.Text.Length, Format.SelectedIndex, dialog.DataFormat });
		}
		
		/**
		 * Typing keeps the grid of values and takes only digits, Char inserts at the end and overwrites inside, Delete does nothing
		 */
		[Fact]
		public void TypingKeepsTheFormat() {
			Open("HE", "", 0);
			// A digit past the last value starts a new one padded with 0, as "f" gives "F0"; lower
			// case turns upper, and "z" is ignored.
			Press(0, '4');
			Press(1, 'a');
			Press(2, 'f');
			Press(4, 'z');
			Assert.Equal("4A F0", Data.Text);
			
			Format.SelectedIndex = 0;
			// In Char, 4A F0 reads as J and U+00F0; X at the end is added, while Y at 0 overwrites
			// the J.
			Press(2, 'X');
			Press(0, 'Y');
			Assert.Equal("Y\u00F0X", Data.Text);
			
			KeyEventArgs delete = new KeyEventArgs(Keys.Delete);
			Dialogs.Call(dialog, "tbNewData_KeyDown", Data, delete);
			Assert.True(delete.Handled);
		}
		
		/**
		 * Typing in Byte keeps each value at 255 or less
		 */
		[Fact]
		public void TypedBytesStayAtMost255() {
			Open("BY", "100 199 209 200 250", 0);
			// 2 over the first digit of 199 gives 200, and 5 over the 0 of 209 gives 250. 3 on
			// 100, 6 in 200 or 250, and 3 after the end would pass 255, so they change nothing.
			Press(0, '3');
			Press(4, '2');
			Press(9, '5');
			Press(13, '6');
			Press(18, '6');
			Press(19, '3');
			
			Assert.Equal("100 200 250 200 250", Data.Text);
			
			Data.Text = "";
			Press(0, '9');
			Assert.Equal("", Data.Text);
		}
		
		/**
		 * Backspace removes a whole value in Hex, Byte and Bin, and nothing inside one
		 */
		[Fact]
		public void BackspaceRemovesWholeValues() {
			Open("HE", "41 42", 0);
			// Backspace at 1 is inside "41" and does nothing; at 5, the end, it takes "42" and its
			// space.
			Press(1, '\b');
			Press(5, '\b');
			Assert.Equal("41", Data.Text);
			
			Format.SelectedIndex = 1;
			Data.Text = "065 066";
			Press(7, '\b');
			Assert.Equal("065", Data.Text);
			
			Format.SelectedIndex = 3;
			// 065 is 01000001 in Bin; a 1 at the end starts a new value, 10000000.
			Press(8, '1');
			Assert.Equal("01000001 10000000", Data.Text);
			Press(17, '\b');
			Press(8, '\b');
			Assert.Equal("", Data.Text);
		}
		
		/**
		 * OK gives the item its address, format, data and number of bytes
		 */
		[Fact]
		public void OkStoresTheItem() {
			Open("CH", "", 0);
			Format.SelectedIndex = 1;
			Address.Text = "10";
			Data.Text = "072 105";
			Ok.PerformClick();
			
			Assert.Equal(DialogResult.OK, dialog.DialogResult);
			Assert.Equal(new object[] { 10u, "BY", "072 105", 2u }, new object[] { items[0].Address, items[0].Format, items[0].Data, items[0].Length });
		}
		
		/**
		 * OK does nothing on empty data, and refuses data beyond the memory or a bad value, which it selects
		 */
		[Fact]
		public void OkRefusalsKeepTheDialogOpen() {
			Open("HE", "", 0);
			Assert.Null(errors.Of(Ok.PerformClick));
			
			Data.Text = "41 4 42";
			Assert.Equal("Use 2-digit HEX format!", errors.Of(Ok.PerformClick));
			// The one-digit "4" is selected: start 3, length 1.
			Assert.Equal(new[] { 3, 1 }, new[] { Data.SelectionStart, Data.SelectionLength });
			
			Data.Text = "41 4G";
			// This is the same data that a conversion refuses, but OK gives another message.
			Assert.Equal("Invalid Hexadecimal format!", errors.Of(Ok.PerformClick));
			Assert.Equal(new[] { 3, 2 }, new[] { Data.SelectionStart, Data.SelectionLength });
			
			Data.Text = "41 42";
			Address.Text = "1048576";
			Assert.Equal("Address and Data may exceed memory!", errors.Of(Ok.PerformClick));
			
			Format.SelectedIndex = 0;
			Assert.Equal("Address and Data may exceed memory!", errors.Of(Ok.PerformClick));
			
			Assert.Equal(DialogResult.None, dialog.DialogResult);
			Assert.Equal("", items[0].Data);
		}
		
		/**
		 * "clear" sets the address to 0 and empties the data
		 */
		[Fact]
		public void ClearEmptiesAddressAndData() {
			Open("HE", "41", 5);
			Dialogs.Get<Button>(dialog, "btnClear").PerformClick();
			
			Assert.Equal(new[] { "0", "" }, new[] { Address.Text, Data.Text });
		}
		
		/**
		 * An address typed in "Adr.:" moves the cursor to its byte, Enter returns to the data field, the cursor is held at the last one in Bin
		 */
		[Fact]
		public void AddressMovesTheCursor() {
			Open("HE", "41 42 43", 16);
			Position.Text = "18";
			Dialogs.Call(dialog, "tbDataPos_KeyPress", Position, new KeyPressEventArgs('\r'));
			// Address 18 is byte 2 after 16; Hex values take 3 characters each, so the cursor goes
			// to 6.
			Assert.Equal(6, Data.SelectionStart);
			Assert.Same(Data, dialog.ActiveControl);
			
			Format.SelectedIndex = 3;
			Position.Text = "9000";
			Dialogs.Call(dialog, "tbDataPos_KeyPress", Position, new KeyPressEventArgs('\r'));
			Assert.Equal("7280", Position.Text);
			Assert.Equal(Data.Text.Length, Data.SelectionStart);
		}
	}
}
