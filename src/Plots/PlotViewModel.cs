/*
 * View model for a single plot: a name, display switches and a list of DataPoints copied from a
 * sensor trace's waveform. A plot never removes itself. RemovePlot sends the container through the
 * default messenger, and MainViewModel, which registered for PlotContainer messages, terminates it
 * and removes it from its list.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using IxmeLia.Analysis;
using IxmeLia.Controls;

namespace IxmeLia.Plots
{
    /// <summary>
    /// One plotted point, with the sample time on x and the sample value on y.
    /// </summary>
    public class DataPoint
    {
        public double xval { get; set; }
        public double yval { get; set; }

        public DataPoint(double x, double y)
        {
            xval = x;
            yval = y;
        }
    }

    public class PlotContainer : ViewModelBase
    {
        #region Properties
        /// <summary>
        /// Stays null when the parameterless constructor is used; only the Trace constructor fills
        /// it.
        /// </summary>
        public ObservableCollection<DataPoint> ViewData { get; set; }

        private bool? plotSidebandRMS;
        public bool? PlotSidebandRms
        {
            get => plotSidebandRMS;
            set
            {
                plotSidebandRMS = value;
                RaisePropertyChanged(() => PlotSidebandRms);

            }
        }

        private bool? plotPeakRMS;
        public bool? PlotPeakRms
        {
            get => plotPeakRMS;
            set
            {
                plotPeakRMS = value;
                RaisePropertyChanged(() => PlotPeakRms);
            }
        }

        private bool? plotFft;
        public bool? PlotFft
        {
            get => plotFft;
            set
            {
                plotFft = value;
                RaisePropertyChanged(() => PlotFft);
            }
        }

        private string name;
        public string Name
        {
            get => name;
            set
            {
                name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        private Trace attachedSensor;
        public Trace AttachedSensor
        {
            get => attachedSensor;
            set
            {
                attachedSensor = value;
                RaisePropertyChanged(() => AttachedSensor);
            }
        }
        #endregion

        #region Commands
        public RelayCommand RemovePlot { get; private set; }
        #endregion

        /// <summary>
        /// Tells SimpleIoc which constructor to use; it builds a placeholder plot with no data.
        /// </summary>
        [PreferredConstructor]
        public PlotContainer()
            :base ()
        {
            Name = "Test Plot";
            // Sends this container rather than removing it, so the owner of the collection does
            // the removal.
            RemovePlot = new RelayCommand(() => Messenger.Default.Send(this));
        }

        public PlotContainer(Trace sensor)
            :base()
        {
            AttachedSensor = sensor;
            Name = "Plot of sensor #" + sensor.SensorName;

            ViewData = new ObservableCollection<DataPoint>();

            // Sample n is placed at x = SampleTime * n, so with a SampleTime of 0.001 the fourth
            // sample (n = 3) sits at x = 0.003.
            for (var iter = 0; iter < sensor.LinkedWaveform.Data.Count; iter++)
            {
                ViewData.Add(new DataPoint(sensor.LinkedWaveform.SampleTime * iter, sensor.LinkedWaveform.Data[iter]));
            }

            RemovePlot = new RelayCommand( () => Messenger.Default.Send(this) );
        }

        /// <summary>
        /// Called by MainViewModel on removal and by the finalizer; it currently has nothing to
        /// release.
        /// </summary>
        public void Terminate()
        {

        }

        ~PlotContainer()
        {
            Terminate();
        }

    }
}
