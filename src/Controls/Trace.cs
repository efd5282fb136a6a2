/*
 * View model for one sensor channel: its name, sensor type and trace type, each raising change
 * notification, plus the Waveform holding its samples. TimePoints exposes that waveform to
 * DynamicDataDisplay charts. Both constructors set Unknown types and a new Waveform, and they
 * differ only in the sensor name.
 */
using GalaSoft.MvvmLight;
using IxmeLia.Analysis;
using IxmeLia.Analysis.Features;
using IxmeLia.Analysis.Parameters;

using System;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;

namespace IxmeLia.Controls
{
    public class Trace : ViewModelBase
    {
        protected DateTime time;
        public Waveform LinkedWaveform { get; set; }

        /// <summary>
        /// Every read calls PopulatePoints first and wraps Points in a new EnumerableDataSource, so
        /// each binding refresh gets a separate source object.
        /// </summary>
        public EnumerableDataSource<Analysis.Features.Point> TimePoints
        {
            get
            {
                LinkedWaveform.PopulatePoints();
                return new EnumerableDataSource<Analysis.Features.Point>(LinkedWaveform.Points);
            }
        }

        #region Variables

        private string sensorName;

        public string SensorName
        {
            get { return sensorName; }
            set
            {
                sensorName = value;
                RaisePropertyChanged(() => SensorName);
            }
        }

        private SensorTypes sensorType;

        public SensorTypes SensorType
        {
            get { return sensorType; }
            set
            {
                sensorType = value;
                RaisePropertyChanged(() => SensorType);
            }
        }

        private TraceTypes traceType;

        public TraceTypes TraceType
        {
            get { return traceType; }
            set
            {
                traceType = value;
                RaisePropertyChanged(() => TraceType);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// SimpleIoc picks this parameterless form; the name stays "[sensor_name]" until it is set.
        /// </summary>
        [GalaSoft.MvvmLight.Ioc.PreferredConstructor]
        public Trace()
        {
            SensorName = "[sensor_name]";
            SensorType = SensorTypes.Unknown;
            TraceType = TraceTypes.Unknown;
            LinkedWaveform = new Waveform();
        }

        /// <summary>
        /// Record uses this form for its placeholder channels "sensor 0" to "sensor 3".
        /// </summary>
        public Trace(string sensor)
        {
            SensorName = sensor;
            SensorType = SensorTypes.Unknown;
            TraceType = TraceTypes.Unknown;
            LinkedWaveform = new Waveform();
        }

        #endregion

        public void Terminate()
        {
            
        }

        #region Deconstructor(Finalizor)

        ~Trace()
        {
            Terminate();
        }

        #endregion
    }
}
