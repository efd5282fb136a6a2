/*
 * A user control that only loads its XAML layout and holds no logic of its own.
 */
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace IxmeLia.Plots
{
    /// <summary>
    /// Interaction logic for PlotControl.xaml
    /// </summary>
    public partial class PlotControl : UserControl
    {
        public PlotControl()
        {
            InitializeComponent();
        }
    }
}
