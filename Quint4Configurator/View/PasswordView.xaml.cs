using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// The device password before a write (PasswordViewModel).
	/// </summary>
	public partial class PasswordView: UserControl {

		public PasswordView() {
			this.InitializeComponent();
		}
	}
}
