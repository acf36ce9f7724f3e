using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// The program's version and the vendor's address (InformationViewModel).
	/// </summary>
	public partial class InformationView: UserControl {

		public InformationView() {
			this.InitializeComponent();
		}
	}
}
