using GalaSoft.MvvmLight.Ioc;
using IxmeLia.Controls;
using CommonServiceLocator;

namespace IxmeLia
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {

        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
            // Routes ServiceLocator.Current to SimpleIoc so MainVM resolves from the registrations
            // below.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<Record>();
            SimpleIoc.Default.Register<Trace>();
            
        }

        public static MainViewModel MainVM
        {
            get
            {
                // SimpleIoc hands back the same cached instance on every call, so the window
                // binding and Cleanup share one MainViewModel.
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }

        /// <summary>
        /// Gets the RecordVM property.
        /// </summary>
        public Record RecordVM
        {
            get
            {
                // Unlike MainVM, each read creates a fresh Record.
                return new Record();
            }
        }
        
        /// <summary>
        /// Gets the ItemVM property.
        /// </summary>
        public Trace ItemVM
        {
            get
            {
                return new Trace();
            }
        }

        
    
        public Plots.PlotContainer PlotVM
        {
            get
            {
                return new Plots.PlotContainer();
            }
        }

        /// <summary>
        /// Cleans up all the resources.
        /// </summary>
        public static void Cleanup()
        {
            // Runs from the main window's Closing handler.
            MainVM.Terminate();
        }
    }
}
