using System;
using System.Windows.Forms;

namespace BIS_M_WinCE_App {

	public partial class AppWindow : Form {
		
		/**
		 * The data items shown in the grid
		 */
		private DataGridItemCollection items = new DataGridItemCollection();
		
		/**
		 * Constructor of the main window
		 */
		public AppWindow() {
			InitializeComponent();
			dataGrid.DataSource = items;
		}
		
		/**
		 * On click on "New" button: adds an item, kept only when its editing ends with OK
		 */
		private void btnNew_Click(object sender, EventArgs e) {
			DataGridItem item = new DataGridItem();
			item.Format = "CH";
			item.Data = "";
			items.Add(item);
			
			// The item is added before the dialog opens because the dialog edits it by index. Any
			// result other than OK, such as closing the dialog, removes it again.
			if (EditItem(items.Count - 1) != DialogResult.OK) {
				items.Remove(item);
			}
			RefreshGrid();
		}
		
		/**
		 * On click on "Edit" button: edits the selected item
		 */
		private void btnEdit_Click(object sender, EventArgs e) {
			if (items.Count > 0) {
				EditItem(dataGrid.CurrentRowIndex);
				RefreshGrid();
			}
		}
		
		/**
		 * Opens the Edit Data dialog on an item
		 */
		private DialogResult EditItem(int index) {
			// The collection is passed by reference, so the dialog writes the chosen item
			// directly; index must be a valid row.
			EditData dialog = new EditData(ref items, index);
			DialogResult result = dialog.ShowDialog();
			dialog.Dispose();
			return result;
		}
		
		/**
		 * Shows the current items in the grid
		 */
		private void RefreshGrid() {
			// Clearing DataSource first makes the grid rebind, since the list raises no change
			// notifications of its own.
			dataGrid.DataSource = null;
			dataGrid.DataSource = items;
		}
	}
}
