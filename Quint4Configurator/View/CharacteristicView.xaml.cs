using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// The output characteristic screen (CharacteristicViewModel).
	/// </summary>
	public partial class CharacteristicView: UserControl {

		public CharacteristicView() {
			this.InitializeComponent();
		}
	}
}
