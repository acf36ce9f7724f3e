/*
 * WPF user control code-behind; its constructor builds the layout and named elements declared in
 * markup.
 */
using System.Windows.Controls;

namespace Quint4Configurator.View {
	public partial class DeviceDataDetails: UserControl {

		public DeviceDataDetails() {
			this.InitializeComponent();
		}

		private void Image_MouseLeftButtonDown( object sender, System.Windows.Input.MouseButtonEventArgs e ) {
		}
	}
}
