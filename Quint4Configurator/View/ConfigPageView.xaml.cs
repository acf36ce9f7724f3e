using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// The device list of a new configuration (ConfigPageViewModel).
	/// </summary>
	public partial class ConfigPageView: UserControl {

		public ConfigPageView() {
			this.InitializeComponent();
		}
	}
}
