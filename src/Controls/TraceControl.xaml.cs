/*
 * Code-behind for the trace view; its constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace IxmeLia.Controls
{
    /// <summary>
    ///     TraceControl.xaml 的交互逻辑
    /// </summary>
    public partial class TraceControl
    {
        public TraceControl()
        {
            InitializeComponent();
        }
    }
}
