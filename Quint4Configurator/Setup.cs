/*
 * Hooks MvvmCross into the WPF host: Setup passes the UI-thread dispatcher and view presenter to
 * the base setup and supplies an empty MvxApp as the application.
 */
using System.Windows.Threading;
using MvvmCross.Core.ViewModels;
using MvvmCross.Wpf.Platform;
using MvvmCross.Wpf.Views;

namespace Quint4Configurator
{
    public class MvxApp : MvxApplication
    {
    }

    public class Setup : MvxWpfSetup
    {
        public Setup(Dispatcher uiThreadDispatcher, IMvxWpfViewPresenter presenter)
            : base(uiThreadDispatcher, presenter)
        {
        }

        protected override IMvxApplication CreateApp()
        {
            return new MvxApp();
        }
    }
}
