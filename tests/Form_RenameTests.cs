/*
 * xUnit tests drive Form_Rename through reflection, reading its private controls by field name and
 * pressing its buttons. Tests whose click or Main call blocks on a dialog or message loop start a
 * WinForms Timer first. Its Tick runs inside that loop, takes the newest open form, and fills in
 * or closes it. The save and load tests round-trip a temp .rnm file, one field per line in the
 * order of the fields array.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Rename_Helper.Tests {
	public class Form_RenameTests {
		/// <summary>
		/// The order here is the line order of a saved file: line x holds fields[x].
		/// </summary>
		private static readonly string[] fields = {"tb_names","tb_title","tb_descr","tb_wear_s","tb_wear_o",
			"tb_rem_s","tb_rem_o","tb_get_s","tb_get_o","tb_drop_s","tb_drop_o"};
		//-------------------------------------
		private static T Get<T>(Form f, string name) {
			// GetField returns null for an unknown name, so a renamed control makes GetValue
			// throw.
			return (T)typeof(Form_Rename).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
		}
		//-------------------------------------
		//Answers the Save or Open dialog that the button opens with the given path.
		private static void ClickWithFile(Form_Rename f, string button, string path) {
			Timer t = new Timer();
			t.Interval = 200;
			t.Tick += (s, e) => {
				Form d = Application.OpenForms[Application.OpenForms.Count - 1];
				// While the dialog is not yet open, the newest form is still f, so the tick
				// returns and fires again 200 ms later.
				if (d == f) { return; }
				t.Stop();
				foreach (Control c in d.Controls) {
					// The file dialog's editable combo box is its file name box.
					if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) { c.Text = path; }
				}
				foreach (Control c in d.Controls) {
					if (c.Text == "Save" || c.Text == "Open") { ((Button)c).PerformClick(); break; }
				}
			};
			t.Start();
			f.Show();
			Get<Button>(f, button).PerformClick();
			// PerformClick returns only after the dialog closes, so the form is closed after the
			// file is written or read.
			f.Close();
		}
		//-------------------------------------
		[Fact]
		public void Main_opens_the_window_with_its_fields_laid_out() {
			Form shown = null;
			Timer t = new Timer();
			t.Interval = 200;
			t.Tick += (s, e) => {
				t.Stop();
				shown = Application.OpenForms[Application.OpenForms.Count - 1];
				shown.Close();
			};
			t.Start();
			// Main is private static. Invoke blocks in its message loop until the timer closes the
			// window, which leaves shown set.
			typeof(Form_Rename).Assembly.GetType("Rename_Helper.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

			Assert.Equal("Rename Helper", shown.Text);
			Assert.Equal(new Point(shown.Width/2, 30), Get<TextBox>(shown, "tb_title").Location);
			Assert.Equal(new Rectangle(shown.Width-180, 740, 160, 22), Get<Button>(shown, "but_help").Bounds);
		}
		//-------------------------------------
		[Fact]
		public void Colour_codes_colour_the_preview_and_vanish() {
			Form_Rename f = new Form_Rename();
			f.Show();
			RichTextBox rtb = Get<RichTextBox>(f, "rtb_preview");
			// "&&" yields one "&", so "&&&&" yields "&&". Red covers index 2 to 4 ("red"), light
			// gray covers 6 to 10 ("sword"), and green covers 14 to 19 ("shield").
			Get<TextBox>(f, "tb_title").Text = "a &c+rred&cw sword && &cgshield&&&&&b+rX";
			//The preview shows its first line, not the blank lines after the last.
			Assert.Equal(0, rtb.GetPositionFromCharIndex(0).Y);

			// The blank lines come after the title, before the other fields' text.
			Assert.StartsWith("a red sword & shield&&X\n\n", rtb.Text);
			rtb.Select(2, 3);
			Assert.Equal(Color.Red, rtb.SelectionColor);
			rtb.Select(6, 5);
			Assert.Equal(Color.LightGray, rtb.SelectionColor);
			rtb.Select(14, 6);
			Assert.Equal(Color.Green, rtb.SelectionColor);
			f.Close();
		}
		//-------------------------------------
		[Fact]
		public void Act_codes_take_the_wearer_and_the_item() {
			Form_Rename f = new Form_Rename();
			Get<TextBox>(f, "tb_names").Text = "sword blade";
			Get<TextBox>(f, "tb_title").Text = "a sword";
			Get<TextBox>(f, "tb_charname").Text = "Jane";
			Get<TextBox>(f, "tb_wear_o").Text = "$1n wields $2n; $1e grins, $1s grip tight ($2N, $1m, $2s)";
			ComboBox sex = Get<ComboBox>(f, "cb_sex");
			RichTextBox rtb = Get<RichTextBox>(f, "rtb_preview");

			// Index 1 gives she/her, 2 gives he/his/him, 0 gives it/its. $1 is the wearer and $2
			// the item. $2s is "its" whatever the sex.
			sex.SelectedIndex = 1;
			Assert.Contains("Jane wields a sword; she grins, her grip tight (sword blade, her, its)", rtb.Text);
			sex.SelectedIndex = 2;
			Assert.Contains("Jane wields a sword; he grins, his grip tight (sword blade, him, its)", rtb.Text);
			sex.SelectedIndex = 0;
			Assert.Contains("Jane wields a sword; it grins, its grip tight (sword blade, it, its)", rtb.Text);
		}
		//-------------------------------------
		[Fact]
		public void Save_Rename_writes_the_eleven_fields_one_a_line() {
			Form_Rename f = new Form_Rename();
			for (int x = 0; x < fields.Length; x++) { Get<TextBox>(f, fields[x]).Text = "field " + x; }
			// A Guid name keeps parallel or repeated runs from sharing a file.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rnm");

			ClickWithFile(f, "but_save", path);

			string[] lines = File.ReadAllLines(path);
			File.Delete(path);
			Assert.Equal(fields.Length, lines.Length);
			for (int x = 0; x < fields.Length; x++) { Assert.Equal("field " + x, lines[x]); }
		}
		//-------------------------------------
		[Fact]
		public void Load_Rename_fills_the_fields_and_empties_those_the_file_lacks() {
			Form_Rename f = new Form_Rename();
			for (int x = 0; x < fields.Length; x++) { Get<TextBox>(f, fields[x]).Text = "old"; }
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rnm");
			// Only three lines, so eight of the eleven fields have no line in the file.
			File.WriteAllLines(path, new[] {"sword blade", "a sword", "A sword lies here."});

			ClickWithFile(f, "but_load", path);
			File.Delete(path);

			Assert.Equal("sword blade", Get<TextBox>(f, "tb_names").Text);
			Assert.Equal("a sword", Get<TextBox>(f, "tb_title").Text);
			Assert.Equal("A sword lies here.", Get<TextBox>(f, "tb_descr").Text);
			// Fields the file lacks are emptied, not left holding "old".
			for (int x = 3; x < fields.Length; x++) { Assert.Equal("", Get<TextBox>(f, fields[x]).Text); }
		}
		//-------------------------------------
		[Fact]
		public void Help_opens_the_help_window_on_the_embedded_page() {
			Form_Rename f = new Form_Rename();
			f.Show();
			Get<Button>(f, "but_help").PerformClick();
			// The help window is not modal, so PerformClick has returned and the window is the
			// newest open form.
			Form help = Application.OpenForms[Application.OpenForms.Count - 1];
			help.Close();
			f.Close();
			Assert.IsType<Form_Help>(help);
			using (StreamReader r = new StreamReader(typeof(Form_Rename).Assembly.GetManifestResourceStream("Rename_Helper.rnm_help.html"))) {
				Assert.Contains("<title>Rename Helper Help</title>", r.ReadToEnd());
			}
		}
	} //End Form_RenameTests Class
} //End Namespace
