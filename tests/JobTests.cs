/*
 * Drives each job through menu items, tabs, buttons and selections as a user would, then checks
 * control contents, dialog texts, stored settings rows and the settings file. A using block around
 * one action keeps a dialog-answering timer alive only while that action runs. As the tests read
 * the settings table, settype '1' rows switch a field on, '2' rows give its place in column order
 * and '3' rows its width.
 */
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using Xunit;
using static ProductList.Tests.Harness;

namespace ProductList.Tests
{
	/// <summary>One test for each job, driven through the menu and controls as a user does.</summary>
	public class JobTests
	{
		/// <summary>
		/// Switches on the picture feature and the first selling price column.
		/// </summary>
		const string Picture = "INSERT INTO settings VALUES ('1','PICTURE','1'),('1','SELLPRICE1','1');";

		[Fact]
		public void Start_OpensTheDefaultFileOrSaysItIsMissing()
		{
			MainForm form = Start(DataFile(""));
			// With no settings rows only Code and Description show, and rows come in code order.
			Assert.Equal("Code,Description", Headers(Get<ListView>(form, "listView1")));
			Assert.Equal("A100,B200,C300", Column(Get<ListView>(form, "listView1"), 0));
			Assert.Equal("Product List", form.Text);
			Finish(form);

			List<string> messages = new List<string>();
			// The default path does not exist, so construction shows a message; the timer wraps
			// construction alone and the form is never shown.
			Config("/nonexistent/products.db", 1);
			using (CloseMessage(messages))
				form = new MainForm();
			Assert.Equal(new[] { "Product data file does not exists. /nonexistent/products.db" }, messages);
			Assert.Empty(Get<ListView>(form, "listView1").Items);
			Finish(form);
		}

		[Fact]
		public void Open_ListsSwitchedOnColumnsInStoredOrderAndWidths()
		{
			// VENDOR is switched off with '0'; UNIT and SELLPRICE1 are placed before Code and
			// Description, with widths 66 and 77.
			string db = DataFile(
				"INSERT INTO settings VALUES ('1','SELLPRICE1','1'),('1','UNIT','1'),('1','VENDOR','0')," +
				"('2','UNIT','1'),('2','SELLPRICE1','2'),('2','PRODUCTCODE','3'),('2','DESCRIPTION','4')," +
				"('3','SELLPRICE1','77'),('3','UNIT','66');");
			// An empty default path with auto-open 0 starts with nothing loaded until Open is
			// used.
			MainForm form = Start("", 0);
			using (PickFile(db))
				MenuItem(form, "Open").PerformClick();

			ListView list = Get<ListView>(form, "listView1");
			Assert.Equal("Unit,Selling Price,Code,Description", Headers(list));
			Assert.Equal(66, list.Columns[0].Width);
			Assert.Equal(77, list.Columns[1].Width);
			// Prices show two decimals padded to ten characters: 1.5 becomes six spaces then
			// "1.50".
			Assert.Equal("      1.50", list.Items[0].SubItems[1].Text);
			Assert.Equal(new[] { "pc", "0.25", "B200", "Apple" }, Texts(list.Items[1]));
			// Rows alternate in colour: rows 0 and 2 match, row 1 differs.
			Assert.NotEqual(list.Items[0].BackColor, list.Items[1].BackColor);
			Assert.Equal(list.Items[0].BackColor, list.Items[2].BackColor);
			Finish(form);
		}

		[Fact]
		public void Sort_HeaderClickSortsByThatColumnThenTheOtherWay()
		{
			MainForm form = Start(DataFile(""));
			ListView list = Get<ListView>(form, "listView1");
			// The first click on Description sorts descending, the second ascending.
			ClickColumn(list, 1);
			Assert.Equal("Pear,Mango,Apple", Column(list, 1));
			ClickColumn(list, 1);
			Assert.Equal("Apple,Mango,Pear", Column(list, 1));
			Finish(form);
		}

