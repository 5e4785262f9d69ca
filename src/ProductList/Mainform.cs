/*
 * Shows a product list read from an SQLite data file in a tabbed window with a product list, a
 * detail view for one product, a picture tab and a find tab. Each load goes through
 * FillProductList, whether at start-up from the XML configuration beside the executable, from the
 * Open menu or after a position change in Options. FillProductList checks the data version, reads
 * the settings table to decide which fields are shown, in what order and how wide, and then fills
 * the list. The shared fields fieldOrder, fieldOrderSel, maxCol and the show flags carry that
 * layout to the find, detail, sort and save code. Selecting a row calls SetFieldValue, which
 * copies the row into the detail list and loads its long description and picture through the same
 * open connection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using System.Data.SQLite;

namespace ProductList
{

	/// <summary>
	/// Holds one open connection and the column layout of the file loaded last; before any load the
	/// layout fields keep their initial values, and every reload replaces them.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Size of every per-field array and the upper bound for a configured column position; the
		/// field indexes in prodListFld use 0 to 14, so the other slots stay empty.
		/// </summary>
		public const int PRODLISTMAXFIELD = 30;

		private System.Windows.Forms.MainMenu mnuBar;
		private System.Windows.Forms.MenuItem mitMenu;
		private System.Windows.Forms.MenuItem mitMenuOpen;
		private System.Windows.Forms.MenuItem mitMenuOptions;
		private System.Windows.Forms.MenuItem mitMenuAbout;
		private System.Windows.Forms.MenuItem mitMenuExit;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox picBoxDetail;
		private System.Windows.Forms.ListView lvFieldDetail;
		private System.Windows.Forms.ListView lvFindResult;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button btnDetailUp;
		private System.Windows.Forms.Button btnDetailDown;
		private System.Windows.Forms.Button btnLookupDetail;
		private System.Windows.Forms.Label labelColumn;
		private System.Windows.Forms.Label labelFind;
		private System.Windows.Forms.TextBox textBoxFind;
		private System.Windows.Forms.Button btnFind;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.TabPage tabFind;
		private System.Windows.Forms.TabPage tabPagePicture;
		private System.Windows.Forms.TextBox textLongDesc;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabControl tabControl1;

		/// <summary>
		/// Show flags are 0 or 1; GetSettings resets them through InitSettingVer and sets a flag to
		/// 1 when the settings table enables that field.
		/// </summary>
		private int showLastPrice=0;
		private int showSellPrice1=0;
		private int showStockBalance=0;
		/// <summary>
		/// The 1 here holds only until the first load, because InitSettingVer sets showPicture back
		/// to 0 before the settings are read.
		/// </summary>
		private int showPicture=1;			// default true
		private int showUnit=0;
		private int showVendor=0;
		private int showVendorName=0;
		private int showProductCode=1;
		private int showDescription=1;  
      private int showGroup=0;
      private int showGroupDescription=0;
		
		/// <summary>
		/// Decides whether the Details tab shows a small copy of the picture; GetSettings makes it
		/// follow showPicture.
		/// </summary>
		private int showPicInDetailTab = 1;

		/// <summary>
		/// Column index in listView1 of each field, recomputed for every row in FillProductList and
		/// -1 until a load places the field. colProductCode is also read afterwards by
		/// SetFieldValue and BtnLookupDetailClick to find a row's product code.
		/// </summary>
		private int colLastPrice=-1;
		private int colSellPrice1=-1;
		private int colStockBalance=-1;
		private int colUnit=-1;
		private int colVendor=-1;
		private int colVendorName=-1;
		private int colProductCode=-1;
		private int colDescription=-1;
      private int colGroup=-1;
      private int colGroupDescription=-1;
		
		/// <summary>
		/// Number of columns shown: 2 for code and description plus one for each field enabled in
		/// the settings, capped at maxListCol.
		/// </summary>
		public int maxCol=2;
		/// <summary>
		/// SetWindow creates this many ColHeader objects per list, so maxCol must not go above it.
		/// </summary>
		private int maxListCol= 10;  // currently no more than 10

		/// <summary>
		/// Setting keys, compared with the upper-cased, trimmed setValue column of the settings
		/// table.
		/// </summary>
		public string[] fieldName=new string[PRODLISTMAXFIELD];
		public string[] colDisplayName=new string[PRODLISTMAXFIELD];
		/// <summary>
		/// Order value per field index: 1 to 30 for a configured position, 900 and up for an
		/// enabled field with no position, 999 for a field that is not shown.
		/// </summary>
		public int[] fieldOrder=new int[PRODLISTMAXFIELD];
		/// <summary>
		/// Fields sorted by order in SetSortOrder: [i,0] is the field index of column i and [i,1]
		/// its final position, from 1 to 30, or -1 when the field is not shown.
		/// </summary>
		public int[,] fieldOrderSel=new int[PRODLISTMAXFIELD,2];
		/// <summary>
		/// Column width per field from settings rows of type 3, or -2 when none is stored.
		/// </summary>
		public int[] fieldWidth=new int[PRODLISTMAXFIELD];
		/// <summary>
		/// Set to 1 by the first AddListViewColumn so that later loads clear the old columns first.
		/// </summary>
		private int prodListColumnAdded = 0;
		/// <summary>
		/// Subitem index that BtnFindClick searches, taken from the find combo box.
		/// </summary>
		private int findSelecedIndex=0;
		private int findResultSelectedIdx=0;

		/// <summary>
		/// Row of listView1 shown on the Details tab; the arrow buttons move it.
		/// </summary>
		private int prodListDetailIdx=0;
		private string softwareTitle="Product List";
		/// <summary>
		/// Highest sysversion value CheckVersion accepts; a data file with a larger value is
		/// refused.
		/// </summary>
		private decimal progVersion=1.01M;
		public string dbPath="";

		private ArrayList prodListStr = new ArrayList();

		/// <summary>
		/// Base name of the configuration file that InitStruct builds.
		/// </summary>
		private string appName="ProductList";	// config file .xml
		/// <summary>
		/// The one connection every query uses, including the picture lookup in SetFieldValue, so
		/// it has to stay open while a list is shown.
		/// </summary>
		public SQLiteConnection conn = new SQLiteConnection();
	
		/// <summary>
		/// Null until InitStruct loads the configuration; mitMenuOptions_Click writes changed
		/// start-up settings back through it.
		/// </summary>
		PLT.XMLConfig.Xmlconfig xcfg = null;
		private string configFileName="";
		private String defaultFile="";
		/// <summary>
		/// A value of 1 makes the constructor open defaultFile at start-up.
		/// </summary>
		private int defaultFileOpt=0;

		// Row Shading
		private System.Drawing.Color rowShaded = Color.FromArgb(0xEB, 0xEB, 0xEB);

		private System.Windows.Forms.ColumnHeader lvFieldDetailHeader1 = new System.Windows.Forms.ColumnHeader();
		private System.Windows.Forms.ColumnHeader lvFieldDetailHeader2 = new System.Windows.Forms.ColumnHeader();
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Loads ProductList.xml from the executable's folder to get the default data file path and
		/// the auto-open flag. An empty flag means 0. A flag that is not a number throws, and the
		/// catch keeps the path already read while the flag stays 0.
		/// </summary>
		private void InitStruct()
		{
			string exePath=System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
			configFileName=exePath.Trim()+"\\"+appName.Trim()+".xml";
			try
			{
				xcfg = new PLT.XMLConfig.Xmlconfig(configFileName, true);
				dbPath=xcfg.Settings["Settings/defaultdbfile"].Value;
				defaultFile=dbPath;
	
				String cmpValue;
				cmpValue=xcfg.Settings["Settings/defaultdb"].Value;
				if (cmpValue==null || cmpValue=="")
				{
					defaultFileOpt=0;
				}
				else
				{
					defaultFileOpt=Convert.ToInt32(cmpValue);
				}

			} 
			catch (Exception e1)
			{
				MessageBox.Show("Unable to load settings. Default seeting will be used. "+e1.Message);
			}

		}
		/// <summary>
		/// Resets the show flags, column indexes and maxCol to their defaults and fills in the
		/// setting key and header text for each field index, so every load starts from the same
		/// state before the settings table is applied.
		/// </summary>
		private void InitSettingVer()
		{
			// Column information / default
			showLastPrice=0;
			showSellPrice1=0;
			showStockBalance=0;
			showPicture=0;
			showUnit=0;
			showVendor=0;
			showVendorName=0;
			showProductCode=1;
			showDescription=1;
         showGroup=0;
         showGroupDescription=0;

			showPicInDetailTab = 1;

			colLastPrice=-1;
			colSellPrice1=-1;
			colStockBalance=-1;
			colUnit=-1;
			colVendor=-1;
			colVendorName=-1;
			colProductCode=-1;
			colDescription=-1;
         colGroup=-1;
         colGroupDescription=-1;

			maxCol=2;
			fieldName[prodListFld.PRODUCTGROUP]="GROUP";
			fieldName[prodListFld.PRODUCTGROUPDESC]="GROUPDESCRIPTION";
			fieldName[prodListFld.LASTPURCHASEPRICE]="LASTPRICE";
			fieldName[prodListFld.SELLPRICE1]="SELLPRICE1";
			fieldName[prodListFld.SELLPRICE2]="SELLPRICE2";
			fieldName[prodListFld.SELLPRICE3]="SELLPRICE3";
			fieldName[prodListFld.SELLPRICE4]="SELLPRICE4";
			fieldName[prodListFld.SELLPRICE5]="SELLPRICE5";
			fieldName[prodListFld.PICTURE]="PICTURE";
			fieldName[prodListFld.UNIT]="UNIT";
			fieldName[prodListFld.STOCKBALANCE]="STOCKBALANCE";
			fieldName[prodListFld.VENDOR]="VENDOR";
			fieldName[prodListFld.VENDORNAME]="VENDORNAME";
			fieldName[prodListFld.PRODUCTCODE]="PRODUCTCODE";
			fieldName[prodListFld.DESCRIPTION]="DESCRIPTION";

			colDisplayName[prodListFld.PRODUCTGROUP]="Group";
			colDisplayName[prodListFld.PRODUCTGROUPDESC]="Group Description";
			colDisplayName[prodListFld.LASTPURCHASEPRICE]="Purchase Price";
			colDisplayName[prodListFld.SELLPRICE1]="Selling Price";
			colDisplayName[prodListFld.SELLPRICE2]="Selling Price2";
			colDisplayName[prodListFld.SELLPRICE3]="Selling Price3";
			colDisplayName[prodListFld.SELLPRICE4]="Selling Price4";
			colDisplayName[prodListFld.SELLPRICE5]="Selling Price5";
			colDisplayName[prodListFld.PICTURE]="PICTURE";
			colDisplayName[prodListFld.UNIT]="Unit";
			colDisplayName[prodListFld.STOCKBALANCE]="Balance Qty";
			colDisplayName[prodListFld.VENDOR]="Vendor";
			colDisplayName[prodListFld.VENDORNAME]="Vendor Name";
			colDisplayName[prodListFld.PRODUCTCODE]="Code";
			colDisplayName[prodListFld.DESCRIPTION]="Description";
		}
		/// <summary>
		/// SetWindow needs the controls made by InitializeComponent, and the auto-open step needs
		/// the configuration read by InitStruct, so the three calls must stay in this order.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			SetWindow();
			InitStruct();
			
			// Auto-open runs only when the configuration asks for it and names a file; a missing
			// file is reported and the form starts empty.
			if (defaultFileOpt==1 && dbPath!="")
			{
				bool fileExists=System.IO.File.Exists(dbPath);
				if (!fileExists)
				{
					MessageBox.Show("Product data file does not exists. "+dbPath);
				}
				else
				{
					Show();    // bring the form to front so that user can take a look

					conn.ConnectionString="Data Source="+dbPath;
					try
					{
						conn.Open();
						FillProductList(conn);
						this.Text=softwareTitle;
					}
					catch (Exception e1)
					{
						// A failure to open leaves the form empty, with the plain title.
						this.Text=softwareTitle;
						MessageBox.Show("Unable to auto open product file. "+e1.Message);
					}
				}

			}
		}

		/// <summary>
		/// The header objects live as long as the form and are added again on every load; SetWindow
		/// fills only the first maxListCol entries of each array.
		/// </summary>
		private ColHeader[] lv1columnHeader =new ColHeader[PRODLISTMAXFIELD];
		private ColHeader[] lvFindResultColumnHeader =new ColHeader[PRODLISTMAXFIELD];

		/// <summary>
		/// Builds the controls that InitializeComponent does not create: the detail list and its
		/// arrow buttons, the find result list, the menu, the picture boxes and the file dialog. It
		/// then sizes the tabs to the primary screen's working area. It runs once, before any data
		/// is loaded.
		/// </summary>
		public void SetWindow()
		{
         tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1SelectedIndexChanged);
         comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1SelectedIndexChanged);


			int i=0;
			for (i=0;i<maxListCol;i++)
			{
				lv1columnHeader[i]=new ColHeader("",110,HorizontalAlignment.Left,true);
				lvFindResultColumnHeader[i]=new ColHeader("",110,HorizontalAlignment.Left,true);
			}

			listView1.FullRowSelect=true;
			listView1.ColumnClick+=new ColumnClickEventHandler(listView1_ColumnClick);

			// item information 
			lvFieldDetailHeader1.Text="Field";
			lvFieldDetailHeader2.Text="Value";
         lvFieldDetail = new System.Windows.Forms.ListView();
         // 
         // lvFieldDetail
         // 
         this.lvFieldDetail.Location = new System.Drawing.Point(0,0);
         this.lvFieldDetail.Name = "lvFieldDetail";
         this.lvFieldDetail.Size = new System.Drawing.Size(235, 160);
         this.lvFieldDetail.TabIndex = 0;
         this.lvFieldDetail.View = System.Windows.Forms.View.Details;
			this.lvFieldDetail.FullRowSelect=true;
			this.tabPage2.Controls.Add(lvFieldDetail);

			this.lvFieldDetail.Columns.Add(lvFieldDetailHeader1);
			this.lvFieldDetail.Columns.Add(lvFieldDetailHeader2);

			// detail tab up down button
			this.btnDetailUp = new System.Windows.Forms.Button();
			// The '<' button at the top steps to the previous record and the '>' button below it
			// steps to the next; both are moved to the right edge of lvFieldDetail once its width
			// is set further down.
			this.btnDetailUp.Location = new System.Drawing.Point(220,16);
			this.btnDetailUp.Name = "btnDetailUp";
			this.btnDetailUp.Size = new System.Drawing.Size(16,16);
			this.btnDetailUp.TabIndex = 0;
			this.btnDetailUp.Text = ">";
			this.btnDetailUp.Click += new System.EventHandler(this.BtnDetailUpClick);
			this.tabPage2.Controls.Add(this.btnDetailUp);

			this.btnDetailDown = new System.Windows.Forms.Button();
			this.btnDetailDown.Location = new System.Drawing.Point(220,0);
			this.btnDetailDown.Name = "btnDetailUp";
			this.btnDetailDown.Size = new System.Drawing.Size(16,16);
			this.btnDetailDown.TabIndex = 0;
			this.btnDetailDown.Text = "<";
			this.btnDetailDown.Click += new System.EventHandler(this.BtnDetailDownClick);
			this.tabPage2.Controls.Add(this.btnDetailDown);

			// find product 
         lvFindResult = new System.Windows.Forms.ListView();
         // 
         // lvFindResult
         // 
         this.lvFindResult.Location = new System.Drawing.Point(0,50);
         this.lvFindResult.Name = "lvFindResult";
         this.lvFindResult.Size = new System.Drawing.Size(235, 120);
         this.lvFindResult.TabIndex = 0;
         this.lvFindResult.View = System.Windows.Forms.View.Details;
			this.lvFindResult.FullRowSelect=true;
			this.lvFindResult.SelectedIndexChanged+=new EventHandler(this.lvFindResultSelectedIndexChanged);
			this.tabFind.Controls.Add(lvFindResult);

			//Menu 
			mnuBar=new MainMenu();
			mitMenu=new MenuItem();
			mitMenuOpen=new MenuItem();
			mitMenuOptions=new MenuItem();
			mitMenuAbout=new MenuItem();
			mitMenuExit=new MenuItem();

			mnuBar.MenuItems.Add(mitMenu);
			
			mitMenu.MenuItems.Add(mitMenuOpen);
			mitMenu.MenuItems.Add(mitMenuOptions);
			mitMenu.MenuItems.Add(mitMenuAbout);
			mitMenu.MenuItems.Add(mitMenuExit);
			mitMenu.Text="Menu";
			mitMenu.Popup +=new EventHandler(mitMenu_Popup);

			this.Menu=mnuBar;

			mitMenuExit.Text="Exit";
			mitMenuExit.Click+=new EventHandler(this.mitMenuExit_Click);

			mitMenuOpen.Text="Open";
			mitMenuOpen.Click+=new EventHandler(this.mitMenuOpen_Click);

			mitMenuOptions.Text="Options";
			mitMenuOptions.Click+=new EventHandler(this.mitMenuOptions_Click);

			mitMenuAbout.Text="About";
			mitMenuAbout.Click+=new EventHandler(this.mitMenuAbout_Click);
			
			// picture boxes
			pictureBox1 = new System.Windows.Forms.PictureBox();
			pictureBox1.Location = new System.Drawing.Point(0, 0);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(236, 200);
			pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;

			pictureBox1.Visible = true;
			tabPagePicture.Controls.Add(this.pictureBox1);

			picBoxDetail = new System.Windows.Forms.PictureBox();
			this.picBoxDetail.Location = new System.Drawing.Point(100,162);
			this.picBoxDetail.Name = "picBoxDetail";
			this.picBoxDetail.Size = new System.Drawing.Size(46, 80);
         this.picBoxDetail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picBoxDetail.Visible = false;
			tabPage2.Controls.Add(picBoxDetail);
			

			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// progressBar1
			// 
			this.progressBar1 = new System.Windows.Forms.ProgressBar();

			this.progressBar1.Location = new System.Drawing.Point(48, 275);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(159, 23);

			// form size
			this.Height=Screen.PrimaryScreen.WorkingArea.Height;
			this.Width=Screen.PrimaryScreen.WorkingArea.Width;
			
			tabControl1.Height=this.Height;
			tabControl1.Width=this.Width;

			pictureBox1.Height=this.Height-23;
			pictureBox1.Width=this.Width;
			
			this.listView1.Height = this.Height-23;
			this.listView1.Width = this.Width;

			// Leaves a 16-pixel strip to the right of the field list for the two stacked 16-pixel
			// arrow buttons placed next.
			this.lvFieldDetail.Width=this.ClientSize.Width-tabPage2.Left-16;
			this.btnDetailDown.Location = new System.Drawing.Point(lvFieldDetail.Width,0);
			this.btnDetailUp.Location = new System.Drawing.Point(lvFieldDetail.Width,16);

			this.lvFindResult.Width = this.Width;
			// The find results start below the Find button: with the button at y 28 and 21 pixels
			// high, a 320-pixel form gives 320 - 51 - 23 = 246.
			this.lvFindResult.Height = this.Height-(btnFind.Location.Y+btnFind.Height+2)-23;

			textLongDesc.Width=this.Width;

			// Small screens get a fixed 110-pixel field list with the long description filling the
			// rest; at a height of 240 the text box is 240 - 23 - 110 = 107 pixels high and starts
			// at y 111.
			if (this.Height <=240)
			{
				lvFieldDetail.Height=110;
				textLongDesc.Height=this.Height-23-lvFieldDetail.Height;
				textLongDesc.Location=new System.Drawing.Point(0,111);
			}
		}

		/// <summary>
		/// Splits the long description row on the Details tab. With the picture enabled, the text
		/// box gives up 70 pixels on its right to picBoxDetail, which takes the same top and
		/// height. A 240-pixel-wide form gives a 170-pixel text box and a 70-pixel picture at x
		/// 170. FillProductList calls this after GetSettings, so showPicInDetailTab is current.
		/// </summary>
		private void SetPicBoxDetail()
		{
			if (showPicInDetailTab == 1)
			{
				textLongDesc.Width=this.Width;
				textLongDesc.Width=textLongDesc.Width-70;
				this.picBoxDetail.Visible = true;
				this.picBoxDetail.Height = textLongDesc.Height;
				this.picBoxDetail.Width = this.Width -  textLongDesc.Width;					
				this.picBoxDetail.Location = new System.Drawing.Point(textLongDesc.Width,textLongDesc.Location.Y);
			}
			else
			{
				this.picBoxDetail.Visible = false;
				textLongDesc.Width=this.Width;
			}
		}
		/// <summary>
		/// Sets the header text of each shown column on both lists, and its width on listView1,
		/// from the sorted layout in fieldOrderSel, then hides the picture tab when pictures are
		/// not enabled. It must run after AddListViewColumn, since it indexes listView1.Columns up
		/// to maxCol.
		/// </summary>
		private void SetColumn()
		{
			int i;
			for (i=0; i<maxCol; i++)
			{
				if (fieldOrderSel[i,0] >= fieldOrder.Length)
				{
					continue;
				} 
				// A -1 marks a field that is not shown; SetSortOrder sorts such fields after every
				// shown one.
				if (fieldOrderSel[i,1] == -1)
				{
					continue;
				}

				lv1columnHeader[i].Text=colDisplayName[fieldOrderSel[i,0]];
				lvFindResultColumnHeader[i].Text=colDisplayName[fieldOrderSel[i,0]];
				// A stored width of -2 asks the ListView to size the column to its header; a
				// column that reads back as 0 is widened to 20 so that it stays visible.
				listView1.Columns[i].Width = fieldWidth[fieldOrderSel[i,0]];
				if (listView1.Columns[i].Width == 0)
				{
					listView1.Columns[i].Width = 20;
				}
			}

			if (showPicture == 0)
				tabPagePicture.Hide();
			else if (tabControl1.SelectedTab == tabPagePicture)
				tabPagePicture.Show();

		}

		/// <summary>
		/// Puts the first maxCol header objects on both listView1 and lvFindResult, so column i
		/// holds the same field in both lists; later loads remove the previous columns first.
		/// </summary>
		private void AddListViewColumn()
		{
			int i;

			if (prodListColumnAdded >0)
			{
				listView1.Columns.Clear();
				lvFindResult.Columns.Clear();
			}

			prodListColumnAdded = 1;
			for (i = 0; i< maxCol; i ++)
			{
				this.listView1.Columns.Add(lv1columnHeader[i]);
				this.lvFindResult.Columns.Add(lvFindResultColumnHeader[i]);
			}
		}

		/// <summary>
		/// Tab indexes follow the order in which InitializeComponent adds the pages: 0 Products, 1
		/// Details, 2 Picture, 3 Find. Opening Find rebuilds the column choices so they match the
		/// current load.
		/// </summary>
		private void tabControl1SelectedIndexChanged(object sender, EventArgs e) 
		{
			if (tabControl1.SelectedIndex == 2){
				if (showPicture == 0){
					MessageBox.Show("Picture feature not available for this product list");
				}
			}
			if (tabControl1.SelectedIndex == 3){
				SetFindComboBox();
			}
		}

		/// <summary>
		/// Steps the Details tab back one row and moves the selection in listView1 with it.
		/// Selecting the new item also raises ListView1SelectedIndexChanged, which builds the
		/// detail a second time with pRefreshCol 0.
		/// </summary>
		private void BtnDetailDownClick(object sender, System.EventArgs e)
		{
			if (prodListDetailIdx > 0)
			{
				prodListDetailIdx--;
				SetFieldValue(prodListDetailIdx, 1);
				listView1.Items[prodListDetailIdx+1].Selected=false;
				listView1.Items[prodListDetailIdx].Selected=true;
			}
			else
			{
				// At the first row the message appears only when the list has rows, so an empty
				// list gives no message.
				if (listView1.Items.Count > 0)
					MessageBox.Show("You are at first record.");
			}
		}
		/// <summary>
		/// Works like BtnDetailDownClick in the other direction; the check against Count keeps the
		/// index from passing the last row.
		/// </summary>
		private void BtnDetailUpClick(object sender, System.EventArgs e)
		{
			if (listView1.Items.Count > prodListDetailIdx+1)
			{
				prodListDetailIdx++;
				SetFieldValue(prodListDetailIdx, 1);
				listView1.Items[prodListDetailIdx-1].Selected=false;
				listView1.Items[prodListDetailIdx].Selected=true;
			}
			else
			{
				if (listView1.Items.Count > 0)
					MessageBox.Show("End of record reached.");
			}
		}

      /// <summary>
      /// Lists the current header texts as search columns in column order, so a combo box index
      /// equals a subitem index; the first entry is shown and the search column is reset to 0.
      /// </summary>
      public void SetFindComboBox()
      {
         comboBox1.Items.Clear();
         
         int i;
         for (i=0;i < maxCol ; i++)
         {
            comboBox1.Items.Add(lv1columnHeader[i].Text);

            if (comboBox1.Items.Count >0)
            {
               comboBox1.Text = comboBox1.Items[0].ToString();
               findSelecedIndex = 0;
            }
         }
      }
      /// <summary>
      /// The chosen index becomes the subitem that BtnFindClick searches.
      /// </summary>
      private void comboBox1SelectedIndexChanged(object sender, EventArgs e) 
      {
         findSelecedIndex = comboBox1.SelectedIndex;
      }

		/// <summary>
		/// Copies into lvFindResult every listView1 row whose chosen column contains the search
		/// text, comparing in upper case after trimming the search text, and keeps the first maxCol
		/// columns in the same order. Searching for "ab" in the Code column matches both "XAB1" and
		/// "ab". Matches are shaded on odd counts (the first, third and so on), and the first match
		/// is selected.
		/// </summary>
		private void BtnFindClick(object sender, System.EventArgs e)
      {
			int j, rowIdx;
         rowIdx = 0;
			string[] arrString = new string[PRODLISTMAXFIELD];
         if (textBoxFind.Text.Trim()=="")
         {
            MessageBox.Show("No search value, enter search value in find field");
         }
         else
         {

            if (lvFindResult.Items != null)
               lvFindResult.Items.Clear();
				
            string fndValue;
            for (j=0;j<listView1.Items.Count;j++ )
            {
               fndValue = listView1.Items[j].SubItems[findSelecedIndex].Text;
					fndValue=fndValue.ToUpper();
					int idx=fndValue.IndexOf(textBoxFind.Text.Trim().ToUpper());
               if (idx >=0)
               {
						rowIdx ++;
						int i;
                  for (i=0; i<maxCol;i++)
                  {
                     arrString[i]=listView1.Items[j].SubItems[i].Text;
                  }

						ListViewItem plwItem = new ListViewItem(arrString);
						if (rowIdx % 2 == 1)
							plwItem.BackColor=rowShaded;
                  lvFindResult.Items.Add(plwItem);
               }
            }
            // The lookup button reads findResultSelectedIdx, so it is set to the first match,
            // which is the one selected here.
            if (lvFindResult.Items.Count >0)
            {
               lvFindResult.Items[0].Selected=true;
               findResultSelectedIdx =0;
            }
         }
      }
		/// <summary>
		/// Finds the main list row whose product code equals the code of the selected find result,
		/// ignoring case and surrounding spaces, shows that row on the Details tab and switches to
		/// the tab. Both lists share one column layout, so colProductCode indexes the code in
		/// either list. The loop does not stop at a match, so with duplicate codes the last row
		/// wins; when no code matches, nothing changes.
		/// </summary>
		private void BtnLookupDetailClick(object sender, System.EventArgs e) 
		{
			string srcCode;
			int found=0;
         if (lvFindResult.Items.Count <=0)
         {
            MessageBox.Show("No highlighted find result record");
            return;
         }

			int j;
			for (j=0; j < listView1.Items.Count; j ++)
			{
				srcCode = listView1.Items[j].SubItems[colProductCode].Text;
				srcCode=srcCode.ToUpper();
				if (srcCode.Trim()==lvFindResult.Items[findResultSelectedIdx].SubItems[colProductCode].Text.Trim().ToUpper())
				{
					this.prodListDetailIdx = j;
					SetFieldValue(j, 0);                    
               found = 1;
				}

			}
			if (found == 1)
			{
            tabControl1.SelectedIndex = 1;
			}
		}
      /// <summary>
      /// Keeps the last selected index; when the selection is cleared the loop does not run and the
      /// previous index stays.
      /// </summary>
      private void lvFindResultSelectedIndexChanged(object sender, EventArgs e) 
      {
         System.Windows.Forms.ListView.SelectedIndexCollection listIndex = lvFindResult.SelectedIndices;          
         foreach (int i in listIndex)
         {
            findResultSelectedIdx = i;
         }         
      }
      /// <summary>
      /// A cleared selection leaves the Details tab as it was; with several rows selected, the
      /// detail ends on the last one.
      /// </summary>
      private void ListView1SelectedIndexChanged(object sender, EventArgs e) 
		{
			System.Windows.Forms.ListView.SelectedIndexCollection listIndex = listView1.SelectedIndices;                     

			foreach (int i in listIndex)
			{
				SetFieldValue(i,0);
				prodListDetailIdx = i;
			}

		}

		/// <summary>
		/// Reads versionno from the first sysversion row and returns 1, after telling the user,
		/// when it is larger than progVersion, and 0 otherwise; for example 1.02 is refused while
		/// 1.01 or 1.0 is accepted. If the table cannot be read, the error is shown and readVer
		/// stays 0, so the file is accepted.
		/// </summary>
		public int CheckVersion(SQLiteConnection pConn)
		{
			Decimal readVer=0.0M;
			try
			{
				SQLiteCommand cmdSet = pConn.CreateCommand();

				cmdSet.CommandText=" Select * from sysversion";				
				SQLiteDataReader r=cmdSet.ExecuteReader();
				while (r.Read())
				{
					readVer=Convert.ToDecimal(r["versionno"].ToString());
					break;
				}
				r.Close();
			}
			catch (Exception e1)
			{
				MessageBox.Show(e1.Message); 
			}

			if (readVer>progVersion)
			{
				MessageBox.Show("Data file is newer version. Data file version: "+readVer.ToString()+"\r\n Software version: "+progVersion.ToString()+"\r\n Upgrade software to newer version");
				return 1;	   // error
			}
			else
			{
				return 0;
			}

		}

		/// <summary>
		/// Applies the settings rows of type 1, each naming a field in setValue, with setFlag "1"
		/// to show it. Every enabled field adds a column to maxCol and takes the next order number
		/// from 902 up, after code at 900 and description at 901, in the order the rows are read;
		/// fields that are not enabled keep 999. PICTURE only turns pictures on and adds no column.
		/// A field listed twice counts twice and keeps the later number.
		/// </summary>
		public int GetSettings(SQLiteConnection pConn)
		{
			InitSettingVer();

         int j = 0;
         //Initialize field order to > 900
         for (j=0;j<fieldOrder.Length;j++)
         {
            // The 999 marks a field that is not shown; SetSortOrder turns it into -1.
            fieldOrder[j]=999;
         }
         // Numbers from 900 stay above any configured position from 1 to 30, so SetSortOrder can
         // tell defaults from positions and place the defaults after them.
         int num=900;

         fieldOrder[prodListFld.PRODUCTCODE]=num;//Code
         num++;
         fieldOrder[prodListFld.DESCRIPTION]=num;//Desc
         num++;

			try
			{
            string fld;
            string showFlag;
				SQLiteCommand cmdSet = pConn.CreateCommand();

				cmdSet.CommandText=" Select * from settings where settype='1'";				
				SQLiteDataReader r=cmdSet.ExecuteReader();
				while (r.Read())
				{
					fld = r["setValue"].ToString();
					showFlag = r["setFlag"].ToString();
					if (showFlag == "1")
					{
						if (fld.ToUpper().Trim() =="GROUP")
						{
							showGroup= 1;
							maxCol ++;
                     fieldOrder[prodListFld.PRODUCTGROUP]=num;
                     num++;
						}
                  if (fld.ToUpper().Trim() == "GROUPDESCRIPTION")
						{
							showGroupDescription= 1;
							maxCol ++;
                     fieldOrder[prodListFld.PRODUCTGROUPDESC]=num;
                     num++;
						}
						if (fld.ToUpper().Trim() == "LASTPRICE")
						{
							showLastPrice = 1;							
							maxCol ++;
							fieldOrder[prodListFld.LASTPURCHASEPRICE]=num;
                     num++;

						}
						if (fld.ToUpper().Trim() == "SELLPRICE1")
						{
							showSellPrice1 = 1;
							maxCol ++;
							fieldOrder[prodListFld.SELLPRICE1]=num;
                     num++;
						}
						if (fld.ToUpper().Trim() == "SELLPRICE2")
						{
							maxCol ++;
							fieldOrder[prodListFld.SELLPRICE2]=num;
                     num++;
						}
						if (fld.ToUpper().Trim() == "SELLPRICE3")
						{
							maxCol ++;
							fieldOrder[prodListFld.SELLPRICE3]=num;
                     num++;
						}
						if (fld.ToUpper().Trim() == "SELLPRICE4")
						{
							maxCol ++;
							fieldOrder[prodListFld.SELLPRICE4]=num;
                     num++;
						}
						if (fld.ToUpper().Trim() == "SELLPRICE5")
						{
							maxCol ++;
							fieldOrder[prodListFld.SELLPRICE5]=num;
                     num++;
						}
						if (fld.ToUpper().Trim() == "PICTURE")
						{
							showPicture = 1;
						}
						if (fld.ToUpper().Trim() == "UNIT")
						{
							showUnit = 1;
							maxCol ++;
							fieldOrder[prodListFld.UNIT]=num;
                     num++;
						}
						if (fld.ToUpper().Trim() == "STOCKBALANCE")
						{
							showStockBalance = 1;
							maxCol ++;
							fieldOrder[prodListFld.STOCKBALANCE]=num;
                     num++;
						}

						if (fld.ToUpper().Trim() == "VENDOR")
						{
							showVendor = 1;
							maxCol ++;
							fieldOrder[prodListFld.VENDOR]=num;
                     num++;
						}
						if (fld.ToUpper().Trim() == "VENDORNAME")
						{
							showVendorName = 1;
							maxCol ++;
							fieldOrder[prodListFld.VENDORNAME]=num;
                     num++;
						}

					}
				}
				r.Close();

				// detail tab picture.
				if (showPicture == 0)
					showPicInDetailTab = 0;
				else
					showPicInDetailTab = 1;


				// Only maxListCol header objects exist, so the count is capped; fields placed past
				// the tenth column are still read but get no visible column.
				if (maxCol > maxListCol)
					maxCol = maxListCol;
			}
			catch (Exception e1)
			{
				// On a failure the caller stops loading before it touches the lists.
				MessageBox.Show(e1.Message); 
				return 1;
			}
			return 0;
		}
		/// <summary>
		/// Reads the settings rows of type 3 (field name in setValue, width in setFlag) into
		/// fieldWidth by matching fieldName. Empty widths are skipped, and widths of zero or less
		/// become 50. A width that is not a number throws; the widths read so far stay, and the
		/// caller goes on with them.
		/// </summary>
		public int GetSettingColumnWidth(SQLiteConnection pConn)
		{
			int ii;
         for (ii=0; ii < fieldWidth.Length; ii++)
         {
            // The -2 is the default for every field that has no stored width.
            fieldWidth[ii]=-2;
         }
         

			try
			{
				string fld;
				string fldWidth;
				SQLiteCommand cmdSet = pConn.CreateCommand();

				cmdSet.CommandText=" Select * from settings where settype='3'";				
				SQLiteDataReader r=cmdSet.ExecuteReader();
				while (r.Read())
				{
					fld = r["setValue"].ToString();
					fldWidth = r["setFlag"].ToString();
					if (fldWidth == null || fldWidth=="")
					{
						continue;
					}
					if (Convert.ToInt32(fldWidth.Trim()) <=0)
						fldWidth ="50";
					int j;
					for (j = 0; j < fieldWidth.Length; j ++)
					{
						if (fld.ToUpper().Trim() ==fieldName[j])
						{
							fieldWidth[j] = Convert.ToInt32(fldWidth);
							if (fieldWidth[j] <=0)
								fieldWidth[j] = 50;
							break;
						}
					}
				}
				r.Close();
			}
			catch (Exception e1)
			{
				MessageBox.Show("Unable to get column width setting. Default setting is used. "+e1.Message);
				return 1;
			}				
	
			return 0;
		}
		/// <summary>
		/// Overwrites the order values from GetSettings with the positions stored in settings rows
		/// of type 2 (field name in setValue, position in setFlag). Code and description default to
		/// positions 1 and 2, so without any rows the list starts with Code and then Description. A
		/// position of 0 or less, or above 30, becomes 30. This must run after GetSettings, which
		/// resets fieldOrder, and before SetSortOrder.
		/// </summary>
		public int GetSettingFieldOrder(SQLiteConnection pConn)
		{
			// req field
			fieldOrder[prodListFld.PRODUCTCODE]=1;
			fieldOrder[prodListFld.DESCRIPTION]=2;

			try
			{
				string pos;
				string fld;
				SQLiteCommand cmdSet = pConn.CreateCommand();

				cmdSet.CommandText=" Select * from settings where settype='2'";				
				SQLiteDataReader r=cmdSet.ExecuteReader();
				while (r.Read())
				{
					fld = r["setValue"].ToString();
					pos = r["setFlag"].ToString();
					if (pos == null || pos=="")
					{
						continue;
					}
					if (Convert.ToInt32(pos.Trim())<=0)
						pos = PRODLISTMAXFIELD.ToString();
					if (Convert.ToInt32(pos.Trim())>PRODLISTMAXFIELD)
						pos = PRODLISTMAXFIELD.ToString();

               if (fld.ToUpper().Trim() == fieldName[prodListFld.PRODUCTCODE])
               {
                  fieldOrder[prodListFld.PRODUCTCODE] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.DESCRIPTION])
               {
                  fieldOrder[prodListFld.DESCRIPTION] = Convert.ToInt32(pos);
               }

               if (fld.ToUpper().Trim() == fieldName[prodListFld.PRODUCTGROUP])
               {
                  fieldOrder[prodListFld.PRODUCTGROUP] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.PRODUCTGROUPDESC])
               {
                  fieldOrder[prodListFld.PRODUCTGROUPDESC] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.LASTPURCHASEPRICE])
               {
                  fieldOrder[prodListFld.LASTPURCHASEPRICE] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.SELLPRICE1])
               {
                  fieldOrder[prodListFld.SELLPRICE1] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.SELLPRICE2])
               {
                  fieldOrder[prodListFld.SELLPRICE2] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.SELLPRICE3])
               {
                  fieldOrder[prodListFld.SELLPRICE3] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.SELLPRICE4])
               {
                  fieldOrder[prodListFld.SELLPRICE4] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.SELLPRICE5])
               {
                  fieldOrder[prodListFld.SELLPRICE5] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.UNIT])
               {
                  fieldOrder[prodListFld.UNIT] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.STOCKBALANCE])
               {
                  fieldOrder[prodListFld.STOCKBALANCE] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.VENDOR])
               {
                  fieldOrder[prodListFld.VENDOR] = Convert.ToInt32(pos);
               }
               if (fld.ToUpper().Trim() == fieldName[prodListFld.VENDORNAME])
               {
                  fieldOrder[prodListFld.VENDORNAME] = Convert.ToInt32(pos);
               }

				}
				r.Close();
			}
			catch (Exception e1)
			{
				MessageBox.Show(e1.Message); 
				return 1;
			}				
	
			return 0;
		}

		/// <summary>
		/// Turns fieldOrder into the column layout in fieldOrderSel. Each field index is paired
		/// with its order, the pairs are bubble sorted by order, and then hidden fields (999)
		/// become -1 while fields still numbered from 900 are renumbered after the largest
		/// configured position. Example: code 1, description 2, unit 902 and the rest 999 give
		/// maxOrder 2, so unit becomes 3 and the layout is Code, Description, Unit at positions 1
		/// to 3.
		/// </summary>
		public void SetSortOrder()
		{
         int maxOrder = 0;
         int swpOrder = 0;
			int i;
         for (i=0; i< PRODLISTMAXFIELD; i++)
         {
            fieldOrderSel[i,0]=i;
            fieldOrderSel[i,1]=fieldOrder[i];
            // maxOrder is the largest configured position; the 900-range defaults and 999 are left
            // out of it.
            if (fieldOrderSel[i,1] <=900){
               if (fieldOrderSel[i,1] > maxOrder)
                  maxOrder = fieldOrderSel[i,1];
            }
         }

         int j;
         // Thirty passes of adjacent swaps over thirty rows sort them fully; equal orders keep
         // their field index order, because only strictly smaller values move up.
         for (i=0; i< PRODLISTMAXFIELD; i++)
         {
            for (j=1; j < PRODLISTMAXFIELD; j++)
            {
               if (fieldOrderSel[j,1] < fieldOrderSel[j-1,1])
               {
                  swpOrder=fieldOrderSel[j-1,0];
                  fieldOrderSel[j-1,0] = fieldOrderSel[j,0];
                  fieldOrderSel[j,0] = swpOrder;

                  swpOrder=fieldOrderSel[j-1,1];
                  fieldOrderSel[j-1,1] = fieldOrderSel[j,1];
                  fieldOrderSel[j,1] = swpOrder;
               }
            }
         }
         maxOrder ++;
         for (i=0;i<PRODLISTMAXFIELD;i++)
         {
            if (fieldOrderSel[i,1]==999)
            {
               fieldOrderSel[i,1]=-1;
            }
            else 
            {
               if (fieldOrderSel[i,1] > PRODLISTMAXFIELD)
               {
                  // Once the counter passes 30 it is held at 30, so every further default field
                  // also gets position 30.
                  if (maxOrder > PRODLISTMAXFIELD)
                  {
                     maxOrder = PRODLISTMAXFIELD;
                  }
                  fieldOrderSel[i,1]=maxOrder;
                  maxOrder ++;
               }
            }
         }
		}

		/// <summary>
		/// Returns the zero-based column of a field, which is its position in fieldOrderSel minus
		/// 1. A hidden field (-1) gives -2 and a field index that is not found gives -1; the
		/// callers treat either negative value as having no position.
		/// </summary>
		public int GetPosition(int pFieldNo)
		{
			int j;
			int column = -1;
			for (j=0; j <PRODLISTMAXFIELD; j++)
			{
            if (fieldOrderSel[j,0] == pFieldNo)
            {
               column=fieldOrderSel[j,1];
               column = column - 1;     // 0 - 14
               break;
            }
			}
         return column;
		}
		/// <summary>
		/// Loads the product table into listView1 using the layout built from the settings table.
		/// The steps run in a fixed order: version check, shown fields, positions, widths and
		/// SetSortOrder, and only then are the lists cleared and the columns rebuilt. Each product
		/// row is spread into a 30-slot array at the columns GetPosition gives and added to the
		/// list with alternate shading; the first row is then shown on the Details tab. The title
		/// bar reports progress.
		/// </summary>
		public void FillProductList(SQLiteConnection pConn)
		{
         string[] arrString = new string[PRODLISTMAXFIELD];
			int j = 0;
			decimal numConvert=0;

			int itemCol=0;
			int i;

        
			// DoEvents lets the window repaint before the version and settings queries run.
			Application.DoEvents();

			this.Text="Check version";
			//Check version
			if (CheckVersion(pConn)!=0)
			{
				// The refused file is closed, so nothing is read from or written to it.
				pConn.Close();
				return;
			}
	
			// If GetSettings fails, loading stops before the lists are cleared and the previous
			// list stays on screen; failures in the position and width reads have already been
			// reported, and loading goes on with whatever they read.
			this.Text="Get option...";
			//get settings
			if (GetSettings(pConn)!=0)
				return;

			// get position setting in settings table, if none will used default order
			GetSettingFieldOrder(pConn);
			
			//Read column width from settings table
			GetSettingColumnWidth(pConn);
			// set sort order, work out which position it should displayed
			SetSortOrder();

			// clear display
			this.Text="Clear list...";
			// Both lists are emptied because their columns are about to be replaced.
			if (listView1.Items != null)
			listView1.Items.Clear();
			if (lvFindResult.Items != null)
				lvFindResult.Items.Clear();
			if (prodListStr != null)
				prodListStr.Clear();


			this.Text="Set column...";
			AddListViewColumn();
			SetPicBoxDetail();

			this.Text="Load data...";

			Application.DoEvents();

			// Redrawing is suspended while rows are added; the finally block resumes it even when
			// a read fails.
			listView1.BeginUpdate();
			listView1.SuspendLayout();

			try
			{
				SQLiteCommand cmdLs = pConn.CreateCommand();
				
				cmdLs.CommandText="SELECT ProductCode,description,sellprice1,sellprice2,sellprice3,sellprice4,sellprice5,lastpurchaseprice,averageprice,longdescription,stockbalance,productgroup,groupdescription, unit,vendor,vendorname FROM products order by ProductCode";

				SQLiteDataReader r=cmdLs.ExecuteReader();
				while(r.Read())
				{
					j++;
					// itemCol counts fallback slots from column 0 within each row; a field with no
					// valid position takes the next one.
					itemCol=0;
					// The array is cleared for every row so that columns of fields not shown stay
					// empty.
					for (i=0;i <arrString.Length;i++)
					{
						arrString[i]="";
					}

					if (showProductCode==1)
					{
                  colProductCode=GetPosition(prodListFld.PRODUCTCODE);
                  if (colProductCode < 0 || colProductCode >= PRODLISTMAXFIELD)
                  {
                     colProductCode=itemCol;
                     itemCol++;
						}
						arrString[colProductCode]=r["productcode"].ToString();
                  
						// The title shows progress every 25 rows, with the product code when code
						// is shown and the row count otherwise.
						if (j%25 ==0)
							this.Text="Load data:"+arrString[colProductCode];
					}
					else
					{
						if (j%25 ==0)
							this.Text="Load data: "+j.ToString();
					}
					if (showDescription==1)
					{
                  colDescription=GetPosition(prodListFld.DESCRIPTION);
                  if (colDescription < 0 || colDescription >= PRODLISTMAXFIELD)
                  {
                     colDescription=itemCol;
                     itemCol++;
						}
						arrString[colDescription]=r["description"].ToString();
					}
					if (showSellPrice1==1)
					{
                  colSellPrice1=GetPosition(prodListFld.SELLPRICE1);
                  if (colSellPrice1 < 0 || colSellPrice1 >= PRODLISTMAXFIELD)
                  {
                     colSellPrice1=itemCol;
                     itemCol++;
						}

						arrString[colSellPrice1]=r["sellprice1"].ToString();
						// Prices are reformatted to two decimals and right-aligned in 10
						// characters, so "12.5" becomes "     12.50", and an empty value shows as
						// 0.00. A value that is not a number throws, and the catch below ends the
						// load.
						numConvert=0;
						if (arrString[colSellPrice1].Trim()!="")
							numConvert=Convert.ToDecimal(arrString[colSellPrice1]);
						arrString[colSellPrice1]=String.Format("{0:f2}",numConvert);
						arrString[colSellPrice1]=String.Format("{0, 10}", arrString[colSellPrice1]);
					}
					// SELLPRICE2..SELLPRICE5 have a position only when their setting switches them on.
					for (i=prodListFld.SELLPRICE2;i<=prodListFld.SELLPRICE5;i++)
					{
						int colSellPrice=GetPosition(i);
						if (colSellPrice < 0)
							continue;
						// The reader column name is built from the index: SELLPRICE3 is 5, so 5 -
						// 3 + 1 gives "sellprice3".
						arrString[colSellPrice]=r["sellprice"+(i-prodListFld.SELLPRICE1+1)].ToString();
						numConvert=0;
						if (arrString[colSellPrice].Trim()!="")
							numConvert=Convert.ToDecimal(arrString[colSellPrice]);
						arrString[colSellPrice]=String.Format("{0, 10}", String.Format("{0:f2}",numConvert));
					}
					if (showLastPrice==1)
					{
                  colLastPrice=GetPosition(prodListFld.LASTPURCHASEPRICE);
                  if (colLastPrice < 0 || colLastPrice >= PRODLISTMAXFIELD)
                  {
                     colLastPrice=itemCol;
                     itemCol++;
						}

						arrString[colLastPrice]=r["lastpurchaseprice"].ToString();
						numConvert=0;
						if (arrString[colLastPrice].Trim()!="")
							numConvert=Convert.ToDecimal(arrString[colLastPrice]);
						arrString[colLastPrice]=String.Format("{0:f2}",numConvert);
						arrString[colLastPrice]=String.Format("{0, 10}", arrString[colLastPrice]);
					}
					if (showStockBalance==1)
					{
                  colStockBalance=GetPosition(prodListFld.STOCKBALANCE);
                  if (colStockBalance < 0 || colStockBalance >= PRODLISTMAXFIELD)
						{
                     colStockBalance=itemCol;
                     itemCol++;
						}

						arrString[colStockBalance]=r["stockbalance"].ToString();
						numConvert=0;
						if (arrString[colStockBalance].Trim()!="")
							numConvert=Convert.ToDecimal(arrString[colStockBalance]);
						// Stock is shown with no decimals, so 12.6 displays as 13.
						arrString[colStockBalance]=String.Format("{0:f0}",numConvert);
						arrString[colStockBalance]=String.Format("{0, 10}", arrString[colStockBalance]);
					}
					if (showGroup==1)
					{
                  colGroup=GetPosition(prodListFld.PRODUCTGROUP);
                  if (colGroup < 0 || colGroup >= PRODLISTMAXFIELD)
                  {
                     colGroup=itemCol;
                     itemCol++;
						}
						arrString[colGroup]=r["productgroup"].ToString();
					}
					if (showGroupDescription==1)
					{
                  colGroupDescription=GetPosition(prodListFld.PRODUCTGROUPDESC);
                  if (colGroupDescription < 0 || colGroupDescription >= PRODLISTMAXFIELD)
                  {
                     colGroupDescription=itemCol;
                     itemCol++;
						}
						arrString[colGroupDescription]=r["GroupDescription"].ToString();
					}
					if (showUnit==1)
					{
                  colUnit=GetPosition(prodListFld.UNIT);
                  if (colUnit < 0 || colUnit >= PRODLISTMAXFIELD)
                  {
                     colUnit=itemCol;
                     itemCol++;
						}
						arrString[colUnit]=r["unit"].ToString();
					}
					if (showVendor==1)
					{
                  colVendor=GetPosition(prodListFld.VENDOR);
                  if (colVendor < 0 || colVendor >= PRODLISTMAXFIELD)
                  {
                     colVendor=itemCol;
                     itemCol++;
						}
						arrString[colVendor]=r["vendor"].ToString();
					}
					if (showVendorName==1)
					{
                  colVendorName=GetPosition(prodListFld.VENDORNAME);
                  if (colVendorName < 0 || colVendorName >= PRODLISTMAXFIELD)
                  {
                     colVendorName=itemCol;
                     itemCol++;
						}
						arrString[colVendorName]=r["vendorname"].ToString();
					}

					// add to the main list
					ListViewItem plwItem = new ListViewItem(arrString);
               prodListStr.Add(arrString);
					// j has already been counted for this row, so the first, third and later odd
					// rows get the shading.
					if (j % 2==1)
					{
						plwItem.BackColor=rowShaded;
					}
					listView1.Items.Add(plwItem);

				}
				r.Close();
	
				SetColumn();

		
				// With at least one row, the Details tab starts on the first product with its
				// columns sized to fit.
				if (j >0)
				{
					SetFieldValue(0,1);
					prodListDetailIdx =0;
				}
			}

			catch (Exception e1)
			{
				// A read or conversion error keeps the rows added so far and resets the title.
				this.Text=softwareTitle;
				MessageBox.Show(e1.Message); 
			}
			finally
			{
				listView1.EndUpdate();
				listView1.ResumeLayout();
			}
		}
      /// <summary>
      /// Index of each known field in the per-field arrays. PICTURE has a setting but never gets a
      /// column, and slots 15 to 29 are unused.
      /// </summary>
      public class prodListFld
      {
         public const int PRODUCTGROUP=0;
         public const int PRODUCTGROUPDESC=1;
         public const int LASTPURCHASEPRICE=2;
         public const int SELLPRICE1=3;
         public const int SELLPRICE2=4;
         public const int SELLPRICE3=5;
         public const int SELLPRICE4=6;
         public const int SELLPRICE5=7;
         public const int PICTURE=8;
         public const int UNIT=9;
         public const int STOCKBALANCE=10;
         public const int VENDOR=11;
         public const int VENDORNAME=12;
         public const int PRODUCTCODE=13;
         public const int DESCRIPTION=14;
		}

		// listview 1 sub item selection (detail)
		private void SetFieldValue(int pIndex, int pRefreshCol)
		{
         // Rebuilds the Details tab for listView1 row pIndex: one field and value line per shown
         // column, then the long description and picture, read by product code through conn. A
         // pRefreshCol of 1 sizes both detail columns to their content. If no product row matches,
         // the long description and pictures keep the previous product's values.
         string[] arrString=new string[2];
			this.lvFieldDetail.BeginUpdate();
			this.lvFieldDetail.SuspendLayout();

         if (lvFieldDetail.Items != null)
            lvFieldDetail.Items.Clear();
         int i = 0;
			for (i=0;i < maxCol;i++)
			{
				arrString[0]=lv1columnHeader[i].Text;
				arrString[1]=listView1.Items[pIndex].SubItems[i].Text;
            ListViewItem plwItem = new ListViewItem(arrString);
				// Here the shading falls on odd field indexes, which are the second, fourth and
				// later lines.
				if (i % 2==1)
					plwItem.BackColor=rowShaded;
				lvFieldDetail.Items.Add(plwItem);
            if (pRefreshCol == 1)
            {
               lvFieldDetail.Columns[0].Width=-1;
               lvFieldDetail.Columns[1].Width=-1;
            }

			} 
			// The pictures shown so far are disposed once they are replaced.
			Image oldPic=pictureBox1.Image, oldPicDetail=picBoxDetail.Image;
			try
			{
				SQLiteCommand cmdPic = conn.CreateCommand();
				cmdPic.CommandText="SELECT pictureblob,longdescription FROM products where productcode=@productCode";
				// The code is passed as a parameter, so quotes inside it do not change the query
				// text.
				cmdPic.Parameters.AddWithValue("@productCode",listView1.Items[pIndex].SubItems[colProductCode].Text);
				SQLiteDataReader r2=cmdPic.ExecuteReader();
				while(r2.Read())
				{
					textLongDesc.Text=r2["longdescription"].ToString();
					// A NULL blob reads as DBNull, whose text is empty, so it takes this branch
					// too.
					if (r2["pictureblob"] == null || r2["pictureblob"].ToString().Trim() =="")
					{
						pictureBox1.Image=null;
						picBoxDetail.Image=null;
						break;
					}
					else if (showPicture == 0)
					{
						pictureBox1.Image=null;
						picBoxDetail.Image=null;
						break;
					}
					else
					{
						
						byte[] img=(byte[])r2["pictureblob"];
						// Blobs of 10 bytes or fewer count as no picture. The stream is left open
						// because a Bitmap built from a stream needs that stream for as long as
						// the image is used.
						MemoryStream ms = new MemoryStream(img);
						if (ms.Length >10)
						{
							Bitmap bmp=new Bitmap(ms);
							pictureBox1.Image=bmp;
							if (showPicInDetailTab == 1)
							{
								// The detail box gets its own copy, so each box owns an image that
								// the finally block can dispose of separately.
								Bitmap bmp2 = (Bitmap)bmp.Clone();
								picBoxDetail.Image=bmp2;
							}
						}
						else
						{
							pictureBox1.Image=null;
							picBoxDetail.Image=null;
						}
					}
				}
				r2.Close();
				cmdPic.Dispose();
			}
			catch (Exception e1)
			{
				pictureBox1.Image=null;
				picBoxDetail.Image=null;
				MessageBox.Show(e1.Message);
			}
			finally
			{
				// An image is disposed of only when it has been replaced, so the picture still on
				// screen stays usable, including the old one when no row matched.
				if (oldPic != null && oldPic != pictureBox1.Image)
					oldPic.Dispose();
				if (oldPicDetail != null && oldPicDetail != picBoxDetail.Image)
					oldPicDetail.Dispose();
				this.lvFieldDetail.EndUpdate();
				this.lvFieldDetail.ResumeLayout();
			}
		}
		private void mitMenu_Popup(object sender, System.EventArgs e) 
		{
		}

		/// <summary>
		/// Column widths are written to the data file before the form closes.
		/// </summary>
		private void mitMenuExit_Click(object sender, System.EventArgs e)
		{
			SaveColumnSetting();
			this.Close();
		}
		/// <summary>
		/// Opens the chosen file on the shared connection and loads it; if opening fails, the
		/// previous file, when there was one, is reopened but not reloaded.
		/// </summary>
		private void mitMenuOpen_Click(object sender, System.EventArgs e)
		{
			// The current path is kept so that it can be restored if the new file fails to open.
			string tmpPath = dbPath;
			this.openFileDialog1.Filter = "Product data files|*.db|All files|*.*";
			DialogResult browserRet = this.openFileDialog1.ShowDialog();
			if (!(browserRet == DialogResult.Cancel) )
			{
				this.Text=softwareTitle+"-Loading data...";
				Application.DoEvents();

				dbPath = openFileDialog1.FileName;
				conn.Close();
				conn.ConnectionString="Data Source="+dbPath;
				try
				{
					conn.Open();
					FillProductList(conn);
					this.Text=softwareTitle;
				}
				catch (Exception e1)
				{
					if (tmpPath.Trim()!="")
					{
						dbPath = tmpPath; 
						conn.ConnectionString="Data Source="+dbPath;
						conn.Open();
					}


					this.Text=softwareTitle;
					MessageBox.Show(e1.Message);
				}
			}
		}

		/// <summary>
		/// Gives FrmOptions the start-up file settings, this form, and the current column headers
		/// with their positions. On OK the start-up settings are written to the configuration file.
		/// When positionChange is above 0, the current file is reopened and reloaded so the new
		/// layout takes effect.
		/// </summary>
		private void mitMenuOptions_Click(object sender, System.EventArgs e)
		{
			using (FrmOptions fOptionsFrm = new FrmOptions())
			{

				fOptionsFrm.defaultFile=defaultFile;
				fOptionsFrm.defaultFileOpt=defaultFileOpt;
				fOptionsFrm.mForm=this;

				if (listView1.Items.Count >0)
				{
					string[] arrString = new string[2];
					int j;
					for (j=0; j < maxCol; j++)
					{
						arrString[0]=listView1.Columns[j].Text;
                  // A position of zero or less is stored back into fieldOrderSel as 999 before it
                  // is listed.
                  if (fieldOrderSel[j,1] <= 0)
                  {
                     fieldOrderSel[j,1]=999;
                  }
						arrString[1]=fieldOrderSel[j,1].ToString();

						ListViewItem plwItem = new ListViewItem(arrString);
						if (j % 2==1)
							plwItem.BackColor=rowShaded;
						fOptionsFrm.lvFieldOrder.Items.Add(plwItem);
						fOptionsFrm.lvFieldOrder.Columns[0].Width=-1;
						fOptionsFrm.lvFieldOrder.Columns[1].Width=80;
					}
					// The first line is preselected; this block runs only when a list is loaded.
					fOptionsFrm.lvFieldOrder.Items[0].Selected=true;
				}

				DialogResult optRet = fOptionsFrm.ShowDialog();
				if (!(optRet == DialogResult.Cancel) )
				{
					defaultFile=fOptionsFrm.defaultFile;
					defaultFileOpt=fOptionsFrm.defaultFileOpt;

					xcfg.Settings["Settings/defaultdbfile"].Value = defaultFile;
					xcfg.Settings["Settings/defaultdb"].intValue = defaultFileOpt;
					xcfg.Save(configFileName);

					if (fOptionsFrm.positionChange >0)
					{
						//reload the table using default option
						this.Text=softwareTitle+"-Loading data...";
						Application.DoEvents();
						conn.Close();
						conn.ConnectionString="Data Source="+dbPath;
						try
						{
							conn.Open();
							FillProductList(conn);
							this.Text=softwareTitle;
						}
						catch (Exception e1)
						{
							this.Text=softwareTitle;
							MessageBox.Show(e1.Message);
						}
					}

				}
				fOptionsFrm.Dispose();
			}

		}

		/// <summary>
		/// Shows FrmAbout with the program version.
		/// </summary>
		private void mitMenuAbout_Click(object sender, System.EventArgs e)
		{
			using (FrmAbout aboutFrm = new FrmAbout())
			{
				aboutFrm.progVersion=progVersion;
				aboutFrm.ShowDialog();
				aboutFrm.Dispose();


			}
		}

		//list events
		private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Sorts listView1 by the clicked column and toggles that header's ascending flag, so
			// each click reverses the order. The items are wrapped with the column index, sorted
			// with SortComparer, and added back in the new order, where equal values may change
			// places. Each item keeps its own BackColor, so the shading set at load moves with the
			// rows, and prodListDetailIdx now counts positions in the new order.
			ColHeader ch = (ColHeader)(listView1.Columns[e.Column]);
			ch.ascending = !ch.ascending;

			int numItems = listView1.Items.Count;
			listView1.BeginUpdate();
			ArrayList sortArray = new ArrayList();
			int i = 0;
			for (i=0; i < numItems;i++){
				sortArray.Add(new SortWrapper(listView1.Items[i],e.Column));
			}
			sortArray.Sort(0, sortArray.Count,new SortWrapper.SortComparer(ch.ascending)); 

			listView1.Items.Clear();
			for (i = 0; i < numItems; i++)
			{
				listView1.Items.Add(((SortWrapper)sortArray[i]).sortItem);
			}

			listView1.EndUpdate();
		}

		/// <summary>
		/// Disposes of the component container when called through Dispose, then of the form
		/// itself.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates the tab control with its four pages (Products, Details, Picture, Find) in the
		/// index order that tabControl1SelectedIndexChanged relies on, and places the find
		/// controls; SetWindow later adds the other controls and resizes everything.
		/// </summary>
		private void InitializeComponent()
		{
			tabControl1 = new System.Windows.Forms.TabControl();
			tabPage1 = new System.Windows.Forms.TabPage();
         this.comboBox1 = new System.Windows.Forms.ComboBox();
         this.listView1 = new System.Windows.Forms.ListView();
			tabPage2 = new System.Windows.Forms.TabPage();
			textLongDesc = new System.Windows.Forms.TextBox();
			tabPagePicture = new System.Windows.Forms.TabPage();
			tabFind = new System.Windows.Forms.TabPage();
			btnLookupDetail = new System.Windows.Forms.Button();
			btnFind = new System.Windows.Forms.Button();
			textBoxFind = new System.Windows.Forms.TextBox();
			labelFind = new System.Windows.Forms.Label();
			labelColumn = new System.Windows.Forms.Label();

			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabFind.SuspendLayout();
			this.SuspendLayout();
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPagePicture);
			this.tabControl1.Controls.Add(this.tabFind);
			this.tabControl1.Location = new System.Drawing.Point(0,0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(235, 283);
			this.tabControl1.TabIndex = 0;

			//
			// tabPage1
			//
			this.tabPage1.Controls.Add(this.listView1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(227, 257);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Products";
         // 
         // listView1
         //
         this.listView1.FullRowSelect = true;
         this.listView1.Location = new System.Drawing.Point(0,0);
         this.listView1.Name = "listView1";
         this.listView1.Size = new System.Drawing.Size(235, 190);
         this.listView1.TabIndex = 0;
         this.listView1.View = System.Windows.Forms.View.Details;
         this.listView1.SelectedIndexChanged+=new EventHandler(this.ListView1SelectedIndexChanged);

			//
			// tabPage2
			//
			this.tabPage2.Controls.Add(this.textLongDesc);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(227, 257);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Details";
			textLongDesc.Location = new System.Drawing.Point(0, 162);
			textLongDesc.Multiline = true;
			textLongDesc.Name = "textLongDesc";
			textLongDesc.ReadOnly = true;
			textLongDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			textLongDesc.Size = new System.Drawing.Size(214, 83);
			textLongDesc.TabIndex = 0;

			//
			// tabPagePicture
			//
			this.tabPagePicture.Location = new System.Drawing.Point(4, 22);
			this.tabPagePicture.Name = "tabPagePicture";
			this.tabPagePicture.Size = new System.Drawing.Size(227, 257);
			this.tabPagePicture.TabIndex = 2;
			this.tabPagePicture.Text = "Picture";

			//
			// tabFind
			//
			this.tabFind.Controls.Add(this.btnLookupDetail);
			this.tabFind.Controls.Add(this.btnFind);
			this.tabFind.Controls.Add(this.textBoxFind);
			this.tabFind.Controls.Add(this.labelFind);
			this.tabFind.Controls.Add(this.labelColumn);
         this.tabFind.Controls.Add(this.comboBox1);
			this.tabFind.Location = new System.Drawing.Point(4, 22);
			this.tabFind.Name = "tabFind";
			this.tabFind.Size = new System.Drawing.Size(227, 257);
			this.tabFind.TabIndex = 3;
			this.tabFind.Text = "Find";
			this.btnLookupDetail.Location = new System.Drawing.Point(210, 28);
			this.btnLookupDetail.Name = "btnLookupDetail";
			this.btnLookupDetail.Size = new System.Drawing.Size(21, 21);
			this.btnLookupDetail.TabIndex = 4;
			this.btnLookupDetail.Text = "...";
			this.btnLookupDetail.Click += new System.EventHandler(this.BtnLookupDetailClick);

			this.btnFind.Location = new System.Drawing.Point(165, 28);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new System.Drawing.Size(41, 21);
			this.btnFind.TabIndex = 0;
			this.btnFind.Text = "Find";
			this.btnFind.Click += new System.EventHandler(this.BtnFindClick);

			this.textBoxFind.Location = new System.Drawing.Point(54, 28);
			this.textBoxFind.Name = "textBoxFind";
			this.textBoxFind.Size = new System.Drawing.Size(110, 20);
			this.textBoxFind.TabIndex = 1;

			this.labelFind.Location = new System.Drawing.Point(4, 28);
			this.labelFind.Name = "labelFind";
			this.labelFind.Size = new System.Drawing.Size(37, 18);
			this.labelFind.Text = "Find:";

			this.labelColumn.Location = new System.Drawing.Point(3, 4);
			this.labelColumn.Name = "labelColumn";
			this.labelColumn.Size = new System.Drawing.Size(50, 18);
			this.labelColumn.Text = "Column:";

			this.comboBox1.Location = new System.Drawing.Point(54, 3);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(139, 21);
			this.comboBox1.TabIndex = 2;


			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Dpi;			
			this.ClientSize = new System.Drawing.Size(238, 295);
			this.Controls.Add(this.tabControl1);
			this.Name = "MainForm";
			this.Text = "Product List";
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabFind.ResumeLayout(false);
			this.ResumeLayout(false);
		}

      /// <summary>
      /// Replaces the width rows (settings type 3) in the open data file with the current width of
      /// each shown column, keyed by field name, so that GetSettingColumnWidth restores them on the
      /// next load. Nothing is saved when the list is empty. If the delete fails, nothing is
      /// inserted; a failed insert is reported and the remaining columns are still written.
      /// </summary>
      public void SaveColumnSetting()
      {
			string fld;

			if (listView1.Items.Count <=0)
				return;

			SQLiteCommand updCmd = conn.CreateCommand();
         try
         {
            // delete original record first
            updCmd.CommandText="delete from settings where settype='3'";
				updCmd.ExecuteNonQuery();
         }
         catch (Exception updException)
         {
            MessageBox.Show("Clear list view setting record error. "+updException.Message);
            return;
         }
			// One command is reused for every column, so its parameters are cleared on each pass.
			updCmd.CommandText="INSERT INTO settings(settype, setValue,setFlag) VALUES (@setType, @setValue, @setFlag)";
			int i;
			for (i=0; i<maxCol; i++)
			{
				if (fieldOrderSel[i,0] >= fieldOrder.Length)
				{
					continue;
				} 
				if (fieldOrderSel[i,1] == -1)
				{
					continue;
				}

				fld =fieldName[fieldOrderSel[i,0]];
				if (fld.Trim()=="")
					continue;

				updCmd.Parameters.Clear();
				updCmd.Parameters.AddWithValue("@setType","3");
				updCmd.Parameters.AddWithValue("@setValue",fld);
				// Column i of listView1 belongs to field fieldOrderSel[i,0], the same pairing
				// SetColumn used.
				updCmd.Parameters.AddWithValue("@setFlag",listView1.Columns[i].Width.ToString());
				try
				{
					updCmd.ExecuteNonQuery();
				}
				catch (Exception updException)
				{
					MessageBox.Show("Update list view setting record error. "+fieldName[fieldOrderSel[i,0]]+fieldOrderSel[i,1].ToString()+"   "+updException.Message);
					continue;
				}
			}
      }

		// Sorting of ListView
		private class SortWrapper
		{
			/// <summary>
			/// Pairs a list item with the column index it is sorted on.
			/// </summary>
			public ListViewItem sortItem = null;
			public SortWrapper(ListViewItem sItem, int sCol)
			{
				sortItem = sItem;
				SortCol = sCol;
			}

			/// <summary>
			/// Compares two wrapped items by the text of the sort column, taking the column from
			/// the first item for both; descending order negates the result.
			/// </summary>
			public class SortComparer:IComparer
			{
				public SortComparer()
				{
					ascending=true;
				}
				public SortComparer(bool asc) : this()
				{
					if (asc)
						ascending=true;
					else
						ascending=false;
				}

				public int Compare(Object x, Object y)
				{
					string s1 = ((SortWrapper)(x)).sortItem.SubItems[((SortWrapper)(x)).SortCol].Text;
					string s2 = ((SortWrapper)(y)).sortItem.SubItems[((SortWrapper)(x)).SortCol].Text;
					
					// The comparison is a culture-sensitive string comparison, so numeric columns sort
					// as text. The padding added by {0, 10} keeps positive numbers of the same
					// width in order.
					if (ascending)
						return String.Compare(s1, s2);
					else
						return -String.Compare(s1,s2);



				}
				bool ascending;
			}
			int SortCol;
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		public static void Main(string[] args)
		{
			// Runs the form's message loop until the main form closes.
			Application.Run(new MainForm());
		}


	}



}
