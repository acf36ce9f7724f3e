/*
 * Runs MvvmCross setup once, on first activation, presenting views inside the main window and then
 * initializing that window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MvvmCross.Wpf.Views;

namespace Quint4Configurator
{
    public partial class App : Application
    {
        private bool setupComplete;

        private void DoSetup()
        {
            var presenter = new MvxSimpleWpfViewPresenter((ContentControl)MainWindow);
            var setup = new Setup(Dispatcher, presenter);
            setup.Initialize();

            ((MainWindow)MainWindow).Init();

            setupComplete = true;
        }

        protected override void OnActivated(EventArgs e)
        {
            // Activation recurs whenever the app regains focus, so this flag limits setup to the
            // first time.
            if (!setupComplete)
                DoSetup();
            base.OnActivated(e);
        }
    }
}
