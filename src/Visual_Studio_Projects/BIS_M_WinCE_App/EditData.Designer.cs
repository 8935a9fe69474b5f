using System;
using System.Windows.Forms;
using System.Drawing;

namespace BIS_M_WinCE_App {

	partial class EditData: Form {
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox tbNewData;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TextBox tbNewAddress;
		private System.Windows.Forms.ComboBox lbDataFormat;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer InputTimer;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Label lbPos;
		private System.Windows.Forms.TextBox tbDataPos;
		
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
			
			this.label1 			    = new System.Windows.Forms.Label();
			this.lbDataFormat 		    = new System.Windows.Forms.ComboBox();
			this.InputTimer 		    = new System.Windows.Forms.Timer();
			this.btnClear 			    = new System.Windows.Forms.Button();
			this.lbPos 			        = new System.Windows.Forms.Label();
			this.tbDataPos 			    = new System.Windows.Forms.TextBox();
			this.tbNewData 			    = new System.Windows.Forms.TextBox();
			this.btnOk			        = new System.Windows.Forms.Button();
			this.tbNewAddress		    = new System.Windows.Forms.TextBox();

			this.SuspendLayout();
			
			// tbNewData
			this.tbNewData.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.tbNewData.Location = new System.Drawing.Point(53, 7);
			this.tbNewData.MaxLength = 100000;
			this.tbNewData.Name = "tbNewData";
			this.tbNewData.ScrollBars = ScrollBars.Horizontal;
			this.tbNewData.Size = new System.Drawing.Size(148, 19);
			this.tbNewData.TabIndex = 1;
			this.tbNewData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbNewData_KeyDown);
			this.tbNewData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbNewData_KeyPress);
			
			// btnOk
			this.btnOk.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnOk.Location = new System.Drawing.Point(203, 7);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(25, 18);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			
			// tbNewAddress
			this.tbNewAddress.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.tbNewAddress.Location = new System.Drawing.Point(1, 7);
			this.tbNewAddress.MaxLength = 7;
			this.tbNewAddress.Name = "tbNewAddress";
			this.tbNewAddress.Size = new System.Drawing.Size(49, 19);
			this.tbNewAddress.TabIndex = 0;
			
			// lbDataFormat
			this.lbDataFormat.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.lbDataFormat.Items.Add("Char");
			this.lbDataFormat.Items.Add("Byte");
			this.lbDataFormat.Items.Add("Hex");
			this.lbDataFormat.Items.Add("Bin");
			this.lbDataFormat.Location = new System.Drawing.Point(48, 31);
			this.lbDataFormat.Name = "lbDataFormat";
			this.lbDataFormat.Size = new System.Drawing.Size(52, 19);
			this.lbDataFormat.TabIndex = 3;
			this.lbDataFormat.SelectedIndexChanged += new System.EventHandler(this.lbDataFormat_SelectedIndexChanged);
			
			// label1
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(1, 33);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 16);
			this.label1.Text = "Format";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			
			// InputTimer
			this.InputTimer.Interval = 25;
			this.InputTimer.Tick += new System.EventHandler(this.InputTimer_Tick);
			
			// btnClear
			this.btnClear.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Regular);
			this.btnClear.Location = new System.Drawing.Point(198, 51);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(30, 14);
			this.btnClear.TabIndex = 5;
			this.btnClear.Text = "clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			
			// lbPos
			this.lbPos.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lbPos.Location = new System.Drawing.Point(109, 33);
			this.lbPos.Name = "lbPos";
			this.lbPos.Size = new System.Drawing.Size(29, 14);
			this.lbPos.Text = "Adr.:";
			this.lbPos.Visible = false;
			
			// tbDataPos
			this.tbDataPos.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.tbDataPos.Location = new System.Drawing.Point(142, 31);
			this.tbDataPos.MaxLength = 5;
			this.tbDataPos.Name = "tbDataPos";
			this.tbDataPos.Size = new System.Drawing.Size(49, 19);
			this.tbDataPos.TabIndex = 4;
			this.tbDataPos.Text = "1048576";
			this.tbDataPos.GotFocus += new System.EventHandler(this.tbDataPos_GotFocus);
			this.tbDataPos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDataPos_KeyPress);
			this.tbDataPos.LostFocus += new System.EventHandler(this.tbDataPos_LostFocus);
			
			// EditData
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(233, 68);
			this.Controls.Add(this.tbDataPos);
			this.Controls.Add(this.lbPos);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbDataFormat);
			this.Controls.Add(this.tbNewAddress);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbNewData);
			
			this.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(5, 70);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "EditData";
			this.Text = "Edit data...";
			this.Load += new System.EventHandler(this.EditData_Load);
			this.ResumeLayout(false);
		}
	}
}
