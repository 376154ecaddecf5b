namespace Rename_Helper.Properties {
	internal sealed class Settings : System.Configuration.ApplicationSettingsBase {
		private static Settings defaultInstance = new Settings();

		public Settings() {
		}

		public static Settings Default {
			get {
				return defaultInstance;
			}
		}
	}
}