		[Fact]
		public void Details_SelectionShowsTheProductAndTheButtonsStep()
		{
			MainForm form = Start(DataFile(Picture));
			ListView details = Get<ListView>(form, "lvFieldDetail");
			// Row 1 is B200 in code order; selecting it fills the details.
			Get<ListView>(form, "listView1").Items[1].Selected = true;
			Assert.Equal(new[] { "Code", "B200" }, Texts(details.Items[0]));
			// Detail rows follow the column order, so Selling Price is the third after Code and
			// Description.
			Assert.Equal(new[] { "Selling Price", "0.25" }, Texts(details.Items[2]));
			Assert.Equal("Red apples", Get<TextBox>(form, "textLongDesc").Text);
			Assert.NotNull(Get<PictureBox>(form, "picBoxDetail").Image);

			Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
			// Both step buttons carry the name btnDetailUp and are told apart by their text.
			Control[] steps = form.Controls.Find("btnDetailUp", true);
			Button next = (Button)(steps[0].Text == ">" ? steps[0] : steps[1]);
			Button previous = (Button)(steps[0].Text == "<" ? steps[0] : steps[1]);
			// Stepping on from B200 reaches C300, whose NULL picture leaves the image empty; two
			// steps back reach A100.
			next.PerformClick();
			Assert.Equal(new[] { "Code", "C300" }, Texts(details.Items[0]));
			Assert.Null(Get<PictureBox>(form, "picBoxDetail").Image);
			previous.PerformClick();
			previous.PerformClick();
			Assert.Equal(new[] { "Code", "A100" }, Texts(details.Items[0]));
			Assert.Equal("Green pears", Get<TextBox>(form, "textLongDesc").Text);

			List<string> messages = new List<string>();
			// A step back from the first record shows a message instead of moving.
			using (CloseMessage(messages))
				previous.PerformClick();
			Assert.Equal(new[] { "You are at first record." }, messages);
			Finish(form);
		}

		[Fact]
		public void Picture_TabShowsThePictureOrSaysItIsNotAvailable()
		{
			MainForm form = Start(DataFile(Picture));
			TabControl tabs = Get<TabControl>(form, "tabControl1");
			TabPage picture = Get<TabPage>(form, "tabPagePicture");
			// Tab 3 is Find, so the picture page stays hidden.
			tabs.SelectedIndex = 3;
			Assert.False(picture.Visible);
			Assert.True(Get<TabPage>(form, "tabFind").Visible);
			tabs.SelectedIndex = 2;
			Assert.True(picture.Visible);
			Assert.NotNull(Get<PictureBox>(form, "pictureBox1").Image);
			Finish(form);

			form = Start(DataFile(""));
			List<string> messages = new List<string>();
			// Without the picture setting, choosing tab 2 gives a message and no image.
			using (CloseMessage(messages))
				Get<TabControl>(form, "tabControl1").SelectedIndex = 2;
			Assert.Equal(new[] { "Picture feature not available for this product list" }, messages);
			Assert.Null(Get<PictureBox>(form, "pictureBox1").Image);
			Finish(form);
		}

		[Fact]
		public void Find_ListsMatchingRowsAndOpensTheHighlightedOne()
		{
			MainForm form = Start(DataFile(""));
			TabControl tabs = Get<TabControl>(form, "tabControl1");
			tabs.SelectedIndex = 3;
			// Index 1 searches descriptions; "p" matches Pear despite its capital P, and Apple,
			// but not Mango, listed in code order.
			Get<ComboBox>(form, "comboBox1").SelectedIndex = 1;
			Get<TextBox>(form, "textBoxFind").Text = "p";
			Get<Button>(form, "btnFind").PerformClick();
			ListView found = Get<ListView>(form, "lvFindResult");
			Assert.Equal("Pear,Apple", Column(found, 1));

			// The first result starts selected, so it is cleared to leave only Apple's row
			// highlighted.
			found.Items[0].Selected = false;
			found.Items[1].Selected = true;
			Get<Button>(form, "btnLookupDetail").PerformClick();
			// Looking up switches to the details tab showing the chosen product.
			Assert.Equal(1, tabs.SelectedIndex);
			Assert.Equal(new[] { "Code", "B200" }, Texts(Get<ListView>(form, "lvFieldDetail").Items[0]));

			List<string> messages = new List<string>();
			tabs.SelectedIndex = 3;
			// A value of only whitespace counts as no value.
			Get<TextBox>(form, "textBoxFind").Text = " ";
			using (CloseMessage(messages))
				Get<Button>(form, "btnFind").PerformClick();
			Assert.Equal(new[] { "No search value, enter search value in find field" }, messages);
			Finish(form);
		}

