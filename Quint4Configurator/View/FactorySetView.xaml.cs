using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// The factory-settings dialog (FactorySetViewModel).
	/// </summary>
	public partial class FactorySetView: UserControl {

		public FactorySetView() {
			this.InitializeComponent();
		}
	}
}
