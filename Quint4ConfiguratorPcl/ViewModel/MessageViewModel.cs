/*
 * Backs a message dialog that greys the main view while shown and, on closing, pulls out-of-range
 * signalisation output values back to a default. Leave does nothing while the main view model
 * reports an error. Otherwise it checks six output slots, three First and three Second. For each
 * slot whose selection is Iout or PoutP, it parses the text value and replaces it with "100" when
 * the value lies outside the PoutMin to PoutMax range. Only after these checks is the dialog
 * hidden and the grey cleared.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Windows.Input;


namespace Quint4ConfiguratorPcl.ViewModel
{
    public class MessageViewModel : MvxViewModel
    {
        MainViewModelBase mainViewModel;

        string message; 

        bool visible;

        public MessageViewModel()
        {
            LeaveCommand = new MvxCommand(() => Leave());
        }

        public MessageViewModel(MainViewModelBase mainViewModel)
        {
            this.mainViewModel = mainViewModel;
            LeaveCommand = new MvxCommand(() => Leave());
        }

        public ICommand LeaveCommand { get; private set; }

        public string Message
        {
            get { return message; }
            set { SetProperty(ref message, value); }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                // Showing greys the main view and hiding clears the grey, before the value is
                // stored and change notification is raised.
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

        private void Leave()
        {
            if (mainViewModel.ErrorExist == false)
            {
                // The same bounds serve every slot and both Iout and PoutP selections, and both
                // ends are inclusive: with PoutMin 50 and PoutMax 150, "150" is kept and "151"
                // becomes "100".
                int locOut = 0;
                int locOutMin = mainViewModel.Signalisation.PoutMin;
                int locOutMax = mainViewModel.Signalisation.PoutMax;
                // Slots with any other selection are left untouched, whatever their value.
                if (mainViewModel.Signalisation.SelectedOut1First == SignalisationViewModel.OutSelValue.Iout || mainViewModel.Signalisation.SelectedOut1First == SignalisationViewModel.OutSelValue.PoutP)
                {
                    locOut = Convert.ToInt32(mainViewModel.Signalisation.Out1ValueFirst);
                    if (locOut < locOutMin || locOut > locOutMax)
                    {
                        mainViewModel.Signalisation.Out1ValueFirst = "100";
                    }
                }
                if (mainViewModel.Signalisation.SelectedOut2First == SignalisationViewModel.OutSelValue.Iout || mainViewModel.Signalisation.SelectedOut2First == SignalisationViewModel.OutSelValue.PoutP)
                {
                    locOut = Convert.ToInt32(mainViewModel.Signalisation.Out2ValueFirst);
                    if (locOut < locOutMin || locOut > locOutMax)
                    {
                        mainViewModel.Signalisation.Out2ValueFirst = "100";
                    }
                }
                if (mainViewModel.Signalisation.SelectedOut3First == SignalisationViewModel.OutSelValue.Iout || mainViewModel.Signalisation.SelectedOut3First == SignalisationViewModel.OutSelValue.PoutP)
                {
                    locOut = Convert.ToInt32(mainViewModel.Signalisation.Out3ValueFirst);
                    if (locOut < locOutMin || locOut > locOutMax)
                    {
                        mainViewModel.Signalisation.Out3ValueFirst = "100";
                    }
                }
                // The Second group repeats the First group's check for outputs 1 to 3, with the
                // same bounds and default.
                if (mainViewModel.Signalisation.SelectedOut1Second == SignalisationViewModel.OutSelValue.Iout || mainViewModel.Signalisation.SelectedOut1Second == SignalisationViewModel.OutSelValue.PoutP)
                {
                    locOut = Convert.ToInt32(mainViewModel.Signalisation.Out1ValueSecond);
                    if (locOut < locOutMin || locOut > locOutMax)
                    {
                        mainViewModel.Signalisation.Out1ValueSecond = "100";
                    }
                }
                if (mainViewModel.Signalisation.SelectedOut2Second == SignalisationViewModel.OutSelValue.Iout || mainViewModel.Signalisation.SelectedOut2Second == SignalisationViewModel.OutSelValue.PoutP)
                {
                    locOut = Convert.ToInt32(mainViewModel.Signalisation.Out2ValueSecond);
                    if (locOut < locOutMin || locOut > locOutMax)
                    {
                        mainViewModel.Signalisation.Out2ValueSecond = "100";
                    }
                }
                if (mainViewModel.Signalisation.SelectedOut3Second == SignalisationViewModel.OutSelValue.Iout || mainViewModel.Signalisation.SelectedOut3Second == SignalisationViewModel.OutSelValue.PoutP)
                {
                    locOut = Convert.ToInt32(mainViewModel.Signalisation.Out3ValueSecond);
                    if (locOut < locOutMin || locOut > locOutMax)
                    {
                        mainViewModel.Signalisation.Out3ValueSecond = "100";
                    }
                }

                // Hiding goes through the Visible setter, which already clears Greyed on the main
                // view model before the explicit clear below.
                Visible = false;

                mainViewModel.Greyed = false;

            }

        }

    }
}