		[Fact]
		public void Options_ClosingSavesTheOrderAndDefaultFileAndReloads()
		{
			// Only UNIT is switched on and no column order is stored yet.
			string db = DataFile("INSERT INTO settings VALUES ('1','UNIT','1');");
			MainForm form = Start("", 0);
			using (PickFile(db))
				MenuItem(form, "Open").PerformClick();
			// Options is modal, so the handler sets the default file, moves the second row up and
			// closes the dialog; closing saves.
			using (OnDialog("FrmOptions", dialog =>
			{
				FrmOptions options = (FrmOptions)dialog;
				Get<CheckBox>(options, "chkBoxDefaultFile").Checked = true;
				Get<TextBox>(options, "textBoxProdFile").Text = db;
				options.lvFieldOrder.Items[0].Selected = false;
				options.lvFieldOrder.Items[1].Selected = true;
				Get<Button>(options, "btnUp").PerformClick();
				options.Close();
			}))
				MenuItem(form, "Options").PerformClick();

			// The list is rebuilt in the new order, so the first cell of the A100 row is Pear.
			Assert.Equal("Description,Code,Unit", Headers(Get<ListView>(form, "listView1")));
			Assert.Equal("Pear", Get<ListView>(form, "listView1").Items[0].Text);
			// The new order is stored as settype '2' rows numbered 1 to 3.
			Assert.Equal(new[] { "DESCRIPTION=1", "PRODUCTCODE=2", "UNIT=3" },
				Rows(db, "SELECT setValue, setFlag FROM settings WHERE settype='2' ORDER BY setFlag"));
			XmlDocument config = new XmlDocument();
			config.Load(ConfigFile);
			// The settings file now names the data file with auto-open switched on.
			Assert.Equal(db, config.SelectSingleNode("Settings/defaultdbfile").InnerText);
			Assert.Equal("1", config.SelectSingleNode("Settings/defaultdb").InnerText);
			Finish(form);

			// A new form without Start reuses the saved settings file, reopens the file and keeps
			// the order.
			form = new MainForm();
			Assert.Equal("Description,Code,Unit", Headers(Get<ListView>(form, "listView1")));
			Finish(form);
		}

		[Fact]
		public void About_ShowsTheProgramVersion()
		{
			MainForm form = Start("", 0);
			string version = null;
			using (OnDialog("FrmAbout", about =>
			{
				version = Get<Label>(about, "labelVersion").Text;
				about.Close();
			}))
				MenuItem(form, "About").PerformClick();
			// Expects 1.01, the same number DataFile writes into sysversion.
			Assert.Equal("Version: 1.01", version);
			Finish(form);
		}

		[Fact]
		public void Exit_SavesTheColumnWidths()
		{
			// Only UNIT has a stored width; Code and Description have none.
			string db = DataFile("INSERT INTO settings VALUES ('1','UNIT','1'),('3','UNIT','40');");
			MainForm form = Start(db);
			ListView list = Get<ListView>(form, "listView1");
			list.Columns[1].Width = 123;
			int code = list.Columns[0].Width;
			// Exit disposes the form and stores every column's width; ordered by rowid, UNIT now
			// comes after the others, so its row was written again rather than kept in place.
			MenuItem(form, "Exit").PerformClick();
			Assert.True(form.IsDisposed);
			Assert.Equal(new[] { "PRODUCTCODE=" + code, "DESCRIPTION=123", "UNIT=40" },
				Rows(db, "SELECT setValue, setFlag FROM settings WHERE settype='3' ORDER BY rowid"));
			// The form is already disposed, so only its connection is closed instead of calling
			// Finish.
			form.conn.Close();
		}
	}
}
