using GalaSoft.MvvmLight.Threading;
using System.Windows;

namespace IxmeLia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Initializes the <see cref="App"/> class.
        /// Static constructor to set everything up
        /// </summary>
        static App()
        {
            // This must run on the UI thread before any DispatcherHelper call, and the static
            // constructor runs it first.
            DispatcherHelper.Initialize();
        }
    }
}
