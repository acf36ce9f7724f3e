/*
 * Backs a dialog that takes a slash-separated data string and pushes its parts into the shared
 * MainViewModelBase, greying the main view while the dialog is shown. Both commands close the
 * dialog through Leave. Leave refuses to close while the main view model reports an error, and
 * otherwise restores the grey and enabled state depending on whether the start page is visible.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Quint4ConfiguratorPcl.ViewModel
{
    public class FactorySetViewModel : MvxViewModel
    {
        /// <summary>
        /// Set only by the second constructor; KMAT_Data, Visible and Leave all read or write
        /// through it.
        /// </summary>
        MainViewModelBase mainViewModel;

        string message;
        public string kmat_OrderNo;
        public string kmat_Data;

        bool visible;

        public FactorySetViewModel()
        {
            CancelCommand = new MvxCommand(() => Cancel());
            LeaveCommand = new MvxCommand(() => Leave());
        }

        public FactorySetViewModel(MainViewModelBase mainViewModel)
        {
            this.mainViewModel = mainViewModel;
            CancelCommand = new MvxCommand(() => Cancel());
            LeaveCommand = new MvxCommand(() => Leave());
        }

        public ICommand LeaveCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public string Message
        {
            get { return message; }
            set { SetProperty(ref message, value); }
        }

        public string KMAT_Data
        {
            get { return kmat_Data; }
            set
            {
                string parameter = String.Empty;

                // The first segment becomes the order number and each later segment is rejoined
                // with a leading slash, so "123/A/B" gives "123" and "/A/B", and "123" gives "123"
                // with an empty parameter.
                string[] split = value.Split('/');
                for (int i = 1; i < split.Length; i++)
                { 
                    parameter = parameter + "/" + split[i];
                }

                mainViewModel.KMAT_OrderNo = split[0];
                mainViewModel.KMAT_Parameter = parameter;

                SetProperty(ref kmat_Data, value);
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                // Showing the dialog greys the main view and hiding it clears the grey, before the
                // value is stored and change notification is raised.
                if (value)
                {
                    mainViewModel.Greyed = true;
                }
                else
                {
                    mainViewModel.Greyed = false;
                }

                SetProperty(ref visible, value);
            }
        }

        private void Cancel()
        {
            Leave();
        }

        private void Leave()
        {
            // While an error is flagged the dialog stays open; otherwise hiding it clears Greyed,
            // which is set again if the start page is still showing.
            if (mainViewModel.ErrorExist == false)
            {
                Visible = false;

                if (mainViewModel.StartPage.Visible == false)
                {
                    mainViewModel.Greyed = false;
                }
                else
                {
                    mainViewModel.Greyed = true;
                    mainViewModel.Enabled = true;
                }
            }
        }
    }
}
