using System;
using System.Windows.Forms;
using System.Drawing;

namespace BIS_M_WinCE_App {

	partial class AppWindow: Form {
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGrid dataGrid;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnEdit;
		
		/**
		 * Dispose the components
		 */
		protected override void Dispose(bool disposing) {
			
			if (disposing && (components != null)) {
				components.Dispose();
			}
			
			base.Dispose(disposing);
		}
		
		/**
		 * Required method for Designer support - do not modify
		 * the contents of this method with the code editor.
		 */
		private void InitializeComponent() {
			
			this.dataGrid 			    = new System.Windows.Forms.DataGrid();
			this.btnNew 			    = new System.Windows.Forms.Button();
			this.btnEdit 			    = new System.Windows.Forms.Button();

			this.SuspendLayout();
			
			// dataGrid
			this.dataGrid.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.dataGrid.Location = new System.Drawing.Point(1, 1);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.ReadOnly = true;
			this.dataGrid.Size = new System.Drawing.Size(238, 240);
			this.dataGrid.TabIndex = 0;
			
			// btnNew
			this.btnNew.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnNew.Location = new System.Drawing.Point(1, 245);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(60, 20);
			this.btnNew.TabIndex = 1;
			this.btnNew.Text = "New";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			
			// btnEdit
			this.btnEdit.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnEdit.Location = new System.Drawing.Point(65, 245);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(60, 20);
			this.btnEdit.TabIndex = 2;
			this.btnEdit.Text = "Edit";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			
			// AppWindow
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.dataGrid);
			
			this.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.Name = "AppWindow";
			this.Text = "Elnovex RFID Reader DEMO";
			this.ResumeLayout(false);
		}
	}
}
