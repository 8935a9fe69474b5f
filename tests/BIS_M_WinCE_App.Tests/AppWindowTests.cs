using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BIS_M_WinCE_App {

	public class AppWindowTests {
		
		/**
		 * The main window carries its caption and shows the items of its collection
		 */
		[Fact]
		public void ShowsCaptionAndItemColumns() {
			using (AppWindow window = new AppWindow()) {
				window.Show();
				DataGrid grid = Dialogs.Get<DataGrid>(window, "dataGrid");
				CurrencyManager manager = (CurrencyManager)window.BindingContext[grid.DataSource];
				
				Assert.Equal("Elnovex RFID Reader DEMO", window.Text);
				Assert.Equal(new[] { "Address", "Format", "Data", "Length" }, manager.GetItemProperties().Cast<System.ComponentModel.PropertyDescriptor>().Select(p => p.Name));
				Assert.Equal(0, manager.Count);
			}
		}
		
		/**
		 * A second start finds the open window, maximizes it and ends without a window of its own
		 */
		[Fact]
		public void SecondStartMaximizesTheFirstWindow() {
			using (AppWindow window = new AppWindow()) {
				window.Show();
				// Lets the shown window handle its pending messages before the second start looks
				// for it.
				Application.DoEvents();
				bool second = false;
				// Set before Main, whose own message loop runs the timer; a second window is
				// closed so that Main returns. The using ends the timer if none opens.
				using (Dialogs.WhenOpen(form => form is AppWindow && form != window, form => { second = true; form.Close(); })) {
					typeof(AppWindow).Assembly.GetType("BIS_M_WinCE_App.Program").GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
				}
				// The maximize arrives as a message; up to 100 rounds of 20 ms wait for it.
				for (int i = 0; i < 100 && window.ClientSize != Screen.PrimaryScreen.Bounds.Size; i++) {
					Application.DoEvents();
					Thread.Sleep(20);
				}
				
				Assert.False(second);
				Assert.Equal(Screen.PrimaryScreen.Bounds.Size, window.ClientSize);
			}
		}
		
		/**
		 * "New" and "Edit" open the dialog on an item, the grid shows it after OK, a new item is kept only after OK
		 */
		[Fact]
		public void NewAndEditShowTheItemAfterOk() {
			using (AppWindow window = new AppWindow())
			using (ErrorBoxes errors = new ErrorBoxes()) {
				window.Show();
				DataGrid grid = Dialogs.Get<DataGrid>(window, "dataGrid");
				
				EditWithOk(window, "btnNew", "0", "Hi", 2);
				Assert.Equal(new object[] { 0u, "HE", "48 69", 2u }, Enumerable.Range(0, 4).Select(column => grid[0, column]));
				
				// Closing without OK must leave the count at 1, so the new item is not kept.
				Dialogs.WhenOpen(form => form is EditData, form => form.Close());
				Dialogs.Get<Button>(window, "btnNew").PerformClick();
				Assert.Equal(1, window.BindingContext[grid.DataSource].Count);
				
				EditWithOk(window, "btnEdit", "16", "48 69", 3);
				// Length counts bytes: "48 69" shown in Bin is still 2.
				Assert.Equal(new object[] { 16u, "BI", "01001000 01101001", 2u }, Enumerable.Range(0, 4).Select(column => grid[0, column]));
				Assert.Empty(errors.Shown);
			}
		}
		
		/**
		 * Clicks a button of the main window and gives the dialog it opens an address, data and format, then OK
		 */
		private static void EditWithOk(AppWindow window, string button, string address, string data, int format) {
			// Set before the click, since the modal dialog holds PerformClick until it closes.
			Dialogs.WhenOpen(form => form is EditData, form => {
				Dialogs.Get<TextBox>(form, "tbNewAddress").Text = address;
				Dialogs.Get<TextBox>(form, "tbNewData").Text = data;
				Dialogs.Get<ComboBox>(form, "lbDataFormat").SelectedIndex = format;
				Dialogs.Get<Button>(form, "btnOk").PerformClick();
				// A refused OK leaves the dialog open; closing it lets the click return.
				if (form.DialogResult != DialogResult.OK) {
					form.Close();
				}
			});
			Dialogs.Get<Button>(window, button).PerformClick();
		}
	}
}
