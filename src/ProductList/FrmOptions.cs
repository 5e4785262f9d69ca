/*
 * Runs the Options dialog, where the user picks a product database file, turns auto-opening of it
 * on or off, and reorders fields held by MainForm. The caller sets mForm, defaultFile and
 * defaultFileOpt before showing the form, and Load copies them into the controls. Up and Down swap
 * neighbouring rows of lvFieldOrder and the matching rows of mForm.fieldOrderSel together, using
 * fieldOrderIdx as the current row. On close, the control values are copied back and the field
 * order is rewritten to the settings table through mForm.conn.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;

namespace ProductList {
	public class FrmOptions : System.Windows.Forms.Form {		
		private	System.Windows.Forms.OpenFileDialog openFileDialog1;
		public	System.Windows.Forms.ListView lvFieldOrder;
		private System.Windows.Forms.ColumnHeader lvFieldOrderHeader1 = new ColumnHeader();
		private System.Windows.Forms.ColumnHeader lvFieldOrderHeader2 = new ColumnHeader();
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.TextBox textBoxProdFile;
		private System.Windows.Forms.Button btnLookupProdFile;
		private System.Windows.Forms.CheckBox chkBoxDefaultFile;
		private System.Windows.Forms.Label labelDefaultFile;
		private System.ComponentModel.IContainer components = null;
		public	String defaultFile = "";
		public int defaultFileOpt = 0;
		public	MainForm mForm = null;
		/// <summary>
		/// Set to 1 after any successful move and never reset here, so it reports whether the order
		/// changed at any time while the dialog was open.
		/// </summary>
		public int positionChange = 0;
		/// <summary>
		/// Starts at 0, so Down works on the first row even before anything is selected.
		/// </summary>
		private int fieldOrderIdx = 0;

		public FrmOptions() {
			InitializeComponent();
			openFileDialog1 = new OpenFileDialog();
			openFileDialog1.FileName = "openFileDialog1";

			lvFieldOrderHeader1.Text = "Field";
			lvFieldOrderHeader2.Text = "Order";
			// Public and filled from outside; every row's second column must hold integer text,
			// because both move handlers parse it with Convert.ToInt32.
			lvFieldOrder = new ListView();
			lvFieldOrder.Location = new System.Drawing.Point (0, 85);
			lvFieldOrder.Name = "lvFieldOrder";
			lvFieldOrder.Size = new System.Drawing.Size (235, 150);
			lvFieldOrder.TabIndex = 0;
			lvFieldOrder.View = System.Windows.Forms.View.Details;
			lvFieldOrder.FullRowSelect = true;
			this.Controls.Add(lvFieldOrder);
					
			lvFieldOrder.Columns.Add(lvFieldOrderHeader1);
			lvFieldOrder.Columns.Add(lvFieldOrderHeader2);
			lvFieldOrder.SelectedIndexChanged += new EventHandler (lvFieldOrderSelectedIndexChanged);
			this.Closed +=new EventHandler(FrmOptions_Closed);
			btnUp.Click += new EventHandler(BtnUpClick);
			btnDown.Click += new EventHandler(BtnDownClick);

			// Stretches the form to the primary screen's working width and places the buttons 3 px
			// right of the list; for a width of 800 and a 47 px button, the list is 747 wide and
			// the buttons sit at x 750.
			this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
			lvFieldOrder.Width = this.Width - btnUp.Width - 6;
			// Fills the height below the list's top of 85, leaving a 23 px margin at the bottom.
			lvFieldOrder.Height = this.Height - 23 - lvFieldOrder.Top;
			btnUp.Location = new System.Drawing.Point (lvFieldOrder.Width + 3, 
				lvFieldOrder.Top + 20);
			btnDown.Location = new System.Drawing.Point (lvFieldOrder.Width + 3, 
				btnUp.Top + btnUp.Height + 3);
		} // close constructor

		/// <summary>
		/// The checkbox state is copied back into defaultFileOpt before saving, so the caller can
		/// read it after the dialog closes. The dialog has no OK button: closing it accepts it.
		/// </summary>
		void FrmOptions_Closed(object sender, EventArgs e) {
			if (chkBoxDefaultFile.Checked) defaultFileOpt = 1;
			else defaultFileOpt = 0;
			defaultFile = textBoxProdFile.Text;
			// Needs mForm to be set, because saving reads its connection and field arrays.
			SaveOrderOptions();
			DialogResult = DialogResult.OK;
		} // close FrmOptions_Closed

		void FrmOptions_Load(object sender, EventArgs e) {
			if (defaultFileOpt == 1) chkBoxDefaultFile.Checked = true;
			textBoxProdFile.Text = defaultFile;
		} // close FrmOptions_Load

		void lvFieldOrderSelectedIndexChanged(object sender, EventArgs e) {
			System.Windows.Forms.ListView.SelectedIndexCollection selectedIndex =
				lvFieldOrder.SelectedIndices;
			// Takes the last selected index; when the selection is empty, fieldOrderIdx keeps its
			// previous value.
			foreach (int intEntry in selectedIndex) {
				fieldOrderIdx = intEntry;
			} // next intEntry
		} // close lvFieldOrderSelectedIndexChanged

		void BtnDownClick(object sender, System.EventArgs e) {
			String tempVal;
			int tempInt;

			// The first test always holds for a non-negative index, so a move happens only when a
			// row exists below. With 5 rows, index 3 swaps rows 3 and 4, and index 4 shows the
			// message. An empty list does nothing.
			if ((fieldOrderIdx + 1) > 0 && (fieldOrderIdx +1) < lvFieldOrder.Items.Count) {
				// Only the first column is swapped, so each order value stays at its position
				// while the field names and fieldOrderSel[,0] move.
				tempVal = lvFieldOrder.Items[fieldOrderIdx].SubItems[0].Text;
				lvFieldOrder.Items[fieldOrderIdx].SubItems[0].Text = 
					lvFieldOrder.Items[fieldOrderIdx + 1].SubItems[0].Text;
				lvFieldOrder.Items[fieldOrderIdx + 1].SubItems[0].Text = tempVal;
				tempInt = mForm.fieldOrderSel[fieldOrderIdx,0];
				mForm.fieldOrderSel[fieldOrderIdx,0] = 
					mForm.fieldOrderSel[fieldOrderIdx + 1,0];
				mForm.fieldOrderSel[fieldOrderIdx + 1,0] = tempInt;
				mForm.fieldOrderSel[fieldOrderIdx,1] = 
					Convert.ToInt32(lvFieldOrder.Items[fieldOrderIdx].SubItems[1].Text.Trim());
				mForm.fieldOrderSel[fieldOrderIdx + 1,1] = 
					Convert.ToInt32(lvFieldOrder.Items[fieldOrderIdx + 1].SubItems[1].Text.Trim());
				// Clearing the old row before selecting the new one fires SelectedIndexChanged,
				// which moves fieldOrderIdx with the field, so repeated clicks keep moving the
				// same field.
				lvFieldOrder.Items[fieldOrderIdx].Selected = false;
				lvFieldOrder.Items[fieldOrderIdx + 1].Selected = true;
				positionChange = 1;
			} else if (lvFieldOrder.Items.Count > 0)
				MessageBox.Show("End of record, cannot move down.");
		} // close BtnDownClick

		void BtnUpClick(object sender, System.EventArgs e) {
			String tempVal;
			int tempInt;

			// Allows a move only for indexes 1 through Count-1; index 0 shows the message.
			if (lvFieldOrder.Items.Count >= (fieldOrderIdx + 1) && (fieldOrderIdx -1) >= 0) {
				tempVal = lvFieldOrder.Items[fieldOrderIdx].SubItems[0].Text;
				lvFieldOrder.Items[fieldOrderIdx].SubItems[0].Text = 
					lvFieldOrder.Items[fieldOrderIdx - 1].SubItems[0].Text;
				lvFieldOrder.Items[fieldOrderIdx - 1].SubItems[0].Text = tempVal;
				tempInt = mForm.fieldOrderSel[fieldOrderIdx,0];
				mForm.fieldOrderSel[fieldOrderIdx,0] = 
					mForm.fieldOrderSel[fieldOrderIdx - 1,0];
				mForm.fieldOrderSel[fieldOrderIdx - 1,0] = tempInt;
				mForm.fieldOrderSel[fieldOrderIdx,1] = 
					Convert.ToInt32(lvFieldOrder.Items[fieldOrderIdx].SubItems[1].Text.Trim());
				mForm.fieldOrderSel[fieldOrderIdx - 1,1] = 
					Convert.ToInt32(lvFieldOrder.Items[fieldOrderIdx - 1].SubItems[1].Text.Trim());
				lvFieldOrder.Items[fieldOrderIdx].Selected = false;
				lvFieldOrder.Items[fieldOrderIdx - 1].Selected = true;
				positionChange = 1;
			} else if (lvFieldOrder.Items.Count > 0)
				MessageBox.Show("First record, cannot move up.");

		} // close BtnUpClick
		
		void BtnLookupProdFileClick(object sender, EventArgs e) {
			openFileDialog1.Filter = "Product data files|*.db|All files|*.*";

			DialogResult dialogResult = openFileDialog1.ShowDialog();
			// Any result other than Cancel takes the chosen file name.
			if (dialogResult != DialogResult.Cancel) {
				textBoxProdFile.Text = openFileDialog1.FileName;
				defaultFile = textBoxProdFile.Text;
			} // closing dialogResult
		} // close BtnLookupProdFileClick

		private void SaveOrderOptions() {
			String tempStr;
			SQLiteCommand	cmd;

			// With no database open, nothing is saved.
			if (mForm.dbPath.Trim() == "") return;
			cmd = mForm.conn.CreateCommand();
			try {
				// All type-2 rows are deleted first so that the loop writes the complete order
				// again; if the delete fails, no rows are inserted.
				cmd.CommandText = "delete from settings where settype=\"2\"";
				cmd.ExecuteNonQuery();
			} catch (Exception ex) {
				MessageBox.Show("Clear options record error. " + ex.Message);
				cmd.Dispose();
				return;
			} // close catch

			cmd.CommandText = 
				@"INSERT INTO settings(settype, setValue,setFlag) VALUES " +
				@"(@setType, @setValue, @setFlag)";

			for (int i = 0;i < mForm.fieldOrder.Length;i++) {
				// Skips entries whose field index is out of range, whose flag is -1, or whose
				// field name is blank.
				if (mForm.fieldOrderSel[i,0] >= mForm.fieldOrder.Length) continue;
				if (mForm.fieldOrderSel[i,1] == -1) continue;
				tempStr = mForm.fieldName[mForm.fieldOrderSel[i,0]];
				if (tempStr.Trim() == "") continue;
				// The one command is reused for every row, so the parameters from the previous row
				// must be cleared.
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue ("@setType", "2");
				cmd.Parameters.AddWithValue ("@setValue", tempStr);
				cmd.Parameters.AddWithValue ("@setFlag", 
					mForm.fieldOrderSel[i,1].ToString());
				try {
					// A failed insert shows a message, and the loop goes on with the next row.
					cmd.ExecuteNonQuery();
				} catch (Exception ex) {
					MessageBox.Show("Update options record error. " + 
						tempStr + mForm.fieldOrderSel[i,1].ToString() + 
						"   " + ex.Message);
				} // close catch
			} // next i
			cmd.Dispose();
		} // close SaveOrderOptions

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				} // close components.Dispose
			} // close disposing
			base.Dispose( disposing );
		} // close Dispose

		/// <summary>
		/// Sets the starting layout; the constructor then moves and resizes the Up and Down buttons
		/// next to the list it adds.
		/// </summary>
		private void InitializeComponent() {
			this.labelDefaultFile = new System.Windows.Forms.Label();
			this.textBoxProdFile = new System.Windows.Forms.TextBox();
			this.chkBoxDefaultFile = new System.Windows.Forms.CheckBox();
			this.btnLookupProdFile = new System.Windows.Forms.Button();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelDefaultFile
			// 
			this.labelDefaultFile.Location = new System.Drawing.Point(4, 39);
			this.labelDefaultFile.Name = "labelDefaultFile";
			this.labelDefaultFile.Size = new System.Drawing.Size(70, 23);
			this.labelDefaultFile.Text = "Default file:";
			// 
			// textBoxProdFile
			// 
			this.textBoxProdFile.Location = new System.Drawing.Point(68, 36);
			this.textBoxProdFile.Multiline = true;
			this.textBoxProdFile.Name = "textBoxProdFile";
			this.textBoxProdFile.Size = new System.Drawing.Size(171, 40);
			this.textBoxProdFile.TabIndex = 3;
			// 
			// chkBoxDefaultFile
			// 
			this.chkBoxDefaultFile.Location = new System.Drawing.Point(4, 12);
			this.chkBoxDefaultFile.Name = "chkBoxDefaultFile";
			this.chkBoxDefaultFile.Size = new System.Drawing.Size(203, 24);
			this.chkBoxDefaultFile.TabIndex = 1;
			this.chkBoxDefaultFile.Text = "Auto open product file";
			// 
			// btnLookupProdFile
			// 
			this.btnLookupProdFile.Location = new System.Drawing.Point(40, 54);
			this.btnLookupProdFile.Name = "btnLookupProdFile";
			this.btnLookupProdFile.Size = new System.Drawing.Size(22, 22);
			this.btnLookupProdFile.TabIndex = 4;
			this.btnLookupProdFile.Text = "...";
			this.btnLookupProdFile.Click += new System.EventHandler(this.BtnLookupProdFileClick);
			// 
			// btnUp
			// 
			this.btnUp.Location = new System.Drawing.Point(196, 111);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(47, 23);
			this.btnUp.TabIndex = 6;
			this.btnUp.Text = "Up";
			// 
			// btnDown
			// 
			this.btnDown.Location = new System.Drawing.Point(196, 144);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(47, 23);
			this.btnDown.TabIndex = 8;
			this.btnDown.Text = "Down";
			// 
			// FrmOptions
			// 
			this.ClientSize = new System.Drawing.Size(251, 266);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.btnLookupProdFile);
			this.Controls.Add(this.chkBoxDefaultFile);
			this.Controls.Add(this.textBoxProdFile);
			this.Controls.Add(this.labelDefaultFile);
			this.Name = "FrmOptions";
			this.Text = "Options";
			this.Load += new System.EventHandler(this.FrmOptions_Load);
			this.ResumeLayout(false);
		}

	} // close FrmOptions
}
