/*
 * WPF user control whose constructor only loads its markup-declared content.
 */
using System.Windows.Controls;

namespace Quint4Configurator.View {

    public partial class SignalisationDetails: UserControl {

        public SignalisationDetails() {
            this.InitializeComponent();
        }
    }
}
