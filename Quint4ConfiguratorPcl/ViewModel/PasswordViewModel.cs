/*
 * Asks for the device password before writing is allowed. Write compares the entry with the main
 * view model's DevicePassword and sets WritingAllowed; Leave withdraws that permission. Both close
 * the page and ungrey the main view. Showing the page empties the entry field, so each prompt
 * starts blank.
 */
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using Quint4Configurator.Tools;
using Quint4Configurator.Services;
using Quint4Configurator.Model;
using Quint4Configurator.Properties;
using Microsoft.CSharp;

namespace Quint4ConfiguratorPcl.ViewModel
{
    public class PasswordViewModel : MvxViewModel
    {
        public enum LangSelValue
        {
            GERMAN,
            ENGLISH
        }

        private MainViewModelBase mainViewModel;

        public PasswordViewModel()
        {
            this.LeaveCommand = new MvxCommand(() => this.Leave());
            this.WriteCommand = new MvxCommand(() => this.Write());
        }

        public PasswordViewModel(MainViewModelBase mainViewModel)
        {
            this.mainViewModel = mainViewModel;
            this.LeaveCommand = new MvxCommand(() => this.Leave());
            this.WriteCommand = new MvxCommand(() => this.Write());
        }

        private void DataChanged()
        {
            this.RaisePropertyChanged("Summary");
            this.RaisePropertyChanged("SummaryLine");
        }

        public ICommand LeaveCommand { get; private set; }

        public ICommand WriteCommand { get; private set; }

        private string errorMessage;
        public string ErrorMessage
        {
            get { return this.errorMessage; }
            set { this.SetProperty(ref this.errorMessage, value); }
        }

        private string displayMessage;
        public string DisplayMessage
        {
            get { return this.displayMessage; }
            set { this.SetProperty(ref this.displayMessage, value); }
        }

        private string password;
        public string Password
        {
            get { return this.password; }
            set { this.SetProperty(ref this.password, value); }
        }

        private bool visible;
        public bool Visible
        {
            get { return this.visible; }
            set {
                    if (value)
                     {
                         // Only showing clears the entry; hiding keeps it, and Write clears it
                         // itself.
                         this.Password = "";
                     }
                     this.SetProperty(ref this.visible, value); 
                }

        }

        private void Leave()
        {
            // Cancelling revokes writing permission even when an earlier Write granted it.
            this.Visible = false;
            mainViewModel.WritingAllowed = false;
            mainViewModel.Greyed = false;
        }

        private void Write()
        {
            // Only a case-sensitive match with the device password, padded to 6 characters as the
            // main view model pads it, allows writing; any mismatch clears a permission that an
            // earlier match may have granted.
            if (this.Password.PadRight(6, ' ') == mainViewModel.DevicePassword)
            {
                mainViewModel.WritingAllowed = true;
            }
            else
            {
                mainViewModel.WritingAllowed = false;
            }
            // The entry is cleared after the check, whether or not it matched.
            this.Password = "";
            this.Visible = false;
            mainViewModel.Greyed = false;
        }

    }
}
