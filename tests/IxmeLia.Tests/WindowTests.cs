/*
 * Drives the window's jobs through a MainViewModel and recordings written to a temporary folder.
 * xUnit creates both for each test, and Dispose releases them afterwards. Load writes the lines,
 * then passes the file to ImportFiles.LoadTSV with the named machine and the view model's
 * SetBasetrace and AppendLog callbacks. Records loaded that way report to this view model. The
 * tests then check the log text, the records, basetrace scoring, plots and clearing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using IxmeLia.Controls;
using IxmeLia.Plots;
using IxmeLia.Tools;
using Xunit;
using Record = IxmeLia.Controls.Record;

namespace IxmeLia.Tests
{
    /// <summary>
    /// The window's jobs through the view model and the classes its bindings use.
    /// </summary>
    public class WindowTests : IDisposable
    {
        private readonly Recordings recordings = new Recordings();
        private readonly MainViewModel mvm = new MainViewModel();

        public void Dispose()
        {
            // Dispose runs after every test, so each test's view model is terminated and its
            // folder is deleted.
            mvm.Terminate();
            recordings.Dispose();
        }

        /// <summary>
        /// Loads one file as Load data does for each file chosen.
        /// </summary>
        private Record Load(string fileName, List<string> lines, string machine = "S700K")
        {
            // First throws if no machine has that name.
            var pointMachine = mvm.PointMachineCB.First(p => p.Name == machine);
            return ImportFiles.LoadTSV(recordings.Write(fileName, lines), pointMachine, mvm.SetBasetrace, mvm.AppendLog);
        }

        [Fact]
        public void LoadData_WithoutAMachineWarnsAndOpensNothing()
        {
            mvm.CmdLoadFiles.Execute(null);

            // Every log entry ends with "\n" and starts with its level in brackets.
            Assert.Equal("[WARNING] No point machine selected\n", mvm.LogText);
            Assert.Empty(mvm.RecordCollection);
        }

        [Fact]
        public void LoadTSV_ReadsARecordingIntoARecordWithTheMachinesTraces()
        {
            var lines = Recordings.Lines(1, "LR");
            var culture = CultureInfo.CurrentCulture;
            // The recording's "2.2" is built before the switch. Under de-DE, where the comma is
            // the decimal mark, the load must still read it as a number. The finally block
            // restores the culture even when loading throws, so later tests are not affected.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Record record;
            try
            {
                record = Load("P12-run3.tsv", lines, "ZD6");
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            Assert.Equal(new DateTime(2024, 5, 13, 12, 0, 0), record.TimeStamp);
            // The expected file name is the text before the hyphen, without the extension.
            Assert.Equal("P12", record.FileName);
            Assert.Equal("LR", record.Direction);
            Assert.Equal(new[] { "Voltage 1", "Current 1", "Displacement" }, record.TraceCollection.Select(t => t.SensorName));
            // The supply of 2.2 is expected to read as 220, checked to six decimal places.
            Assert.Equal(220, record.TraceByName("Voltage 1").LinkedWaveform.Data.Max(), 6);
            Assert.Contains("traces added 3\n", mvm.LogText);
        }

        [Fact]
        public void LoadTSV_LogsAndLeavesOutARowWithAWordOrTooFewColumns()
        {
            var clean = Load("P0.tsv", Recordings.Lines(1, "LR"));
            var lines = Recordings.Lines(1, "LR");
            // Index 10 is the eleventh line, the number the log reports. "volts" makes the row
            // unreadable.
            lines.Insert(10, "6\t0\t0\t0\t0\tvolts\t0\t0\t0\t0\t0");
            lines.Add("");

            var record = Load("P1.tsv", lines);

            Assert.Contains("'6\t0\t0\t0\t0\tvolts\t0\t0\t0\t0\t0' found on line 11", mvm.LogText);
            // The blank line added last is reported at its one-based number, lines.Count.
            Assert.Contains("'' found on line " + lines.Count, mvm.LogText);
            // The data must equal those of a clean load, so bad rows are left out rather than read
            // as zeros.
            Assert.Equal(clean.TraceCollection.Select(t => t.LinkedWaveform.Data.ToArray()).ToArray(), record.TraceCollection.Select(t => t.LinkedWaveform.Data.ToArray()).ToArray());
            Assert.True(record.CheckPhasesValid());
        }

        [Fact]
        public void LoadTSV_WithoutADateGivesNull()
        {
            var record = Load("P1.tsv", new List<string> { "Date\tunknown\t" });

            // An unreadable date yields no record and an error entry in the log.
            Assert.Null(record);
            Assert.StartsWith("[ERROR] ", mvm.LogText);
        }

        [Fact]
        public void SetBasetrace_FlagsTheRecordAndScoresTheOthers()
        {
            var healthy = Load("healthy.tsv", Recordings.Lines(1, "LR"));
            // The jammed recording is the movement stretched to twice its length.
            var jammed = Load("jammed.tsv", Recordings.Lines(2, "LR"));
            mvm.RecordCollection.Add(healthy);
            mvm.RecordCollection.Add(jammed);

            // The record's command calls the SetBasetrace it was loaded with, here the view
            // model's, and that scores the other records.
            healthy.CmdSetBasetrace.Execute(null);

            Assert.True(healthy.IsBasetrace);
            Assert.False(jammed.IsBasetrace);
            var lines = jammed.FaultConfidences.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // Each line is a share formatted as "P2" in the current culture, a tab, a space, then
            // the fault name. The top line must be 100% for Switch jammed.
            Assert.Equal(1.0.ToString("P2") + "\t Switch jammed", lines[0]);
            // Each of the machine's faults must appear exactly once, whatever the order.
            Assert.Equal(healthy.Machine.Faults.Select(f => f.Name).OrderBy(n => n), lines.Select(l => l.Split('\t')[1].Trim()).OrderBy(n => n));
        }

        [Fact]
        public void Plot_HoldsTheTracesSamplesAndRemovesItself()
        {
            var trace = Load("P1.tsv", Recordings.Lines(1, "LR")).TraceByName("3 phase power");
            var plot = new PlotContainer(trace);
            mvm.PlotCollection.Add(plot);

            // The plot's y values must be the trace's samples in order.
            Assert.Equal(trace.LinkedWaveform.Data, plot.ViewData.Select(p => p.yval));
            plot.RemovePlot.Execute(null);
            Assert.Empty(mvm.PlotCollection);
        }

        [Fact]
        public void ClearDataAndTheLogPanel()
        {
            mvm.RecordCollection.Add(new Record());
            mvm.CmdClearData.Execute(null);
            Assert.Empty(mvm.RecordCollection);

            mvm.AppendLog("cleared");
            mvm.ClearLog.Execute(null);
            // While UpdateLog is false, "dropped" must not reach the log. "cleared" is gone
            // already because ClearLog emptied it.
            mvm.UpdateLog = false;
            mvm.AppendLog("dropped");
            mvm.UpdateLog = true;
            var exception = new InvalidOperationException("broken");
            mvm.AppendLog(exception);
            mvm.AdvancedExceptions = true;
            // An exception is logged by its message alone until AdvancedExceptions is set. After
            // that, the full ToString text is logged.
            mvm.AppendLog(exception);

            Assert.Equal("[ERROR] broken\n[ERROR] " + exception + "\n", mvm.LogText);
        }
    }
}
