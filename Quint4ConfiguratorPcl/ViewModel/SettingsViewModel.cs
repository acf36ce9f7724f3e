/*
 * Backs the settings page. It offers five interface languages and passes the chosen one to the
 * main view model as a language code. It also exposes the main view model's data path and
 * memory-dump flag directly, with no copies of its own. Showing the page greys the main view.
 * Leave ungreys it unless the start page is still visible, in which case the main view stays
 * greyed and enabled.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using Quint4Configurator.Tools;
using Quint4Configurator.Services;
using Quint4Configurator.Model;
using System.IO;
using Quint4Configurator.Properties;
using Microsoft.CSharp;

namespace Quint4ConfiguratorPcl.ViewModel
{
    public class SettingsViewModel : MvxViewModel
    {
        /// <summary>
        /// The numeric values 0 to 4 index LanguageCodes, so a new language needs an entry at the
        /// same position there.
        /// </summary>
        public enum LangSelValue
        {
            GERMAN,
            ENGLISH,
            RUSSIAN,
            JAPANESE,
            CHINESE
        }

        /// <summary>
        /// The language code of each LangSelValue, in its order: what the main view model's
        /// Language holds and the window keeps in its settings.
        /// </summary>
        public static readonly string[] LanguageCodes = { "de", "en", "ru", "ja", "zh" };

        #region private members
        private MainViewModelBase mainViewModel;

        private List<LangSelection> langSelectionList;

        private LangSelValue selectedLanguage;
                
        private string passwordOld;
          
        private bool visible;

        #endregion

          #region constructors

        public SettingsViewModel()
        {
            this.LeaveCommand = new MvxCommand(() => this.Leave());
            this.InitControls();
        }

        public SettingsViewModel(MainViewModelBase mainViewModel)
        {
            this.mainViewModel = mainViewModel;
           
            this.LeaveCommand = new MvxCommand(() => this.Leave());
            this.InitControls();
        }

        #endregion

        private void DataChanged()
        {
            this.RaisePropertyChanged("Summary");
            this.RaisePropertyChanged("SummaryLine");
        }
        #region Commands

        public ICommand LeaveCommand { get; private set; }

        #endregion

        #region private methods

        private void InitControls()
        {
            // Entries are added in enum order with localized labels. The list is built only when
            // InitControls runs, so the labels keep the texts read at construction.
            List<LangSelection> LangSelList = new List<LangSelection>();
            LangSelList.Add(new LangSelection() {LangSelect = LangSelValue.GERMAN,LangText = PCLRes.TXS_German});
            LangSelList.Add(new LangSelection() {LangSelect = LangSelValue.ENGLISH,LangText = PCLRes.TXS_English});
            LangSelList.Add(new LangSelection() { LangSelect = LangSelValue.RUSSIAN, LangText = PCLRes.TXS_Russian });
            LangSelList.Add(new LangSelection() { LangSelect = LangSelValue.JAPANESE, LangText = PCLRes.TXS_Japanese });
            LangSelList.Add(new LangSelection() { LangSelect = LangSelValue.CHINESE, LangText = PCLRes.TXS_Chinese });
            LangSelectionList = LangSelList;
            
        }

        public List<LangSelection> LangSelectionList
        {
            get { return this.langSelectionList; }
            set { this.SetProperty(ref this.langSelectionList, value); }
        }

        public LangSelValue SelectedLanguage
        {
            get { return this.selectedLanguage; }
            set
            {
                this.SetProperty(ref this.selectedLanguage, value);
                // The enum value indexes the code table, so JAPANESE (3) sends "ja". A value
                // outside 0 to 4 throws IndexOutOfRangeException after the field has already been
                // stored.
                this.mainViewModel.Language = LanguageCodes[(int)value];
            }
        }

        /// <summary>
        /// Path and WriteDump read and write the main view model directly, so neither raises a
        /// change notification of its own.
        /// </summary>
        public string Path
        {
            get { return this.mainViewModel.DataPath; }
            set { this.mainViewModel.DataPath = value; }
        }

        public bool WriteDump
        {
            get { return this.mainViewModel.WriteMemDump; }
            set{this.mainViewModel.WriteMemDump = value; }
        }

        public bool Visible
        {
            get { return this.visible; }
            set {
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

        private void Leave()
        {
            // Nothing happens while an error is recorded. Hiding first ungreys the main view
            // through Visible; if the start page is visible, the main view is greyed again and
            // enabled.
            if (!mainViewModel.ErrorExist)
            {
                this.Visible = false;
                if (!mainViewModel.StartPage.Visible)
                {
                    this.mainViewModel.Greyed = false;
                    this.mainViewModel.EnableWrite = true;
                }
                else
                {
                    this.mainViewModel.Greyed = true;
                    this.mainViewModel.Enabled = true;
                    this.mainViewModel.EnableWrite = true;
                }
            }
        }
        #endregion

        #region types

        public class LangSelection
        {
            public string LangText { get; set; }
            public LangSelValue LangSelect { get; set; }
        }

        #endregion
    }
}
