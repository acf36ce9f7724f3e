/*
 * Backs an information panel: ProductName, ProductCopyright, ProductBuild and Information are set
 * from outside, while Summary_Version, Summary_Information and Hyperlink return text built from
 * fixed strings. Showing or hiding the panel through Visible sets the main view model's Greyed
 * flag to match, and Leave hides it and then restores Greyed and Enabled depending on whether the
 * start page is visible.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Windows.Input;

namespace Quint4ConfiguratorPcl.ViewModel
{
    public class InformationViewModel : MvxViewModel
    {
        /// <summary>
        /// Null when the parameterless constructor is used; Visible and Leave read it, so they need
        /// the constructor that passes it in.
        /// </summary>
        MainViewModelBase mainViewModel;
        private string productName;
        private string productCopyright;
        private string productBuild;
        private string information;

        private bool visible;
        #region Konstruktoren
        public InformationViewModel()
        {
            LeaveCommand = new MvxCommand(() => this.Leave());
        }
        public InformationViewModel(MainViewModelBase mainViewModel)
        {
            this.mainViewModel = mainViewModel;
            LeaveCommand = new MvxCommand(() => this.Leave());
        }
        #endregion

        public ICommand LeaveCommand { get; private set; }

        /// <summary>
        /// Three lines, each ending in a newline: a fixed title, ProductCopyright, and a fixed
        /// label followed by ProductBuild; unset values concatenate as empty text.
        /// </summary>
        public string Summary_Version
        {
            get
            {
                var strVersion = string.Empty;
                strVersion = "QUINT POWER Software" + Environment.NewLine;
                strVersion = strVersion + ProductCopyright + Environment.NewLine;
                strVersion = strVersion + "QUINT POWER Software Version: " + ProductBuild + Environment.NewLine;
                return strVersion;
            }
        }

        /// <summary>
        /// Returns four fixed contact lines, each ending in a newline; nothing in it depends on
        /// state.
        /// </summary>
        public string Summary_Information
        {
            get
            {
                var strInformation = string.Empty;
                strInformation = "Example Devices GmbH & Co. KG" + Environment.NewLine;
                strInformation = strInformation + "D-00000 Sampletown" + Environment.NewLine;
                strInformation = strInformation + "Phone: +49(0)0000 0-00" + Environment.NewLine;
                strInformation = strInformation + "Fax:   +49(0)0000 0-00000" + Environment.NewLine;
                return strInformation;
            }
        }

        /// <summary>
        /// Always returns the same fixed web address text.
        /// </summary>
        public string Hyperlink
        {
            get
            {
                var hyperlink = string.Empty;
                hyperlink = "www.vendor.example";
                return hyperlink;
            }
        }

        public string ProductName
        {
            get { return this.productName; }

            set
            {
                this.SetProperty(ref this.productName, value);
            }
        }

        public string ProductCopyright
        {
            get { return this.productCopyright; }

            set
            {
                this.SetProperty(ref this.productCopyright, value);
            }
        }

        public string ProductBuild
        {
            get { return this.productBuild; }

            set
            {
                this.SetProperty(ref this.productBuild, value);
            }
        }

        public string Information
        {
            get { return this.information; }

            set
            {
                this.SetProperty(ref this.information, value);
            }
        }

        public bool Visible
        {
            get
            {
                return this.visible;
            }

            set
            {
                // Greyed mirrors the panel: true while it is shown, false when hidden; the flag is
                // set before Visible is stored and announced.
                if (value)
                {
                    mainViewModel.Greyed = true;

                }
                else
                {
                    mainViewModel.Greyed = false;
                }
                this.SetProperty(ref this.visible, value);
            }
        }

        /// <summary>
        /// Does nothing while ErrorExist is set. Hiding sets Greyed to false through Visible; if
        /// the start page is visible, Greyed is set back to true and Enabled to true, so the greyed
        /// state remains while the start page shows.
        /// </summary>
        private void Leave()
        {
            if (!mainViewModel.ErrorExist)
            {
                Visible = false;
                if (mainViewModel.StartPage.Visible != true)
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
