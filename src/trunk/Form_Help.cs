/*
 * Shows the help page, an HTML file embedded in the assembly as a manifest resource, in a browser
 * control. The control is resized to the window's client size on every resize, and once the page
 * has been navigated its title becomes the window caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace Rename_Helper {
    public class Form_Help : Form {
		private WebBrowser wb_help;
		//-------------------------------------
		public Form_Help() {
			Size = new Size(800,600);

			this.Resize += new EventHandler(resize_evh);

			wb_help = new WebBrowser();
			wb_help.Size = ClientSize;
            wb_help.DocumentStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Rename_Helper.rnm_help.html");
			wb_help.Navigated += new WebBrowserNavigatedEventHandler(wb_help_Navigated);

			this.Controls.Add(wb_help);
		} //end constructor
		//------------------
		private void wb_help_Navigated(object sender, WebBrowserNavigatedEventArgs e) {
			this.Text = wb_help.DocumentTitle;
		} //end wb_help_Navigated
		//---------------------------
		private void resize_evh(object sender, EventArgs e) {
			wb_help.Size = ClientSize;
		} //End Resize_evh
	} //End Form_Help Class
} //End Namespace
