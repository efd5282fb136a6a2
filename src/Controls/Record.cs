/*
 * Holds one recorded point-machine operation for the UI, with its time stamp, direction, sensor
 * traces and named phases, and turns it into a ranked fault report. UpdateConfidences needs a base
 * trace record, complete phases and an LR or RL direction. Only then does it ask each of Machine's
 * faults for a confidence against this record and list them highest first in FaultConfidences.
 * CmdSetBasetrace passes the record to an injected handler. Terminate, which the finalizer also
 * runs, is forwarded to every trace.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using IxmeLia.Analysis;
using IxmeLia.Analysis.Assets;
using IxmeLia.Analysis.Features;
using IxmeLia.Faults;

namespace IxmeLia.Controls
{
    public class Record : ViewModelBase
    {
        private DateTime timeStamp;
        private string direction;
        private bool isBasetrace;
        private string faultConfidences;
        private readonly LogHandler Log;
        private readonly BasetraceHandler SetBasetrace;

        /// <summary>
        /// Phase windows keyed by name; the fault models index it with "move", "lock" or "unlock",
        /// and a missing key throws KeyNotFoundException. It is a plain field, so replacing it
        /// raises no change notification.
        /// </summary>
        public Dictionary<string, Phase> Phases;
        private PointMachine machine;

        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set
            {
                timeStamp = value;
                RaisePropertyChanged(() => TimeStamp);
            }
        }

        public string Direction
        {
            get { return direction; }
            set
            {
                direction = value;
                RaisePropertyChanged(() => Direction);
            }
        }

        public bool IsBasetrace
        {
            get { return isBasetrace; }
            set
            {
                isBasetrace = value;
                RaisePropertyChanged(() => IsBasetrace);
            }
        }

        public string FaultConfidences
        {
            get { return faultConfidences; }
            set
            {
                faultConfidences = value;
                RaisePropertyChanged(() => FaultConfidences);
            }
        }

        /// <summary>
        /// Confidences are listed only when all three checks pass; otherwise each failing check
        /// adds its own line. For example, valid phases with no base trace and direction "X" give
        /// two lines. Each listed line is the confidence in P2 format, a tab and the fault name, so
        /// 0.8734 prints as 87.34% (culture decides the spacing).
        /// </summary>
        public void UpdateConfidences()
        {
            var sb = new StringBuilder();
            if (MainViewModel.BasetraceRecord != null && CheckPhasesValid())
            {
                if (direction == "LR" || direction == "RL")
                {
                    // 根据模型计算概率

                    foreach (Fault f in Machine.Faults.OrderByDescending(f => f.FaultConfidence(this)).ToList())
                        sb.AppendLine(f.FaultConfidence(this).ToString("P2") + "\t " + f.Name);
                }
            }

            if (MainViewModel.BasetraceRecord == null)
                sb.AppendLine("No basetrace!");
            if (!CheckPhasesValid())
                sb.AppendLine("Invalid phases!");
            if (direction != "LR" && direction != "RL")
                sb.AppendLine("Invalid direction!");

            FaultConfidences = sb.ToString();
        }

        public PointMachine Machine
        {
            get { return machine; }
            set
            {
                machine = value;
                RaisePropertyChanged(() => Machine);
            }
        }

        #region Lazy-load
        private string fileName;
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; RaisePropertyChanged(() => FileName); }
        }
        #endregion

        public ObservableCollection<Trace> TraceCollection { get; set; }

        #region Commands
        public RelayCommand CmdSetBasetrace { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Marked as the constructor MvvmLight's SimpleIoc picks; it builds four placeholder
        /// traces, "sensor 0" to "sensor 3", and an S700K machine.
        /// </summary>
        [GalaSoft.MvvmLight.Ioc.PreferredConstructor]
        public Record()
        {
            TimeStamp = DateTime.Now;

            TraceCollection = new ObservableCollection<Trace>();
            Machine = new PointMachine_S700K(Log);
            for (int i = 0; i < 4; i++)
                TraceCollection.Add(new Trace("sensor " + i));
        }

        public Record(DateTime time, PointMachine pm, BasetraceHandler basetraceHandler, LogHandler logHandler)
        {
            TimeStamp = time;
            Log = logHandler;
            SetBasetrace = basetraceHandler;
            Machine = pm;

            TraceCollection = new ObservableCollection<Trace>();
            // Placeholder traces appear only at design time; at run time the collection starts
            // empty.
            if (IsInDesignMode)
            {
                for (var i = 0; i < 4; i++)
                    TraceCollection.Add(new Trace("sensor " + i));
            }


            Log.Invoke(time.ToLongDateString());
            Log.Invoke(time.ToLongTimeString());

            // The command logs first and then passes this record to the base-trace handler.
            CmdSetBasetrace = new RelayCommand(() =>
            {
                Log.Invoke("[CMD] Set as basetrace");
                Log.Invoke(TimeStamp);
                SetBasetrace(this);
            });
        }

        /// <summary>
        /// The match ignores case by lowering both sides; First throws if no trace matches, and a
        /// null name throws as well.
        /// </summary>
        public Trace TraceByName(string name)
        {
            return TraceCollection.First(p => p.SensorName.ToLower() == name.ToLower());
        }

        /// <summary>
        /// Returns false for null Phases, for any phase missing Start or End, and for an empty
        /// dictionary. For example, a single "move" phase with both ends set gives true.
        /// </summary>
        public bool CheckPhasesValid()
        {
            if (Phases == null)
                return false;

            foreach (Phase p in Phases.Values)
                if (!p.Start.HasValue || !p.End.HasValue)
                    return false;
            if (Phases.Count > 0)
                return true;
            return false;
        }
        #endregion

        public void Terminate()
        {
            foreach (Trace t in TraceCollection)
                t.Terminate();
        }

        #region Deconstructor (Finalizor)
        ~Record()
        {
            Terminate();
        }
        #endregion
    }
}
