using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// The signal outputs screen (SignalisationViewModel), with the SignalisationDetails labels.
	/// </summary>
	public partial class SignalisationView: UserControl {

		public SignalisationView() {
			this.InitializeComponent();
		}
	}
}
