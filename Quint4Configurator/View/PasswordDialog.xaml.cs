using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Quint4Configurator.View {

	/// <summary>
	/// Asks for the device password inside the window; ShowHandlerDialog returns once a button is
	/// pressed.
	/// </summary>
	public partial class PasswordDialog: UserControl {

		public enum PasswordDialogResult {
			OK,
			NOTOK,
			CANCEL,
			ERROR
		}

		private UIElement parent;
		private string devicePassword;
		private PasswordDialogResult result;
		private DispatcherFrame frame;

		public PasswordDialog() {
			this.InitializeComponent();
		}

		/// <summary>
		/// The element that is disabled while the dialog is shown.
		/// </summary>
		public void SetParent( UIElement parent ) {
			this.parent = parent;
		}

		/// <summary>
		/// OK when the entered password, padded to 6 characters as the view model pads it, is the
		/// device's password; NOTOK when it is not; CANCEL on cancel.
		/// </summary>
		public PasswordDialogResult ShowHandlerDialog( string devicePassword ) {
			this.devicePassword = devicePassword;
			this.pwbPassword.Clear();
			this.Visibility = Visibility.Visible;
			if( this.parent != null ) {
				this.parent.IsEnabled = false;
			}

			this.frame = new DispatcherFrame();
			Dispatcher.PushFrame( this.frame );

			if( this.parent != null ) {
				this.parent.IsEnabled = true;
			}
			this.Visibility = Visibility.Collapsed;
			return this.result;
		}

		private void btnOk_Click( object sender, RoutedEventArgs e ) {
			this.result = this.pwbPassword.Password.PadRight( 6, ' ' ) == this.devicePassword ? PasswordDialogResult.OK : PasswordDialogResult.NOTOK;
			this.frame.Continue = false;
		}

		private void btnCancel_Click( object sender, RoutedEventArgs e ) {
			this.result = PasswordDialogResult.CANCEL;
			this.frame.Continue = false;
		}
	}
}
