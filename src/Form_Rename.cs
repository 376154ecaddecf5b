/*
 * Edits a renamed item's names, title, outside description and the wear, remove, get and drop act
 * lines, each as seen by the wearer and by others, and shows a live colored preview of them. Every
 * text box and the sex box share one change handler that clears and rebuilds the whole preview.
 * Act lines get their $1/$2 codes substituted first, then every line is split by the &-code parser
 * into colored runs appended to a read-only rich text box. The buttons save or load the eleven
 * lines as a text file in one fixed order, or open help, and one resize handler positions all
 * controls.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rename_Helper.Properties;

namespace Rename_Helper {
	public class Form_Rename : Form {
		private Label		lab_names;
		private TextBox		tb_names;
		private Label		lab_title;
		private TextBox		tb_title;
		private Label		lab_descr;
		private TextBox		tb_descr;
		private Label		lab_wear_s;
		private TextBox		tb_wear_s;
		private Label		lab_wear_o;
		private TextBox		tb_wear_o;
		private Label		lab_rem_s;
		private TextBox		tb_rem_s;
		private Label		lab_rem_o;
		private TextBox		tb_rem_o;
		private Label		lab_get_s;
		private TextBox		tb_get_s;
		private Label		lab_get_o;
		private TextBox		tb_get_o;
		private Label		lab_drop_s;
		private TextBox		tb_drop_s;
		private Label		lab_drop_o;
		private TextBox		tb_drop_o;
		private Label		lab_preview;
		private RichTextBox	rtb_preview;
		private Label		lab_charname;
		private TextBox		tb_charname;
		private Label		lab_sex;
		private ComboBox	cb_sex;
		private Button		but_save;
		private Button		but_load;
		private Button		but_help;
		//-------------------------------------
		public Form_Rename() {
			lab_names = new Label();
			lab_names.Text = "Names";

			tb_names = new TextBox();
			//No defaults for strings.
			tb_names.TextChanged += new EventHandler(tb_evh);
			
			lab_title = new Label();
			lab_title.Text = "Title";

			tb_title = new TextBox();
			tb_title.TextChanged += new EventHandler(tb_evh);
			
			lab_descr = new Label();
			lab_descr.Text = "Outside description";
			
			tb_descr = new TextBox();
			tb_descr.TextChanged += new EventHandler(tb_evh);
			
			lab_wear_s = new Label();
			lab_wear_s.Text = "Wear act to self";
			
			tb_wear_s = new TextBox();
			tb_wear_s.TextChanged += new EventHandler(tb_evh);
			
			lab_wear_o = new Label();
			lab_wear_o.Text = "Wear act to others";
			
			tb_wear_o = new TextBox();
			tb_wear_o.TextChanged += new EventHandler(tb_evh);
			
			lab_rem_s = new Label();
			lab_rem_s.Text = "Remove act to self";
			
			tb_rem_s = new TextBox();
			tb_rem_s.TextChanged += new EventHandler(tb_evh);
			
			lab_rem_o = new Label();
			lab_rem_o.Text = "Remove act to others";
			
			tb_rem_o = new TextBox();
			tb_rem_o.TextChanged += new EventHandler(tb_evh);
			
			lab_get_s = new Label();
			lab_get_s.Text = "Get act to self";
			
			tb_get_s = new TextBox();
			tb_get_s.TextChanged += new EventHandler(tb_evh);
			
			lab_get_o = new Label();
			lab_get_o.Text = "Get act to others";
			
			tb_get_o = new TextBox();
			tb_get_o.TextChanged += new EventHandler(tb_evh);
			
			lab_drop_s = new Label();
			lab_drop_s.Text = "Drop act to self";
			
			tb_drop_s = new TextBox();
			tb_drop_s.TextChanged += new EventHandler(tb_evh);
			
			lab_drop_o = new Label();
			lab_drop_o.Text = "Drop act to others";
			
			tb_drop_o = new TextBox();
			tb_drop_o.TextChanged += new EventHandler(tb_evh);

			lab_preview = new Label();
			lab_preview.Text = "MUD Preview";

			rtb_preview = new RichTextBox();
			rtb_preview.BackColor = Color.Black;
			rtb_preview.ForeColor = Color.White;
			rtb_preview.ReadOnly = true;
			rtb_preview.Font = new Font("Courier New", 10F, FontStyle.Regular);

			lab_charname = new Label();
			lab_charname.Text = "Wearer name";

			tb_charname = new TextBox();
			// The default wearer name is set before the handler is attached, so this assignment
			// does not rebuild the preview; it only feeds the $1N and $1n substitutions.
			tb_charname.Text = "Jaohn Doe";
			tb_charname.TextChanged += new EventHandler(tb_evh);

			lab_sex = new Label();
			lab_sex.Text = "Wearer sex";

			cb_sex = new ComboBox();
			// The handler is attached before SelectedIndex is set, so picking Neutral here can
			// already run tb_evh; that works only because rtb_preview and every text box it reads
			// were created above. The box stays editable, and typed text counts as a sex only if
			// it matches an item exactly.
			cb_sex.TextChanged += new EventHandler(tb_evh);
			cb_sex.Items.AddRange(new object[] {"Neutral", "Female", "Male"});
			cb_sex.SelectedIndex = 0;

			but_load = new Button();
			but_load.Text = "Load Rename";
			but_load.Click += new EventHandler(but_evh);

			but_save = new Button();
			but_save.Text = "Save Rename";
			but_save.Click += new EventHandler(but_evh);

			but_help = new Button();
			but_help.Text = "Help";
			but_help.Click += new EventHandler(but_evh);
			
			this.Controls.AddRange(new Control[] {	lab_names,tb_names,
													lab_title,tb_title,
													lab_descr,tb_descr,
													lab_wear_s,tb_wear_s,lab_wear_o,tb_wear_o,
													lab_rem_s,tb_rem_s,lab_rem_o,tb_rem_o,
													lab_get_s,tb_get_s,lab_get_o,tb_get_o,
													lab_drop_s,tb_drop_s,lab_drop_o,tb_drop_o,
													lab_preview,rtb_preview,
													lab_charname,tb_charname,
													lab_sex,cb_sex,
													but_load,
													but_save,
													but_help});
			this.Text = "Rename Helper";
			// The layout is fixed vertically down to the help button at y = 740, and the preview
			// height is Height - 570, so this minimum keeps every control on screen and the
			// preview 230 pixels high at the least.
			this.MinimumSize = new Size(400,800);
			
			this.Resize += new EventHandler(resize_evh);
			
			// Setting Size after the Resize subscription raises Resize, which does the first
			// layout; without it the controls would keep their default positions until the user
			// resized the form.
			Size = new Size(800,800);
			
		} //end constructor

		//--------------------------------------
		private void resize_evh(object sender, EventArgs e) {
			// Layout is absolute: Names and Title share the top row, split at half the form width,
			// and each field below takes a full-width row every 50 pixels. The bottom area puts
			// the preview on the left and the wearer controls and buttons in a 160-pixel column
			// starting 180 pixels from the right edge. For an 800 x 800 form the preview is 600
			// wide and 230 high and the side column starts at x = 620. Widths use the outer form
			// width, borders included.
			lab_names.Location = new Point(10, 10);
			lab_names.Size = new Size(this.Width/2-20, 20);

			tb_names.Location = new Point(10, 30);
			tb_names.Size = new Size(this.Width/2-20, 20);

			lab_title.Location = new Point(Size.Width/2, 10);
			lab_title.Size = new Size(this.Width/2-20, 20);

			tb_title.Location = new Point(Size.Width/2, 30);
			tb_title.Size = new Size(this.Width/2-20, 20);

			lab_descr.Location = new Point(10, 60);
			lab_descr.Size = new Size(this.Width-30, 20);

			tb_descr.Location = new Point(10, 80);
			tb_descr.Size = new Size(this.Width-30, 20);

			lab_wear_s.Location = new Point(10, 110);
			lab_wear_s.Size = new Size(this.Width-30, 20);

			tb_wear_s.Location = new Point(10, 130);
			tb_wear_s.Size = new Size(this.Width-30, 20);

			lab_wear_o.Location = new Point(10, 160);
			lab_wear_o.Size = new Size(this.Width-30, 20);

			tb_wear_o.Location = new Point(10, 180);
			tb_wear_o.Size = new Size(this.Width-30, 20);

			lab_rem_s.Location = new Point(10, 210);
			lab_rem_s.Size = new Size(this.Width-30, 20);

			tb_rem_s.Location = new Point(10, 230);
			tb_rem_s.Size = new Size(this.Width-30, 20);

			lab_rem_o.Location = new Point(10, 260);
			lab_rem_o.Size = new Size(this.Width-30, 20);

			tb_rem_o.Location = new Point(10, 280);
			tb_rem_o.Size = new Size(this.Width-30, 20);

			lab_get_s.Location = new Point(10, 310);
			lab_get_s.Size = new Size(this.Width-30, 20);

			tb_get_s.Location = new Point(10, 330);
			tb_get_s.Size = new Size(this.Width-30, 20);

			lab_get_o.Location = new Point(10, 360);
			lab_get_o.Size = new Size(this.Width-30, 20);

			tb_get_o.Location = new Point(10, 380);
			tb_get_o.Size = new Size(this.Width-30, 20);

			lab_drop_s.Location = new Point(10, 410);
			lab_drop_s.Size = new Size(this.Width-30, 20);

			tb_drop_s.Location = new Point(10, 430);
			tb_drop_s.Size = new Size(this.Width-30, 20);

			lab_drop_o.Location = new Point(10, 460);
			lab_drop_o.Size = new Size(this.Width-30, 20);

			tb_drop_o.Location = new Point(10, 480);
			tb_drop_o.Size = new Size(this.Width-30, 20);

			lab_preview.Location = new Point(10, 510);
			lab_preview.Size = new Size(this.Width-200, 20);

			rtb_preview.Location = new Point(10, 530);
			rtb_preview.Size = new Size(this.Width-200, this.Height-570);

			lab_charname.Location = new Point(this.Width-180, 530);
			lab_charname.Size = new Size(160, 20);

			tb_charname.Location = new Point(this.Width-180, 550);
			tb_charname.Size = new Size(160, 20);

			lab_sex.Location = new Point(this.Width-180, 580);
			lab_sex.Size = new Size(160, 20);

			cb_sex.Location = new Point(this.Width-180, 600);
			cb_sex.Size = new Size(160, 20);

			but_load.Location = new Point(this.Width-180, 650);
			but_load.Size = new Size(160, 22);

			but_save.Location = new Point(this.Width-180, 690);
			but_save.Size = new Size(160, 22);

			but_help.Location = new Point(this.Width-180, 740);
			but_help.Size = new Size(160, 22);
		}
		//-------------------------------------
		private void tb_evh(object sender, EventArgs e) {
			// Clearing first matters because displayParsed appends after the current text. Title
			// and description are shown as typed, while each act line has its $1/$2 codes replaced
			// before parsing, so color codes inside the names or title also take effect there. The
			// Names field only appears through $2N.
			rtb_preview.Text = "";
			displayParsed(parseString(tb_title.Text));
			displayParsed(parseString(tb_descr.Text));
			displayParsed(parseString(replaceActs(tb_wear_s.Text)));
			displayParsed(parseString(replaceActs(tb_wear_o.Text)));
			displayParsed(parseString(replaceActs(tb_rem_s.Text)));
			displayParsed(parseString(replaceActs(tb_rem_o.Text)));
			displayParsed(parseString(replaceActs(tb_get_s.Text)));
			displayParsed(parseString(replaceActs(tb_get_o.Text)));
			displayParsed(parseString(replaceActs(tb_drop_s.Text)));
			displayParsed(parseString(replaceActs(tb_drop_o.Text)));
			rtb_preview.Select(0,0);
		}
		//-----------------------------------------
		private void but_evh(object sender, EventArgs e) {
			// All three buttons share this handler and are told apart by comparing the sender with
			// each button.
			if (sender == but_save) {
				//Code for saving.
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				
				saveFileDialog1.Filter = "Rename files (*.rnm)|*.rnm|All files (*.*)|*.*";
				saveFileDialog1.FilterIndex = 1;
				saveFileDialog1.RestoreDirectory = true;
				saveFileDialog1.AddExtension = true;

				if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK){
					try {
						// The file holds one line per field in this order, names first and the
						// drop-to-others line last; the load branch reads them back in the same
						// order, so both lists must change together.
						StreamWriter outf = new StreamWriter(saveFileDialog1.FileName);
						outf.WriteLine(tb_names.Text);
						outf.WriteLine(tb_title.Text);
						outf.WriteLine(tb_descr.Text);
						outf.WriteLine(tb_wear_s.Text);
						outf.WriteLine(tb_wear_o.Text);
						outf.WriteLine(tb_rem_s.Text);
						outf.WriteLine(tb_rem_o.Text);
						outf.WriteLine(tb_get_s.Text);
						outf.WriteLine(tb_get_o.Text);
						outf.WriteLine(tb_drop_s.Text);
						outf.WriteLine(tb_drop_o.Text);
						outf.Close();
					} catch {
						// On any failure only this message is shown.
						MessageBox.Show("An error occured while writing the file.","File error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
			} else if (sender == but_load) {
				//Code for loading.
				OpenFileDialog openFileDialog1 = new OpenFileDialog();
				openFileDialog1.Filter = "Rename files (*.rnm)|*.rnm|All files (*.*)|*.*";
				openFileDialog1.FilterIndex = 1;
				openFileDialog1.RestoreDirectory = true;
				openFileDialog1.AddExtension = true;

				if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					try {
						StreamReader inf = new StreamReader(openFileDialog1.FileName);
						// Each assignment raises TextChanged, so the preview is rebuilt once per
						// line read. A file with fewer than eleven lines makes the remaining
						// ReadLine calls return null, and if reading fails partway the fields set
						// so far keep the new values.
						tb_names.Text = inf.ReadLine();
						tb_title.Text = inf.ReadLine();
						tb_descr.Text = inf.ReadLine();
						tb_wear_s.Text = inf.ReadLine();
						tb_wear_o.Text = inf.ReadLine();
						tb_rem_s.Text = inf.ReadLine();
						tb_rem_o.Text = inf.ReadLine();
						tb_get_s.Text = inf.ReadLine();
						tb_get_o.Text = inf.ReadLine();
						tb_drop_s.Text = inf.ReadLine();
						tb_drop_o.Text = inf.ReadLine();
						inf.Close();
					} catch {
						MessageBox.Show("An error occured while reading the file.","File error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
			} else if (sender == but_help) {
				//Code for pop up help.
				Form_Help f = new Form_Help();
				// A new, non-modal help window opens on every click.
				f.Show();
			}
		}
		//----------------------------------------------------
		private void displayParsed(ArrayList parsed) {
			// Each entry of parsed is an object[] of foreground color, background color and text,
			// as built by parseString. strIndex marks where the next run starts: with 10
			// characters already shown, appending "abc" selects 10 to 13 and colors only those
			// three before strIndex moves to 13. An empty field still yields one empty run and
			// adds two line breaks.
			object[] temp;
			int strIndex = rtb_preview.Text.Length;
			
			for(int x = 0; x < parsed.Count; x++) {
				temp = (object[])parsed[x];
				Color tFore = (Color)temp[0];
				Color tBack = (Color)temp[1];
				string tStr = (string)temp[2];
				rtb_preview.AppendText(tStr);
				rtb_preview.Select(strIndex,tStr.Length);
				rtb_preview.SelectionColor = tFore;
				rtb_preview.SelectionBackColor = tBack;
				strIndex = rtb_preview.Text.Length;
				rtb_preview.Select(0,0);
			}

			//Blank lines after strings parsed and displayed.
			rtb_preview.AppendText("\n\n");
		}
		//-------------------------
		private string replaceActs(string str) {
			// The letter after $1 or $2 picks the slot N, e, m, n, s at the same index in each
			// array, case-sensitively. For $1, N and n give the wearer name and e, m, s the
			// subject, object and possessive pronouns; for $2, N gives the Names text, n the Title
			// text, and e, m, s give it, it, its.
			string[]	toRep = new string[]{"$1N","$1e","$1m","$1n","$1s"};
			string[]	itToRep = new string[]{"$2N","$2e","$2m","$2n","$2s"};
			string[]	reps,itname,herher,hehis,zero;
			int			x;

			itname = new string[]{tb_names.Text,"it","it",tb_title.Text,"its"};
			zero = new string[]{tb_charname.Text,"it","it",tb_charname.Text,"its"};
			herher = new string[]{tb_charname.Text,"she","her",tb_charname.Text,"her"};
			hehis = new string[]{tb_charname.Text,"he","him",tb_charname.Text,"his"};

			// The comparison is exact, so anything other than Female or Male, including text typed
			// into the box, picks the neutral set.
			if (cb_sex.Text == "Female") {
				reps = herher;
			} else if (cb_sex.Text == "Male") {
				reps = hehis;
			} else {
				reps = zero;
			}

			// For each slot the $1 code is replaced before the $2 code, so a name or title that
			// itself contains a code can be replaced again later in the loop. Example: wearer
			// Jaohn Doe, Male, title "a red cap": "$1n puts $2n on $1s head." becomes "Jaohn Doe
			// puts a red cap on his head."
			for (x = 0; x < toRep.Length; x++) {
				str = str.Replace(toRep[x],reps[x]);
				str = str.Replace(itToRep[x],itname[x]);
			}

			return str;
		}
		//--------------------------------
		private ArrayList parseString(string str) {
			// The leading marker sets the default light gray so text before any code becomes a
			// run. The trailing one makes the last run end at an '&' and keeps the look-ahead up
			// to str[start+3] inside the string, since any code near the end of the user text is
			// followed by it.
			string special = "&cw";	
			//Add to the beginning and end so everything is there to be parsed.
			str = special + str + special;
		
			int start = 0;
			int end = 0;
			int index = 0;

			// Colors carry over from run to run until another code changes them; each call starts
			// again from light gray on black.
			Color tempFore = Color.LightGray;
			Color tempBack = Color.Black;

			ArrayList parsed = new ArrayList();

			// Each pass handles the code at the next '&', then emits the text up to the following
			// '&' as one run in the current colors. The trailing marker is the last '&' handled,
			// so the loop ends through the index check below. Trace for "&crHot&&": the runs are
			// "" light gray, then "Hot", "&" and "" in dark red.
			while (str.Substring(index).IndexOf("&") != -1) {
				start = str.Substring(index).IndexOf("&") + index;
				end = start + 1;
			
				//Colors, grab colors and set variables.
				if (str[start+1] == 'c') {
					// With '+' the bright table is used and four characters are consumed, e.g.
					// "&c+r" gives Red; otherwise the normal table and three characters, e.g.
					// "&cr" gives DarkRed. An unknown letter leaves the color unchanged but the
					// code is still skipped.
					if (str[start+2] == '+') {
						switch(str[start+3]) {
							case 'n': tempFore = Color.DimGray; break;
							case 'r': tempFore = Color.Red; break;
							case 'g': tempFore = Color.Lime; break;
							case 'y': tempFore = Color.Yellow; break;
							case 'b': tempFore = Color.Blue; break;
							case 'm': tempFore = Color.Magenta; break;
							case 'c': tempFore = Color.Cyan; break;
							case 'w': tempFore = Color.White; break;
							default: break;
						}
						end = start + 4;
					} else {
						switch(str[start+2]) {
							case 'n': tempFore = Color.Black; break;
							case 'r': tempFore = Color.DarkRed; break;
							case 'g': tempFore = Color.Green; break;
							case 'y': tempFore = Color.Olive; break;
							case 'b': tempFore = Color.DarkBlue; break;
							case 'm': tempFore = Color.DarkMagenta; break;
							case 'c': tempFore = Color.DarkCyan; break;
							case 'w': tempFore = Color.LightGray; break;
							default: break;
						}
						end = start + 3;
					}
				} else if (str[start+1] == 'b') {
					//Background color.
					if (str[start+2] == '+') {
						// These four-character '+' background codes use their own table; the
						// letters match the foreground codes.
						switch(str[start+3]) {
							case 'n': tempBack = Color.Black; break;
							case 'r': tempBack = Color.DarkRed; break;
							case 'g': tempBack = Color.DarkGreen; break;
							case 'y': tempBack = Color.Olive; break;
							case 'b': tempBack = Color.DarkBlue; break;
							case 'm': tempBack = Color.DarkMagenta; break;
							case 'c': tempBack = Color.DarkCyan; break;
							case 'w': tempBack = Color.LightGray; break;
							default: break;
						}
						end = start + 4;
					} else {
						switch(str[start+2]) {
							case 'n': tempBack = Color.Black; break;
							case 'r': tempBack = Color.DarkRed; break;
							case 'g': tempBack = Color.Green; break;
							case 'y': tempBack = Color.Olive; break;
							case 'b': tempBack = Color.DarkBlue; break;
							case 'm': tempBack = Color.DarkMagenta; break;
							case 'c': tempBack = Color.DarkCyan; break;
							case 'w': tempBack = Color.LightGray; break;
							default: break;
						}
						end = start + 3;
					}
				} else if (str[start+1] == '&') {
					//Means just the ampersand.
					parsed.Add(new object[]{tempFore,tempBack,"&"});
					end = start + 2;
				}
				//Need to grab the rest of the string, and loop.
				index = str.IndexOf("&",end); //This is where we start bumping out of a color code.
				// -1 means the code just handled was the last one, normally the closing marker, so
				// no text follows it.
				if (index < 0) { return parsed; }
				parsed.Add(new object[]{tempFore,tempBack,str.Substring(end,index-end)});
			}

			return parsed;
		} //End parseString
	} //End Form_Rename Class
} //End Namespace
