/*
 * Code-behind for the main window. It keeps the message box scrolled to the newest line and
 * terminates the main view model on close. It also turns a sensor trace dragged onto a plot list
 * into a new PlotContainer.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using IxmeLia.Plots;
using System.Diagnostics;
using IxmeLia.Controls;

namespace IxmeLia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        private readonly Stopwatch stopwatch = new Stopwatch();
        
        public MainWindow()
        {
            InitializeComponent();
            stopwatch.Start();

            MessageText.TextChanged += (s, e) => MessageTextViewer.ScrollToEnd();
            Closing += (s, e) => ViewModelLocator.Cleanup();
        }

        private void Sensor_DragEnter(object sender, DragEventArgs e)
        {
            // Refuses drags whose data lacks the "SensorDrag" entry and drags that start on the same
            // element.
            if (!e.Data.GetDataPresent("SensorDrag") || sender == e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void Sensor_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("SensorDrag"))
            {
                var sensor = e.Data.GetData("SensorDrag") as Controls.Trace;
                var snd = sender as ListBox;

                // A drop is ignored unless the target ListBox is bound to a collection of
                // PlotContainer.
                if (snd?.ItemsSource is ObservableCollection<PlotContainer> target)
                    target.Add(new PlotContainer(sensor));
            }
        }
    }
}
