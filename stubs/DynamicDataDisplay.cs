// Stand-in for the DynamicDataDisplay chart library, which no registry here serves: it declares
// the namespaces that Trace and PlotControl name and the one data source that Trace creates.
using System.Collections.Generic;

namespace Microsoft.Research.DynamicDataDisplay
{
}

namespace Microsoft.Research.DynamicDataDisplay.Charts.Navigation
{
}

namespace Microsoft.Research.DynamicDataDisplay.PointMarkers
{
}

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    /// <summary>
    /// Keeps the points it is given as a chart's data.
    /// </summary>
    public class EnumerableDataSource<T>
    {
        public IEnumerable<T> Data { get; }

        public EnumerableDataSource(IEnumerable<T> data)
        {
            Data = data;
        }
    }
}
