using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// The remote control input screen (ControlInputViewModel).
	/// </summary>
	public partial class ControlInputView: UserControl {

		public ControlInputView() {
			this.InitializeComponent();
		}
	}
}
