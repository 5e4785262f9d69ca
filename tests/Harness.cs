/*
 * Builds throwaway SQLite data files from the shipped schema.sql, writes the settings file beside
 * the exe, starts and disposes MainForm, and reads lists and rows back as comma-joined text for
 * assertions. Modal dialogs block the calling code, so OnDialog polls Application.OpenForms on a
 * WinForms timer, which keeps ticking inside the dialog's own message loop, and acts on the first
 * visible form of the named type. CloseMessage and PickFile build on OnDialog by reaching private
 * fields through reflection. Every test rewrites the same ProductList.xml, which is why parallel
 * runs are switched off.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProductList.Tests
{
	/// <summary>
	/// Data files made from the shipped schema, ProductList.xml beside the exe, and the dialogs
	/// that the program shows modally, answered from inside their own message loop.
	/// </summary>
	static class Harness
	{
		/// <summary>
		/// schema.sql and ProductList.xml are both resolved against the folder of the assembly
		/// holding MainForm.
		/// </summary>
		public static readonly string ExeDir = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
		public static readonly string ConfigFile = Path.Combine(ExeDir, "ProductList.xml");
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		// Three products stored out of code order; C300 has no picture.
		public static string DataFile(string settingsSql)
		{
			// A new GUID per call gives every test its own file under the temp folder.
			string path = Path.Combine(Path.GetTempPath(), "productlist-" + Guid.NewGuid().ToString("N") + ".db");
			using (SQLiteConnection c = new SQLiteConnection("Data Source=" + path))
			{
				c.Open();
				SQLiteCommand cmd = c.CreateCommand();
				// The whole schema script runs as one command text, statements and all.
				cmd.CommandText = File.ReadAllText(Path.Combine(ExeDir, "schema.sql"));
				cmd.ExecuteNonQuery();
				// One command and one set of named parameters serve all three inserts; Product
				// clears and refills them for each row.
				cmd.CommandText = "INSERT INTO products(productcode,description,sellprice1,sellprice2,sellprice5,unit,longdescription,pictureblob) VALUES (@c,@d,@p1,@p2,@p5,@u,@l,@b)";
				// Rows go in as B200, A100, C300, so a list showing A100,B200,C300 was sorted
				// rather than left in insert order.
				Product(cmd, "B200", "Apple", 0.25, "pc", "Red apples", Color.Red);
				Product(cmd, "A100", "Pear", 1.5, "kg", "Green pears", Color.Green);
				Product(cmd, "C300", "Mango", 12, "box", "Ripe mangoes", Color.Empty);
				// The product parameters are dropped before the text switches to statements that
				// use none.
				cmd.Parameters.Clear();
				// The version 1.01 written here is what the version check compares against;
				// settingsSql runs in the same command, and an empty string adds no settings rows.
				cmd.CommandText = "INSERT INTO sysversion(versionno) VALUES (1.01);" + settingsSql;
				cmd.ExecuteNonQuery();
			}
			return path;
		}

		static void Product(SQLiteCommand cmd, string code, string desc, double price, string unit, string longDesc, Color picture)
		{
			cmd.Parameters.Clear();
			cmd.Parameters.AddWithValue("@c", code);
			cmd.Parameters.AddWithValue("@d", desc);
			cmd.Parameters.AddWithValue("@p1", price);
			cmd.Parameters.AddWithValue("@p2", 9.99);
			// Every product gets 9.99 as second price and 5 as fifth, which the SellPrice2To5 test
			// reads back.
			cmd.Parameters.AddWithValue("@p5", 5);
			cmd.Parameters.AddWithValue("@u", unit);
			cmd.Parameters.AddWithValue("@l", longDesc);
			object blob = DBNull.Value;
			// Color.Empty stores NULL in pictureblob; any other colour stores a 20 by 20 PNG
			// filled with it.
			if (picture != Color.Empty)
			{
				using (Bitmap bmp = new Bitmap(20, 20))
				using (MemoryStream ms = new MemoryStream())
				{
					using (Graphics g = Graphics.FromImage(bmp))
						g.Clear(picture);
					bmp.Save(ms, ImageFormat.Png);
					blob = ms.ToArray();
				}
			}
			cmd.Parameters.AddWithValue("@b", blob);
			cmd.ExecuteNonQuery();
		}

		public static List<string> Rows(string dbFile, string sql)
		{
			List<string> rows = new List<string>();
			using (SQLiteConnection c = new SQLiteConnection("Data Source=" + dbFile))
			{
				c.Open();
				SQLiteCommand cmd = c.CreateCommand();
				cmd.CommandText = sql;
				using (SQLiteDataReader r = cmd.ExecuteReader())
					while (r.Read())
						rows.Add(r[0] + "=" + r[1]);
			}
			return rows;
		}

		public static void Config(string dbFile, int autoOpen)
		{
			// autoOpen goes in as its number, so 0 gives "<defaultdb>0</defaultdb>".
			File.WriteAllText(ConfigFile, "<Settings><defaultdbfile>" + dbFile + "</defaultdbfile><defaultdb>" + autoOpen + "</defaultdb></Settings>");
		}

		// Starts the program as Main does, with dbFile as the default file, auto-opened unless autoOpen is 0.
		public static MainForm Start(string dbFile, int autoOpen = 1)
		{
			// The settings file is written before the form is built, since construction already
			// opens the default file, as the missing-file test shows.
			Config(dbFile, autoOpen);
			MainForm form = new MainForm();
			form.Show();
			return form;
		}

		public static void Finish(MainForm form)
		{
			// The form's connection is closed before the form is disposed.
			form.conn.Close();
			form.Dispose();
		}

		public static T Get<T>(Control root, string name) where T : Control
		{
			// The search is recursive; when nothing matches, indexing the empty array throws, and
			// among duplicates the first found wins.
			return (T)root.Controls.Find(name, true)[0];
		}

		public static MenuItem MenuItem(Form form, string text)
		{
			// Only the items of the first top-level menu are searched.
			foreach (MenuItem item in form.Menu.MenuItems[0].MenuItems)
				if (item.Text == text)
					return item;
			throw new ArgumentException(text);
		}

		public static string[] Texts(ListViewItem item)
		{
			List<string> texts = new List<string>();
			// Stops at the column count, and trims the padding that price cells carry.
			for (int i = 0; i < item.ListView.Columns.Count; i++)
				texts.Add(item.SubItems[i].Text.Trim());
			return texts.ToArray();
		}

		public static string Column(ListView list, int column)
		{
			List<string> texts = new List<string>();
			foreach (ListViewItem item in list.Items)
				texts.Add(item.SubItems[column].Text.Trim());
			return string.Join(",", texts);
		}

		public static string Headers(ListView list)
		{
			List<string> texts = new List<string>();
			foreach (ColumnHeader header in list.Columns)
				texts.Add(header.Text);
			return string.Join(",", texts);
		}

		// Once a form whose type is named typeName shows, act runs on it; dispose to stop waiting.
		public static Timer OnDialog(string typeName, Action<Form> act)
		{
			// A Forms timer ticks on the UI thread, so it still runs while a modal dialog's loop
			// is pumping.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open.GetType().Name == typeName && open.Visible)
					{
						// Stopping first makes act run once even if the dialog stays open;
						// disposing the returned timer stops it if no dialog ever came.
						timer.Stop();
						act(open);
						return;
					}
				}
			};
			timer.Start();
			return timer;
		}

		// Answers the next message box, keeping its text in the returned list.
		public static Timer CloseMessage(List<string> texts)
		{
			return OnDialog("MessageBoxForm", box =>
			{
				// The shown text is read from the box form's private msgbox_text field before the
				// box is closed.
				texts.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
				box.Close();
			});
		}

		// Answers the next file dialog with path.
		public static Timer PickFile(string path)
		{
			return OnDialog("DialogForm", dialog =>
			{
				// The dialog form's owner field holds the FileDialog; its file name box is filled
				// and its open/save button clicked as a user would.
				object owner = dialog.GetType().GetField("owner", Private).GetValue(dialog);
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(owner)).Text = path;
				((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(owner)).PerformClick();
			});
		}

		public static void ClickColumn(ListView list, int column)
		{
			// OnColumnClick is protected, so it is invoked by reflection to raise ColumnClick
			// without a mouse.
			typeof(ListView).GetMethod("OnColumnClick", Private).Invoke(list, new object[] { new ColumnClickEventArgs(column) });
		}
	}
}
