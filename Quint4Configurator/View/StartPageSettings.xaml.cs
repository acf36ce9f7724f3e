using System.Windows;
using System.Windows.Controls;

namespace Quint4Configurator.View {

	/// <summary>
	/// The start page's Read and Open buttons, handed on to the window's handlers.
	/// </summary>
	public partial class StartPageSettings: UserControl {

		public event RoutedEventHandler UserControlButtonReadClicked;

		public event RoutedEventHandler UserControlButtonOpenClicked;

		public StartPageSettings() {
			this.InitializeComponent();
		}

		private void btnRead_Click( object sender, RoutedEventArgs e ) {
			if( this.UserControlButtonReadClicked != null ) {
				this.UserControlButtonReadClicked( sender, e );
			}
		}

		private void btnOpen_Click( object sender, RoutedEventArgs e ) {
			if( this.UserControlButtonOpenClicked != null ) {
				this.UserControlButtonOpenClicked( sender, e );
			}
		}
	}
}
