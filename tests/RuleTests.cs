/*
 * Checks the rules under loading and laying out a data file: a newer file version is refused, a
 * failed product query still leaves the list laying out, stored order and widths merge with
 * switched-on fields, extra price columns fill in, and the detail step buttons sit on the visible
 * page.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static ProductList.Tests.Harness;

namespace ProductList.Tests
{
	/// <summary>The rules that loading, laying out and showing a data file rest on.</summary>
	public class RuleTests
	{
		[Fact]
		public void VersionCheck_RefusesANewerDataFile()
		{
			List<string> messages = new List<string>();
			// A 1.02 file with a width row that must stay untouched.
			string newer = DataFile("UPDATE sysversion SET versionno=1.02; INSERT INTO settings VALUES ('3','PRODUCTCODE','123');");
			MainForm form;
			// The refusal appears while the form is being started, and no products are listed.
			using (CloseMessage(messages))
				form = Start(newer);
			Assert.Single(messages);
			Assert.StartsWith("Data file is newer version. Data file version: 1.02", messages[0]);
			Assert.Empty(Get<ListView>(form, "listView1").Items);
			Finish(form);

			// Refused over a loaded file, it keeps its own settings when the program exits.
			form = Start(DataFile(""));
			// The refused file is picked over one already loaded; Exit, also watched for a
			// message, must not write the loaded file's widths into it.
			using (CloseMessage(messages))
			using (PickFile(newer))
				MenuItem(form, "Open").PerformClick();
			using (CloseMessage(messages))
				MenuItem(form, "Exit").PerformClick();
			Assert.Equal(new[] { "PRODUCTCODE=123" }, Rows(newer, "SELECT setValue,setFlag FROM settings WHERE settype='3'"));
			Finish(form);
		}

		[Fact]
		public void FailedLoad_SaysWhyAndLeavesTheListLive()
		{
			List<string> messages = new List<string>();
			MainForm form;
			using (CloseMessage(messages))
				form = Start(DataFile("ALTER TABLE products DROP COLUMN vendorname;"));
			Assert.Contains("no such column: vendorname", messages[0]);
			ListView list = Get<ListView>(form, "listView1");
			bool laidOut = false;
			// PerformLayout raises Layout only when the list's layout is not suspended, so this
			// shows loading did not leave it suspended.
			list.Layout += delegate { laidOut = true; };
			list.PerformLayout();
			Assert.True(laidOut);
			Finish(form);
		}

		[Fact]
		public void StoredLayout_UnplacedFieldsFollowThePlacedOnesAndBadWidthsBecome50()
		{
			// SELLPRICE1 and VENDOR are on but unplaced, so they follow the placed UNIT, Code and
			// Description; widths 0 and -5 both become 50.
			MainForm form = Start(DataFile(
				"INSERT INTO settings VALUES ('1','SELLPRICE1','1'),('1','VENDOR','1'),('1','UNIT','1')," +
				"('2','UNIT','1'),('2','PRODUCTCODE','2'),('2','DESCRIPTION','3')," +
				"('3','PRODUCTCODE','0'),('3','DESCRIPTION','-5');"));
			ListView list = Get<ListView>(form, "listView1");
			Assert.Equal("Unit,Code,Description,Selling Price,Vendor", Headers(list));
			// Vendor is empty since no product has one.
			Assert.Equal(new[] { "kg", "A100", "Pear", "1.50", "" }, Texts(list.Items[0]));
			Assert.Equal(50, list.Columns[1].Width);
			Assert.Equal(50, list.Columns[2].Width);
			Finish(form);
		}

		[Fact]
		public void SellPrice2To5_ColumnsShowTheirPrices()
		{
			// The two extra price columns follow Code and Description, showing 9.99 and 5.00
			// padded to ten characters.
			MainForm form = Start(DataFile("INSERT INTO settings VALUES ('1','SELLPRICE2','1'),('1','SELLPRICE5','1');"));
			ListView list = Get<ListView>(form, "listView1");
			Assert.Equal("Code,Description,Selling Price2,Selling Price5", Headers(list));
			Assert.Equal("      9.99", list.Items[0].SubItems[2].Text);
			Assert.Equal("      5.00", list.Items[0].SubItems[3].Text);
			Finish(form);
		}

		[Fact]
		public void Details_StepButtonsLieInsideTheVisiblePage()
		{
			MainForm form = Start("", 0);
			Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
			TabPage page = Get<TabPage>(form, "tabPage2");
			// The visible area is where the form's client area and the details page overlap on
			// screen; each step button must lie wholly within it and right of the detail list.
			Rectangle visible = Rectangle.Intersect(form.RectangleToScreen(form.ClientRectangle),
				page.RectangleToScreen(page.ClientRectangle));
			int listRight = Get<ListView>(form, "lvFieldDetail").Right;
			foreach (Control step in form.Controls.Find("btnDetailUp", true))
			{
				Assert.True(visible.Contains(step.RectangleToScreen(step.ClientRectangle)), step.Text + " lies outside " + visible);
				Assert.True(step.Left >= listRight);
			}
			Finish(form);
		}
	}
}
