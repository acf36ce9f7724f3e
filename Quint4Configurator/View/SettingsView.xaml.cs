using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// The program's settings (SettingsViewModel).
	/// </summary>
	public partial class SettingsView: UserControl {

		public SettingsView() {
			this.InitializeComponent();
		}
	}
}
