/*
 * Holds the main window's state: loaded records, open plots, the point machine types on offer, and
 * switches that control logging. Loading passes each chosen file to ImportFiles.LoadTSV with the
 * selected point machine. Each record gets SetBasetrace and AppendLog as callbacks, so choosing
 * one record as base trace recomputes confidences for all of them. A plot asks to be removed by
 * sending itself through the default messenger, and this view model handles that until Terminate
 * unregisters it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using IxmeLia.Analysis.Assets;
using IxmeLia.Controls;
using IxmeLia.Plots;
using IxmeLia.Tools;

namespace IxmeLia
{
    public class MainViewModel : ViewModelBase
    {
        // Base trace for conditional fault checks
        #region Static Properties
        public static Record BasetraceRecord { get; private set; }
        #endregion
        #region Properties
        /// <summary>
        /// Each Record is built with SetBasetrace and AppendLog as callbacks, and SetBasetrace
        /// walks this collection.
        /// </summary>
        public ObservableCollection<Record> RecordCollection { get; set; }
        public ObservableCollection<Record> SelectedDevices { get; set; }
        public ObservableCollection<PlotContainer> PlotCollection { get; set; }
        /// <summary>
        /// The point machine types that can be chosen for loading; the selected one decides which
        /// traces an imported file produces.
        /// </summary>
        public ObservableCollection<PointMachine> PointMachineCB { get; set; }

        private bool? updateGraph;

        public bool? UpdateGraph
        {
            get => updateGraph;
            set
            {
                updateGraph = value;
                RaisePropertyChanged(() => UpdateGraph);
            }
        }
        private bool? showDebug;

        public bool? ShowDebug
        {
            get => showDebug;
            set
            {
                showDebug = value;
                RaisePropertyChanged(() => ShowDebug);
            }
        }
        private PointMachine selectedPointMachine;

        public PointMachine SelectedPointMachine
        {
            get => selectedPointMachine;
            set
            {
                selectedPointMachine = value;
                RaisePropertyChanged(() => SelectedPointMachine);
            }
        }
        private bool? updateLog;

        /// <summary>
        /// AppendLog writes only while this is true, so both false and null silence it.
        /// </summary>
        public bool? UpdateLog
        {
            get => updateLog;
            set
            {
                updateLog = value;
                RaisePropertyChanged(() => UpdateLog);
            }
        }
        private bool? advancedExceptions;

        /// <summary>
        /// When true, AppendLog writes the whole exception text, including its stack trace;
        /// otherwise it writes only Message.
        /// </summary>
        public bool? AdvancedExceptions
        {
            get => advancedExceptions;
            set
            {
                advancedExceptions = value;
                RaisePropertyChanged(() => AdvancedExceptions);
            }
        }
        private string logText;

        /// <summary>
        /// Grows by concatenation with each logged message until ClearLog empties it.
        /// </summary>
        public string LogText
        {
            get => logText;
            set
            {
                logText = value;
                RaisePropertyChanged(() => LogText);
            }
        }
        #endregion

        #region Commands
        public RelayCommand ClearLog { get; private set; }
        public RelayCommand CmdLoadFiles { get; private set; }
        public RelayCommand CmdClearData { get; private set; }
        #endregion



        // Initialises all collections and default values of the view model
        public MainViewModel()
        {
            RecordCollection = new ObservableCollection<Record>();
            SelectedDevices = new ObservableCollection<Record>();
            PlotCollection = new ObservableCollection<PlotContainer>();
            PointMachineCB = new ObservableCollection<PointMachine>();

            // Add options to point machine combo box
            // Add point machine asset classes here
            PointMachineCB.Add(new PointMachine_S700K(AppendLog));
            PointMachineCB.Add(new PointMachine_ZD6(AppendLog));
            PointMachineCB.Add(new PointMachine_ZYJ7(AppendLog));

            UpdateGraph = true;
            UpdateLog = true;
            ShowDebug = false;
            AdvancedExceptions = false;

            // Design-time only: fills the log and adds four sample records an hour apart, so the
            // designer has content to show.
            if (IsInDesignMode)
            {
                for (var iter = 0; iter < 15; iter++)
                {
                    LogText += "This is where status messages are displayed.\r\n\r\n";
                }

                for (var iter = 0; iter < 4; iter++)
                {
                    RecordCollection.Add(new Record(DateTime.Now + TimeSpan.FromHours(iter), new PointMachine_S700K(AppendLog), SetBasetrace, AppendLog));
                }
            }

            ClearLog = new RelayCommand(() => LogText = string.Empty);

            CmdLoadFiles = new RelayCommand(() =>
            {
                // Nothing is loaded without a point machine, because LoadTSV uses it to choose
                // which columns become traces.
                if (SelectedPointMachine == null)
                {
                    AppendLog("[WARNING] No point machine selected");
                    return;
                }

                // Create Open File dialog box and allow multiple files to be selected
                var openFile = new OpenFileDialog { Multiselect = true };

                // Get tab seperated files
                openFile.Filter = @"Tab seperated files (*.tsv)|*.tsv|All files (*.*)|*.*";

                // Tell the Open File dialog box where it should start from
                openFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                // If Windows passes back an OK press, user has picked at least one file
                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    foreach (var filename in openFile.FileNames)
                    {
                        RecordCollection.Add(ImportFiles.LoadTSV(filename, SelectedPointMachine, SetBasetrace, AppendLog));
                    }
                }
            });

            // Clears only the records; BasetraceRecord and PlotCollection stay as they are.
            CmdClearData = new RelayCommand(() => RecordCollection.Clear());

            // RemovePlot in PlotContainer sends the container itself; receiving it here terminates
            // it and drops it from PlotCollection.
            Messenger.Default.Register<PlotContainer>(this, delegate (PlotContainer container)
            {
                container.Terminate();
                PlotCollection.Remove(container);
            });
        }
        

        /// <summary>
        /// Stores bt as the static base trace, then clears the flag on every record and sets it
        /// again only on the record equal to bt. Confidences are recomputed for each record after
        /// its flag is set. Passing null leaves no record flagged.
        /// </summary>
        public void SetBasetrace(Record bt)
        {
            BasetraceRecord = bt;

            foreach (var rec in RecordCollection)
            {
                rec.IsBasetrace = false;
                if (rec == bt)
                    rec.IsBasetrace = true;

                rec.UpdateConfidences();
            }
        }

        // Handles outputting messages to UI's message box
        public void AppendLog(object o)
        {
            if (UpdateLog != true)
            {
                return;
            }

            // Strings are written as they are; exceptions get an [ERROR] prefix; any other object
            // is written with its runtime type.
            if (o is string message)
                LogText += message + "\n";
            else if (o is Exception exception)
            {
                if (AdvancedExceptions == true)
                    LogText += "[ERROR] " + exception + "\n";
                else
                    LogText += "[ERROR] " + exception.Message + "\n";
            }
            else
                LogText += "[LOG] Unhandled type (" + o.GetType() + ") logged: " + o + "\n";
        }
        /// <summary>
        /// Stops plot removal messages from reaching this instance; ViewModelLocator.Cleanup calls
        /// this when the window closes, and the finalizer calls it as well.
        /// </summary>
        public void Terminate()
        {
            Messenger.Default.Unregister(this);
        }

        ~MainViewModel()
        {
            Terminate();
        }
    }
}
