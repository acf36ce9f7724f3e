using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// A message to be confirmed (MessageViewModel).
	/// </summary>
	public partial class InfoMessageView: UserControl {

		public InfoMessageView() {
			this.InitializeComponent();
		}
	}
}
