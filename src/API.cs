/*
 * Turns sampled channel arrays from a baseline run and a test run into scaled traces for one point
 * machine type, and returns ten fault scores. Each GetScores_ method creates its own MainViewModel
 * and picks the machine by name. It builds and analyses a baseline Record and adds it to the view
 * model's RecordCollection, then does the same for the test data. It then calls SetBasetrace with
 * the baseline, and only after that asks each of the machine's faults for its confidence in the
 * test record. The GetStaticScores_ methods skip all of this and score a single clipped voltage
 * difference.
 */
namespace IxmeLia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using IxmeLia.Analysis.Assets;
    using IxmeLia.Controls;
    using IxmeLia.Analysis;

    public class API
    {
        /// <summary>
        /// S700K pipeline on three voltage and three current channels. Every input array must hold
        /// at least its stated number of samples, since the loops index it directly. base_length is
        /// an int but data_length is a double, and the loop runs while i &lt; data_length, so a
        /// fractional value such as 1000.5 also reads index 1000. Both runs pass through identical
        /// scaling and windowing, so their traces line up sample for sample.
        /// </summary>
        public static double[] GetScores_S700K(double[] base_i1, double[] base_i2, double[] base_i3, double[] base_v1, double[] base_v2, double[] base_v3, int base_length,
            double[] data_i1, double[] data_i2, double[] data_i3, double[] data_v1, double[] data_v2, double[] data_v3, double data_length, double sampletime)
        {

            // A fresh view model per call means records added by earlier calls are not in this
            // RecordCollection. Enumerable.First throws InvalidOperationException if
            // PointMachineCB holds no machine named "S700K".
            MainViewModel mvm = new MainViewModel();
            PointMachine pm = mvm.PointMachineCB.First(p => p.Name == "S700K");

            // These seven traces collect the baseline samples. The power trace holds a windowed
            // power average rather than a raw channel.
            Trace tracebase_V1 = new Trace("Voltage 1");
            Trace tracebase_V2 = new Trace("Voltage 2");
            Trace tracebase_V3 = new Trace("Voltage 3");
            Trace tracebase_I1 = new Trace("Current 1");
            Trace tracebase_I2 = new Trace("Current 2");
            Trace tracebase_I3 = new Trace("Current 3");
            Trace tracebase_Power = new Trace("3 phase power");

            // Nine scratch lists hold the scaled values for the whole run, because the smoothing
            // loop below needs samples on both sides of each index.
            List<double> power_buffer = new List<double>();
            List<double> power_buffer2 = new List<double>();
            List<double> power_buffer3 = new List<double>();
            List<double> uwi_buffer = new List<double>();
            List<double> vwi_buffer = new List<double>();
            List<double> wwi_buffer = new List<double>();
            List<double> uwv_buffer = new List<double>();
            List<double> vwv_buffer = new List<double>();
            List<double> wwv_buffer = new List<double>();
            // The record's basetrace and log callbacks are bound to this call's view model, so
            // anything the record reports goes to mvm.
            Record baserecord = new Record(DateTime.Now, pm, new BasetraceHandler(mvm.SetBasetrace), new LogHandler(mvm.AppendLog));

            for (int i = 0; i < base_length; i++)
            {
                // Voltages are scaled per channel: V1 and V2 by 100 (500/5), V3 by 150 (750/5).
                // For example, a raw 2.2 on V1 becomes 220.
                uwv_buffer.Add(base_v1[i] * 500 / 5);
                vwv_buffer.Add(base_v2[i] * 500 / 5);
                wwv_buffer.Add(base_v3[i] * 750 / 5);

                // Currents are scaled by 12.5 (50/4), with an extra gain and offset on I1 and an
                // offset on I3. A raw 1.0 on I1 gives (1.039 + 0.083) * 12.5 = 14.025, while the
                // same raw value on I2 gives 12.5.
                uwi_buffer.Add((base_i1[i] * 1.039 + 0.083) * 50 / 4);
                vwi_buffer.Add(base_i2[i] * 50 / 4);
                wwi_buffer.Add((base_i3[i] + 0.08) * 50 / 4);

                // Last() reads the values just added above, so each power entry is the product of
                // the same-index voltage and current for that phase.
                power_buffer.Add(uwv_buffer.Last() * uwi_buffer.Last());
                power_buffer2.Add(vwv_buffer.Last() * vwi_buffer.Last());
                power_buffer3.Add(wwv_buffer.Last() * wwi_buffer.Last());
            }




            //record part
            WaveformPosition position = WaveformPosition.None;
            // Indices start at 200 and stop 200 before the end because the averaging window
            // reaches 200 samples back and 199 ahead. The first and last 200 samples never reach
            // the traces, and with base_length of 400 or less no samples are added at all.
            for (int i = 200; i < base_length - 200; i++)
            {
                double retrival_avg_buffer = 0;
                double retrival_avg_buffer2 = 0;
                double retrival_avg_buffer3 = 0;
                // The window covers j from i-200 to i+199, which is exactly 400 samples per phase.
                for (int j = i - 200; j < i + 200; j++)
                {
                    retrival_avg_buffer += power_buffer[j];
                    retrival_avg_buffer2 += power_buffer2[j];
                    retrival_avg_buffer3 += power_buffer3[j];
                }
                // Summing the three phase totals and dividing by 400 gives the window mean of
                // total three-phase power. If each phase were a constant 100, each sum would be
                // 40000 and the result 120000 / 400 = 300.
                double retrival_avg = (retrival_avg_buffer + retrival_avg_buffer2 + retrival_avg_buffer3) / (200 * 2);
                // The power trace is fed first because its AddDataWithPositionCheck returns the
                // WaveformPosition for this sample. That position is then passed to every other
                // channel, so all traces tag index i the same way.
                position = tracebase_Power.LinkedWaveform.AddDataWithPositionCheck(retrival_avg, 50, 200);
                // Voltage and current traces receive the raw scaled sample at i, not a windowed
                // value; only the power trace is smoothed.
                tracebase_V1.LinkedWaveform.AddData(uwv_buffer[i], 200, position);
                tracebase_V2.LinkedWaveform.AddData(vwv_buffer[i], 200, position);
                tracebase_V3.LinkedWaveform.AddData(wwv_buffer[i], 200, position);
                tracebase_I1.LinkedWaveform.AddData(uwi_buffer[i], 200, position);
                tracebase_I2.LinkedWaveform.AddData(vwi_buffer[i], 200, position);
                tracebase_I3.LinkedWaveform.AddData(wwi_buffer[i], 200, position);
            }


            //add trace to baserecord
            baserecord.TraceCollection.Add(tracebase_V1);
            baserecord.TraceCollection.Add(tracebase_V2);
            baserecord.TraceCollection.Add(tracebase_V3);
            baserecord.TraceCollection.Add(tracebase_I1);
            baserecord.TraceCollection.Add(tracebase_I2);
            baserecord.TraceCollection.Add(tracebase_I3);
            baserecord.TraceCollection.Add(tracebase_Power);

            // Every trace is analysed against the machine before Populate runs.
            foreach (Trace trc in baserecord.TraceCollection)
            {
                trc.LinkedWaveform.Analyse(pm);
            }
            // Populate is given the power waveform as its reference, not any single voltage or
            // current.
            pm.Populate(baserecord, tracebase_Power.LinkedWaveform);
            //add record into record collection
            mvm.RecordCollection.Add(baserecord);





            //start analysing abnormal data !!!
            Trace tracedata_V1 = new Trace("Voltage 1");
            Trace tracedata_V2 = new Trace("Voltage 2");
            Trace tracedata_V3 = new Trace("Voltage 3");
            Trace tracedata_I1 = new Trace("Current 1");
            Trace tracedata_I2 = new Trace("Current 2");
            Trace tracedata_I3 = new Trace("Current 3");
            Trace tracedata_Power = new Trace("3 phase power");
            // The lists are replaced rather than reused. Otherwise test samples would be appended
            // after the baseline ones, and index i would still read baseline values.
            power_buffer = new List<double>();
            power_buffer2 = new List<double>();
            power_buffer3 = new List<double>();
            uwi_buffer = new List<double>();
            vwi_buffer = new List<double>();
            wwi_buffer = new List<double>();
            uwv_buffer = new List<double>();
            vwv_buffer = new List<double>();
            wwv_buffer = new List<double>();
            Record datarecord = new Record(DateTime.Now, pm, new BasetraceHandler(mvm.SetBasetrace), new LogHandler(mvm.AppendLog));
            // Same per-channel scaling as the baseline loop, applied to the test arrays.
            for (int i = 0; i < data_length; i++)
            {
                uwv_buffer.Add(data_v1[i] * 500 / 5);
                vwv_buffer.Add(data_v2[i] * 500 / 5);
                wwv_buffer.Add(data_v3[i] * 750 / 5);

                uwi_buffer.Add((data_i1[i] * 1.039 + 0.083) * 50 / 4);
                vwi_buffer.Add(data_i2[i] * 50 / 4);
                wwi_buffer.Add((data_i3[i] + 0.08) * 50 / 4);

                power_buffer.Add(uwv_buffer.Last() * uwi_buffer.Last());
                power_buffer2.Add(vwv_buffer.Last() * vwi_buffer.Last());
                power_buffer3.Add(wwv_buffer.Last() * wwi_buffer.Last());
            }
            //record part
            position = WaveformPosition.None;
            // The same 200-sample margins apply, so data_length must exceed 400 for the test
            // traces to receive any samples.
            for (int i = 200; i < data_length - 200; i++)
            {
                double retrival_avg_buffer = 0;
                double retrival_avg_buffer2 = 0;
                double retrival_avg_buffer3 = 0;
                for (int j = i - 200; j < i + 200; j++)
                {
                    retrival_avg_buffer += power_buffer[j];
                    retrival_avg_buffer2 += power_buffer2[j];
                    retrival_avg_buffer3 += power_buffer3[j];
                }
                double retrival_avg = (retrival_avg_buffer + retrival_avg_buffer2 + retrival_avg_buffer3) / (200 * 2);
                position = tracedata_Power.LinkedWaveform.AddDataWithPositionCheck(retrival_avg, 50, 200);
                tracedata_V1.LinkedWaveform.AddData(uwv_buffer[i], 200, position);
                tracedata_V2.LinkedWaveform.AddData(vwv_buffer[i], 200, position);
                tracedata_V3.LinkedWaveform.AddData(wwv_buffer[i], 200, position);
                tracedata_I1.LinkedWaveform.AddData(uwi_buffer[i], 200, position);
                tracedata_I2.LinkedWaveform.AddData(vwi_buffer[i], 200, position);
                tracedata_I3.LinkedWaveform.AddData(wwi_buffer[i], 200, position);
            }
            datarecord.TraceCollection.Add(tracedata_V1);
            datarecord.TraceCollection.Add(tracedata_V2);
            datarecord.TraceCollection.Add(tracedata_V3);
            datarecord.TraceCollection.Add(tracedata_I1);
            datarecord.TraceCollection.Add(tracedata_I2);
            datarecord.TraceCollection.Add(tracedata_I3);
            datarecord.TraceCollection.Add(tracedata_Power);

            foreach (Trace trc in datarecord.TraceCollection)
            {
                trc.LinkedWaveform.Analyse(pm);
            }
            // Populate runs on the test record with the same machine instance that was already
            // populated with the baseline.
            pm.Populate(datarecord, tracedata_Power.LinkedWaveform);
            //add record into record collection
            mvm.RecordCollection.Add(datarecord);
            // The baseline is set as basetrace only after both records are in RecordCollection and
            // before any fault confidence is read.
            mvm.SetBasetrace(baserecord);
            //return the confidence array
            double[] scores = new double[10];
            // The result always has ten slots. Fault i fills slot i with its confidence times 100,
            // faults past the tenth are not scored, and slots with no matching fault stay 0.
            for (int i = 0; i < 10; i++)
            {
                if (i < pm.Faults.Count)
                {
                    scores[i] = pm.Faults[i].FaultConfidence(datarecord) * 100;
                }
                else
                    scores[i] = 0;
            }
            return scores;
        }



        /// <summary>
        /// ZD6 variant with one voltage and one current channel. It keeps no buffers and no
        /// averaging window, so every sample from index 0 up to the length is added, including the
        /// edges that the three-phase methods drop.
        /// </summary>
        public static double[] GetScores_ZD6(double[] base_i1, double[] base_v1, int base_length,
            double[] data_i1, double[] data_v1, double data_length, double sampletime)
        {
            MainViewModel mvm = new MainViewModel();
            PointMachine pm = mvm.PointMachineCB.First(p => p.Name == "ZD6");

            Trace tracebase_V1 = new Trace("Voltage 1");
            Trace tracebase_I1 = new Trace("Current 1");

            Record baserecord = new Record(DateTime.Now, pm, new BasetraceHandler(mvm.SetBasetrace), new LogHandler(mvm.AppendLog));

            for (int i = 0; i < base_length; i++)
            {
                // Same V1 and I1 scaling as the S700K path, applied inline per sample.
                double v1 = base_v1[i] * 500 / 5;
                double i1 = (base_i1[i] * 1.039 + 0.083) * 50 / 4;


                // Here the current trace drives position detection, with 0.5 instead of 50 as the
                // second argument. Its returned position tags the voltage sample at the same
                // index.
                WaveformPosition position = tracebase_I1.LinkedWaveform.AddDataWithPositionCheck(i1, 0.5, 200);
                tracebase_V1.LinkedWaveform.AddData(v1, 200, position);
            }
            baserecord.TraceCollection.Add(tracebase_V1);
            baserecord.TraceCollection.Add(tracebase_I1);


            foreach (Trace trc in baserecord.TraceCollection)
            {
                trc.LinkedWaveform.Analyse(pm);
            }
            // Populate takes the current waveform here because this path builds no power trace.
            pm.Populate(baserecord, tracebase_I1.LinkedWaveform);
            mvm.RecordCollection.Add(baserecord);

            

            // Fresh traces and record for the test run; nothing from the baseline loop carries
            // over because each sample is scaled inline.
            Trace tracedata_V1 = new Trace("Voltage 1");
            Trace tracedata_I1 = new Trace("Current 1");
            Record datarecord = new Record(DateTime.Now, pm, new BasetraceHandler(mvm.SetBasetrace), new LogHandler(mvm.AppendLog));
            for (int i = 0; i < data_length; i++)
            {
                double v1 = data_v1[i] * 500 / 5;
                double i1 = (data_i1[i] * 1.039 + 0.083) * 50 / 4;

                WaveformPosition position = tracedata_I1.LinkedWaveform.AddDataWithPositionCheck(i1, 0.5, 200);
                tracedata_V1.LinkedWaveform.AddData(v1, 200, position);
            }
            datarecord.TraceCollection.Add(tracedata_V1);
            datarecord.TraceCollection.Add(tracedata_I1);


            foreach (Trace trc in datarecord.TraceCollection)
            {
                trc.LinkedWaveform.Analyse(pm);
            }
            pm.Populate(datarecord, tracedata_I1.LinkedWaveform);
            mvm.RecordCollection.Add(datarecord);
            // As in the other paths, basetrace is set after both records exist and before scoring.
            mvm.SetBasetrace(baserecord);
            //return the confidence array
            double[] scores = new double[10];
            // Ten slots are filled from pm.Faults in order, with zero wherever no fault exists.
            for (int i = 0; i < 10; i++)
            {
                if (i < pm.Faults.Count)
                {
                    scores[i] = pm.Faults[i].FaultConfidence(datarecord) * 100;
                }
                else
                    scores[i] = 0;
            }
            return scores;
        }


        /// <summary>
        /// ZYJ7 path: the S700K pipeline plus two pressure channels, which are scaled alongside the
        /// others and tagged with the power-derived position. The same length rules hold: every
        /// array needs at least the given length, and more than 400 samples are needed before any
        /// trace receives data.
        /// </summary>
        public static double[] GetScores_ZYJ7(double[] base_i1, double[] base_i2, double[] base_i3, double[] base_v1, double[] base_v2, double[] base_v3, double[] base_p1, double[] base_p2,int base_length,
            double[] data_i1, double[] data_i2, double[] data_i3, double[] data_v1, double[] data_v2, double[] data_v3, double[] data_p1, double[] data_p2, double data_length, double sampletime)
        {
            MainViewModel mvm = new MainViewModel();
            PointMachine pm = mvm.PointMachineCB.First(p => p.Name == "ZYJ7");


            Trace tracebase_V1 = new Trace("Voltage 1");
            Trace tracebase_V2 = new Trace("Voltage 2");
            Trace tracebase_V3 = new Trace("Voltage 3");
            Trace tracebase_I1 = new Trace("Current 1");
            Trace tracebase_I2 = new Trace("Current 2");
            Trace tracebase_I3 = new Trace("Current 3");
            Trace tracebase_Power = new Trace("3 phase power");
            // The pressure traces are the addition over the S700K path.
            Trace tracebase_Pres1 = new Trace("Pressure 1");
            Trace tracebase_Pres2 = new Trace("Pressure 2");

            List<double> power_buffer = new List<double>();
            List<double> power_buffer2 = new List<double>();
            List<double> power_buffer3 = new List<double>();
            List<double> uwi_buffer = new List<double>();
            List<double> vwi_buffer = new List<double>();
            List<double> wwi_buffer = new List<double>();
            List<double> uwv_buffer = new List<double>();
            List<double> vwv_buffer = new List<double>();
            List<double> wwv_buffer = new List<double>();
            List<double> pres1_buffer = new List<double>();
            List<double> pres2_buffer = new List<double>();

            Record baserecord = new Record(DateTime.Now, pm, new BasetraceHandler(mvm.SetBasetrace), new LogHandler(mvm.AppendLog));

            for (int i = 0; i < base_length; i++)
            {
                uwv_buffer.Add(base_v1[i] * 500 / 5);
                vwv_buffer.Add(base_v2[i] * 500 / 5);
                wwv_buffer.Add(base_v3[i] * 750 / 5);

                uwi_buffer.Add((base_i1[i] * 1.039 + 0.083) * 50 / 4);
                vwi_buffer.Add(base_i2[i] * 50 / 4);
                wwi_buffer.Add((base_i3[i] + 0.08) * 50 / 4);


                power_buffer.Add(uwv_buffer.Last() * uwi_buffer.Last());
                power_buffer2.Add(vwv_buffer.Last() * vwi_buffer.Last());
                power_buffer3.Add(wwv_buffer.Last() * wwi_buffer.Last());

                // Pressure readings are multiplied by 300 * 0.0689 = 20.67, so a raw 1.0 becomes
                // 20.67.
                pres1_buffer.Add(base_p1[i] * 300 * 0.0689);
                pres2_buffer.Add(base_p2[i] * 300 * 0.0689);
            }




            //record part
            WaveformPosition position = WaveformPosition.None;
            // Same 400-sample centred window as the S700K path. Pressure samples ride along at
            // index i without being averaged.
            for (int i = 200; i < base_length - 200; i++)
            {
                double retrival_avg_buffer = 0;
                double retrival_avg_buffer2 = 0;
                double retrival_avg_buffer3 = 0;
                for (int j = i - 200; j < i + 200; j++)
                {
                    retrival_avg_buffer += power_buffer[j];
                    retrival_avg_buffer2 += power_buffer2[j];
                    retrival_avg_buffer3 += power_buffer3[j];
                }
                double retrival_avg = (retrival_avg_buffer + retrival_avg_buffer2 + retrival_avg_buffer3) / (200 * 2);
                position = tracebase_Power.LinkedWaveform.AddDataWithPositionCheck(retrival_avg, 50, 200);
                tracebase_V1.LinkedWaveform.AddData(uwv_buffer[i], 200, position);
                tracebase_V2.LinkedWaveform.AddData(vwv_buffer[i], 200, position);
                tracebase_V3.LinkedWaveform.AddData(wwv_buffer[i], 200, position);
                tracebase_I1.LinkedWaveform.AddData(uwi_buffer[i], 200, position);
                tracebase_I2.LinkedWaveform.AddData(vwi_buffer[i], 200, position);
                tracebase_I3.LinkedWaveform.AddData(wwi_buffer[i], 200, position);
                tracebase_Pres1.LinkedWaveform.AddData(pres1_buffer[i], 200, position);
                tracebase_Pres2.LinkedWaveform.AddData(pres2_buffer[i], 200, position);
            }

            baserecord.TraceCollection.Add(tracebase_V1);
            baserecord.TraceCollection.Add(tracebase_V2);
            baserecord.TraceCollection.Add(tracebase_V3);
            baserecord.TraceCollection.Add(tracebase_I1);
            baserecord.TraceCollection.Add(tracebase_I2);
            baserecord.TraceCollection.Add(tracebase_I3);
            baserecord.TraceCollection.Add(tracebase_Pres1);
            baserecord.TraceCollection.Add(tracebase_Pres2);
            baserecord.TraceCollection.Add(tracebase_Power);

            foreach (Trace trc in baserecord.TraceCollection)
            {
                trc.LinkedWaveform.Analyse(pm);
            }
            // The power waveform is again the reference for Populate, even though pressure traces
            // are present.
            pm.Populate(baserecord, tracebase_Power.LinkedWaveform);
            mvm.RecordCollection.Add(baserecord);



            Trace tracedata_V1 = new Trace("Voltage 1");
            Trace tracedata_V2 = new Trace("Voltage 2");
            Trace tracedata_V3 = new Trace("Voltage 3");
            Trace tracedata_I1 = new Trace("Current 1");
            Trace tracedata_I2 = new Trace("Current 2");
            Trace tracedata_I3 = new Trace("Current 3");
            Trace tracedata_Power = new Trace("3 phase power");
            Trace tracedata_Pres1 = new Trace("Pressure 1");
            Trace tracedata_Pres2 = new Trace("Pressure 2");
            // Buffers are replaced so the test run's indices start at zero again.
            power_buffer = new List<double>();
            power_buffer2 = new List<double>();
            power_buffer3 = new List<double>();
            uwi_buffer = new List<double>();
            vwi_buffer = new List<double>();
            wwi_buffer = new List<double>();
            uwv_buffer = new List<double>();
            vwv_buffer = new List<double>();
            wwv_buffer = new List<double>();
            pres1_buffer = new List<double>();
            pres2_buffer = new List<double>();
            Record datarecord = new Record(DateTime.Now, pm, new BasetraceHandler(mvm.SetBasetrace), new LogHandler(mvm.AppendLog));

            for (int i = 0; i < data_length; i++)
            {
                uwv_buffer.Add(data_v1[i] * 500 / 5);
                vwv_buffer.Add(data_v2[i] * 500 / 5);
                wwv_buffer.Add(data_v3[i] * 750 / 5);

                uwi_buffer.Add((data_i1[i] * 1.039 + 0.083) * 50 / 4);
                vwi_buffer.Add(data_i2[i] * 50 / 4);
                wwi_buffer.Add((data_i3[i] + 0.08) * 50 / 4);

                power_buffer.Add(uwv_buffer.Last() * uwi_buffer.Last());
                power_buffer2.Add(vwv_buffer.Last() * vwi_buffer.Last());
                power_buffer3.Add(wwv_buffer.Last() * wwi_buffer.Last());

                pres1_buffer.Add(data_p1[i] * 300 * 0.0689);
                pres2_buffer.Add(data_p2[i] * 300 * 0.0689);

            }
            //record part
            position = WaveformPosition.None;
            // Test-run windowing and tagging, identical to the baseline loop above.
            for (int i = 200; i < data_length - 200; i++)
            {
                double retrival_avg_buffer = 0;
                double retrival_avg_buffer2 = 0;
                double retrival_avg_buffer3 = 0;
                for (int j = i - 200; j < i + 200; j++)
                {
                    retrival_avg_buffer += power_buffer[j];
                    retrival_avg_buffer2 += power_buffer2[j];
                    retrival_avg_buffer3 += power_buffer3[j];
                }
                double retrival_avg = (retrival_avg_buffer + retrival_avg_buffer2 + retrival_avg_buffer3) / (200 * 2);
                position = tracedata_Power.LinkedWaveform.AddDataWithPositionCheck(retrival_avg, 50, 200);
                tracedata_V1.LinkedWaveform.AddData(uwv_buffer[i], 200, position);
                tracedata_V2.LinkedWaveform.AddData(vwv_buffer[i], 200, position);
                tracedata_V3.LinkedWaveform.AddData(wwv_buffer[i], 200, position);
                tracedata_I1.LinkedWaveform.AddData(uwi_buffer[i], 200, position);
                tracedata_I2.LinkedWaveform.AddData(vwi_buffer[i], 200, position);
                tracedata_I3.LinkedWaveform.AddData(wwi_buffer[i], 200, position);
                tracedata_Pres1.LinkedWaveform.AddData(pres1_buffer[i], 200, position);
                tracedata_Pres2.LinkedWaveform.AddData(pres2_buffer[i], 200, position);
            }
            datarecord.TraceCollection.Add(tracedata_V1);
            datarecord.TraceCollection.Add(tracedata_V2);
            datarecord.TraceCollection.Add(tracedata_V3);
            datarecord.TraceCollection.Add(tracedata_I1);
            datarecord.TraceCollection.Add(tracedata_I2);
            datarecord.TraceCollection.Add(tracedata_I3);
            datarecord.TraceCollection.Add(tracedata_Pres1);
            datarecord.TraceCollection.Add(tracedata_Pres2);
            datarecord.TraceCollection.Add(tracedata_Power);

            foreach (Trace trc in datarecord.TraceCollection)
            {
                trc.LinkedWaveform.Analyse(pm);
            }

            pm.Populate(datarecord, tracedata_Power.LinkedWaveform);
            mvm.RecordCollection.Add(datarecord);
            // Basetrace is set last, after both records have been analysed, populated and stored.
            mvm.SetBasetrace(baserecord);
            //return the confidence array
            double[] scores = new double[10];
            // Scores are read from the test record only, ten slots with zeros past the machine's
            // fault count.
            for (int i = 0; i < 10; i++)
            {
                if (i < pm.Faults.Count)
                {
                    scores[i] = pm.Faults[i].FaultConfidence(datarecord) * 100;
                }
                else
                    scores[i] = 0;
            }
            return scores;
        }

        /// <summary>
        /// Static S700K score from single voltage readings: the change in V3 minus V1 between
        /// baseline and test, floored at 0. Slot 0 caps that change at 1 and scales it by 100, and
        /// slot 2 caps it at 10 and scales it by 10, so both top out at 100. Every other slot is 0.
        /// </summary>
        public static double[] GetStaticScores_S700K(double base_v1, double base_v2, double base_v3, double data_v1, double data_v2, double data_v3)
        {
            // Example: a baseline V3-V1 of 2 and a test V3-V1 of 2.4 give about 0.4, so the result
            // begins roughly 40, 0, 4. A change of 15 gives 100, 0, 100, and any drop gives all
            // zeros.
            double test_num = (data_v3 - data_v1) - (base_v3 - base_v1);
            test_num = test_num < 0 ? 0 : test_num;
            double test_num1 = test_num > 1 ? 1 : test_num;
            double test_num2 = test_num > 10 ? 10 : test_num;

            return new double[] { test_num1 * 100, 0, test_num2 * 10, 0, 0, 0, 0, 0, 0, 0 };
        }

        /// <summary>
        /// ZD6 static score: same clipping and slot layout, driven by the rise in V2 alone.
        /// </summary>
        public static double[] GetStaticScores_ZD6(double base_v1, double base_v2, double data_v1, double data_v2)
        {
            // For example, base_v2 of 5 and data_v2 of 8 give 3, so slot 0 is capped at 100 and
            // slot 2 is 30.
            double test_num = data_v2 - base_v2;
            test_num = test_num < 0 ? 0 : test_num;
            double test_num1 = test_num > 1 ? 1 : test_num;
            double test_num2 = test_num > 10 ? 10 : test_num;

            return new double[] { test_num1 * 100, 0, test_num2 * 10, 0, 0, 0, 0, 0, 0, 0 };
        }

        /// <summary>
        /// ZYJ7 static score: same clipping and layout, driven by the rise in V3 alone.
        /// </summary>
        public static double[] GetStaticScores_ZYJ7(double base_v1, double base_v2, double base_v3, double data_v1, double data_v2, double data_v3)
        {
            // A negative difference is floored to 0 on the next line, so a lower test V3 scores
            // zero in every slot.
            double test_num = data_v3 - base_v3;
            test_num = test_num < 0 ? 0 : test_num;
            double test_num1 = test_num > 1 ? 1 : test_num;
            double test_num2 = test_num > 10 ? 10 : test_num;

            return new double[] { test_num1 * 100, 0, test_num2 * 10, 0, 0, 0, 0, 0, 0, 0 };
        }
    }
}
