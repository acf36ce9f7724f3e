using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// The output voltage screen (OutputVoltageViewModel).
	/// </summary>
	public partial class OutputVoltageView: UserControl {

		public OutputVoltageView() {
			this.InitializeComponent();
		}
	}
}
