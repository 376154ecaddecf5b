using System;
using System.Windows.Forms;

namespace Rename_Helper {
	internal static class Program {
		/// <summary>
		/// Windows Forms dialogs and the WebBrowser control need a single-threaded apartment.
		/// </summary>
		[STAThread]
		private static void Main() {
			Application.EnableVisualStyles();
			Application.Run(new Form_Rename());
		} //End Main
	} //End Program Class
} //End Namespace
