// Stand-in for MvvmCross's WPF side (not served by any registry here): the setup creates the
// application through CreateApp; the presenter holds the window it shows views in.
using System.Windows.Controls;
using System.Windows.Threading;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Wpf.Views
{
    public interface IMvxWpfViewPresenter
    {
    }

    public class MvxSimpleWpfViewPresenter : IMvxWpfViewPresenter
    {
        public MvxSimpleWpfViewPresenter(ContentControl contentControl)
        {
            this.ContentControl = contentControl;
        }

        public ContentControl ContentControl { get; private set; }
    }
}

namespace MvvmCross.Wpf.Platform
{
    using MvvmCross.Wpf.Views;

    public abstract class MvxWpfSetup
    {
        protected MvxWpfSetup(Dispatcher uiThreadDispatcher, IMvxWpfViewPresenter presenter)
        {
            this.UiThreadDispatcher = uiThreadDispatcher;
            this.Presenter = presenter;
        }

        public Dispatcher UiThreadDispatcher { get; private set; }

        public IMvxWpfViewPresenter Presenter { get; private set; }

        public IMvxApplication App { get; private set; }

        public void Initialize()
        {
            this.App = this.CreateApp();
        }

        protected abstract IMvxApplication CreateApp();
    }
}
