using Quint4Configurator.Model;
using Quint4ConfiguratorPcl.ViewModel;

namespace Quint4Configurator.ViewModel {
	/// <summary>
	/// Describes the main viewmodel of the application, that handles all the user actions.
	/// </summary>
	public class MainViewModel: MainViewModelBase {

		/// <summary>
		/// The shared portable base receives the configurator and supplies the main screen's logic.
		/// </summary>
		public MainViewModel( PowerSupplyConfigurator configurator ): base( configurator ) {
		}

		public MainViewModel(): base() {
		}
	}
}
