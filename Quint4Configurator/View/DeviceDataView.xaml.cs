using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// The device data screen (DeviceDataViewModel), around the DeviceDataDetails boxes.
	/// </summary>
	public partial class DeviceDataView: UserControl {

		public DeviceDataView() {
			this.InitializeComponent();
		}
	}
}
