using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using IxmeLia.Analysis;
using IxmeLia.Analysis.Assets;
using IxmeLia.Controls;

namespace IxmeLia.Tools
{
    public class ImportFiles
    {
        public static Record LoadTSV(string filename, PointMachine pointMachine, BasetraceHandler SetBasetrace, LogHandler Log)
        {
            Record record = null;
            var direction = "";
            // Counts complete sample rows; once a row is finished, every sample list holds exactly
            // this many entries.
            var dataLength = 0;
            var fileInfo = new FileInfo(filename);

            try
            {
                using (var reader = new StreamReader(filename))
                {
                    string line;
                    // The file name up to its first dot, split on '-'. Only the first part is
                    // kept, so "A12-left.tsv" gives FileName "A12".
                    var name = fileInfo.Name.Split('.')[0].Split('-');

                    // One list per scaled column, plus three power lists built from them; all are
                    // indexed by the same row number.
                    var powerList1 = new List<double>();
                    var powerList2 = new List<double>();
                    var powerList3 = new List<double>();
                    var voltageList1 = new List<double>();
                    var voltageList2 = new List<double>();
                    var voltageList3 = new List<double>();
                    var currentList1 = new List<double>();
                    var currentList2 = new List<double>();
                    var currentList3 = new List<double>();
                    var displacementList = new List<double>();
                    var pressureList1 = new List<double>();
                    var pressureList2 = new List<double>();

                    // Traces are created for every machine type, but only those filled by the
                    // machine's case are attached to the record.
                    var voltage1 = new Trace("Voltage 1");
                    var voltage2 = new Trace("Voltage 2");
                    var voltage3 = new Trace("Voltage 3");
                    var current1 = new Trace("Current 1");
                    var current2 = new Trace("Current 2");
                    var current3 = new Trace("Current 3");
                    var power = new Trace("3 phase power");
                    var displacement = new Trace("Displacement");
                    var pressure1 = new Trace("Pressure 1");
                    var pressure2 = new Trace("Pressure 2");
                    WaveformPosition position;

                    // Counts every line read, including rows that are dropped, so the line number
                    // in a log entry matches the file.
                    var line_number = 0;
                    // Create blank record
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Column 0 is never read; header values and samples start at column 1.
                        var words = line.Split('\t');

                        // Info is only stored on the first 3 below code lines
                        line_number++;
                        switch (line_number)
                        {
                            case 1:
                                // Columns 1 and 2 are joined without a separator and must match
                                // "yyyy/M/dHH:mm:ss" as one string, whatever the current culture.
                                record = new Record(DateTime.ParseExact((words[1].Trim() + words[2].Trim()), "yyyy/M/dHH:mm:ss", CultureInfo.InvariantCulture), pointMachine, SetBasetrace, Log)
                                {
                                    FileName = name[0].Trim()
                                };

                                break;
                            case 2:
                                // The value must parse as a number; if it does not, the outer
                                // catch ends the import with only the header fields set.
                                var mainEngineCurrent = Convert.ToDouble(words[1], CultureInfo.InvariantCulture);
                                break;
                            case 3:
                                // For ZD6, only "RL" and "LR" decide which current and voltage
                                // columns are used.
                                direction = words[1];
                                record.Direction = direction;
                                continue;
                            default:
                                try
                                {
                                    // Voltages 1 and 2 scale by 100 per unit, voltage 3 by 150:
                                    // 0.2 becomes 20 and 30.
                                    voltageList1.Add(Convert.ToDouble(words[1], CultureInfo.InvariantCulture) * 500.0 / 5);
                                    voltageList2.Add(Convert.ToDouble(words[2], CultureInfo.InvariantCulture) * 500.0 / 5);
                                    voltageList3.Add(Convert.ToDouble(words[3], CultureInfo.InvariantCulture) * 750.0 / 5);
                                    // Current 1 becomes (i*1.039+0.083)*12.5, so 1.0 gives 14.025;
                                    // currents 2 and 3 use 12.5 with no gain or only the 0.080
                                    // offset.
                                    currentList1.Add(((Convert.ToDouble(words[4], CultureInfo.InvariantCulture) * 1.039) + 0.083) * 50.0 / 4);
                                    currentList2.Add((Convert.ToDouble(words[5], CultureInfo.InvariantCulture)) * 50.0 / 4);
                                    currentList3.Add((Convert.ToDouble(words[6], CultureInfo.InvariantCulture) + 0.080) * 50.0 / 4);
                                    // Per-phase power is the product of that row's scaled voltage
                                    // and current: 20 × 14.025 gives 280.5.
                                    powerList1.Add(voltageList1.Last() * currentList1.Last());
                                    powerList2.Add(voltageList2.Last() * currentList2.Last());
                                    powerList3.Add(voltageList3.Last() * currentList3.Last());
                                    // Displacement scales by 150 per unit, so 0.1 becomes 15.
                                    displacementList.Add(Convert.ToDouble(words[7], CultureInfo.InvariantCulture) * 1500.0 / 10);
                                    // Column 8 is not read. Pressures scale by 300*0.0689 = 20.67
                                    // per unit. Rows need at least 11 columns; a shorter row is
                                    // left out like one with a value that does not parse.
                                    pressureList1.Add(Convert.ToDouble(words[9], CultureInfo.InvariantCulture) * 300 * 0.0689);
                                    pressureList2.Add(Convert.ToDouble(words[10], CultureInfo.InvariantCulture) * 300 * 0.0689);
                                    // Counted once the whole row is read.
                                    dataLength++;
                                }
                                catch (Exception exception) when (exception is FormatException || exception is IndexOutOfRangeException)
                                {
                                    // The lists this row reached give their entry back, so every
                                    // list stays dataLength long and samples stay aligned.
                                    foreach (var list in new[] { voltageList1, voltageList2, voltageList3, currentList1, currentList2, currentList3, powerList1, powerList2, powerList3, displacementList, pressureList1, pressureList2 })
                                    {
                                        list.RemoveRange(dataLength, list.Count - dataLength);
                                    }
                                    Log($"Invalid input '{line}' found on line {line_number} when reading file {fileInfo.Name}\n" + exception);
                                }

                                break;
                            case 4:
                                break;
                        }
                    }

                    // Until a trace returns a position, the other traces are given None.
                    position = WaveformPosition.None;

                    // Fill the traces
                    for (var iter = 200; iter < dataLength - 200; iter++)
                    {
                        // The window covers powerList entries iter-200 through iter+199, which is
                        // 400 samples. iter runs from 200 to dataLength-201, so the window stays
                        // inside the lists, and the first and last 200 rows get no trace point.
                        // With 1000 rows each filled trace gets 600 points; with 400 rows or fewer
                        // it gets none.
                        double power_sum1 = 0;
                        double power_sum2 = 0;
                        double power_sum3 = 0;

                        for (int iter2 = iter - 200; iter2 < iter + 200; iter2++)
                        {
                            power_sum1 += powerList1[iter2];
                            power_sum2 += powerList2[iter2];
                            power_sum3 += powerList3[iter2];
                        }

                        // Average total three-phase power over the window: if each phase is a
                        // constant 100, the three sums are 40000 each and the result is 120000/400
                        // = 300.
                        double power_val = (power_sum1 + power_sum2 + power_sum3)/400;

                        // An unmatched point machine name adds nothing to any trace.
                        switch (pointMachine.Name)
                        {
                            case "S700K":
                                // The power trace is the one checked for position, and each other
                                // trace stores its sample at the same index under the position it
                                // returns. The second argument differs by machine: 50.0 here, .5
                                // for ZD6 and 5 for ZYJ7.
                                position = power.LinkedWaveform.AddDataWithPositionCheck(power_val, 50.0, 200);
                                voltage1.LinkedWaveform.AddData(voltageList1[iter], 200, position);
                                voltage2.LinkedWaveform.AddData(voltageList2[iter], 200, position);
                                voltage3.LinkedWaveform.AddData(voltageList3[iter], 200, position);
                                current1.LinkedWaveform.AddData(currentList1[iter], 200, position);
                                current2.LinkedWaveform.AddData(currentList2[iter], 200, position);
                                current3.LinkedWaveform.AddData(currentList3[iter], 200, position);
                                displacement.LinkedWaveform.AddData(displacementList[iter], 200, position);

                                break;
                            case "ZD6":
                                // ZD6 uses no power. "RL" reads current and voltage column 1, "LR"
                                // reads column 2, and both go into current1 and voltage1. For any
                                // other direction, position stays None and only displacement gets
                                // data.
                                if (direction == "RL")
                                {
                                    position = current1.LinkedWaveform.AddDataWithPositionCheck(currentList1[iter], .5, 200);
                                    voltage1.LinkedWaveform.AddData(voltageList1[iter], 200, position);
                                }
                                else if (direction == "LR")
                                {
                                    position = current1.LinkedWaveform.AddDataWithPositionCheck(currentList2[iter], .5, 200);
                                    voltage1.LinkedWaveform.AddData(voltageList2[iter], 200, position);
                                }
                                displacement.LinkedWaveform.AddData(displacementList[iter], 200, position);
                                break;
                            case "ZYJ7":
                                // Same as S700K apart from the check argument, with the two
                                // pressure traces added.
                                position = power.LinkedWaveform.AddDataWithPositionCheck(power_val, 5, 200);
                                voltage1.LinkedWaveform.AddData(voltageList1[iter], 200, position);
                                voltage2.LinkedWaveform.AddData(voltageList2[iter], 200, position);
                                voltage3.LinkedWaveform.AddData(voltageList3[iter], 200, position);
                                current1.LinkedWaveform.AddData(currentList1[iter], 200, position);
                                current2.LinkedWaveform.AddData(currentList2[iter], 200, position);
                                current3.LinkedWaveform.AddData(currentList3[iter], 200, position);
                                displacement.LinkedWaveform.AddData(displacementList[iter], 200, position);
                                pressure1.LinkedWaveform.AddData(pressureList1[iter], 200, position);
                                pressure2.LinkedWaveform.AddData(pressureList2[iter], 200, position);
                                break;
                            default:

                                break;
                        }
                    }

                    // Only the traces filled for this machine type are attached, in this order.
                    // Each is analysed, then Populate gets the trace that was checked for
                    // position: power for S700K and ZYJ7, current1 for ZD6.
                    switch (pointMachine.Name)
                    {
                        case "S700K":
                            record.TraceCollection.Add(voltage1);
                            record.TraceCollection.Add(voltage2);
                            record.TraceCollection.Add(voltage3);
                            record.TraceCollection.Add(current1);
                            record.TraceCollection.Add(current2);
                            record.TraceCollection.Add(current3);
                            record.TraceCollection.Add(power);
                            record.TraceCollection.Add(displacement);

                            foreach (var item in record.TraceCollection)
                            {
                                item.LinkedWaveform.Analyse(pointMachine);
                            }

                            pointMachine.Populate(record, power.LinkedWaveform);
                            Log("traces added " + record.TraceCollection.Count);
                            break;
                        case "ZD6":
                            record.TraceCollection.Add(voltage1);
                            record.TraceCollection.Add(current1);
                            record.TraceCollection.Add(displacement);

                            foreach (var item in record.TraceCollection)
                            {
                                item.LinkedWaveform.Analyse(pointMachine);
                            }

                            pointMachine.Populate(record, current1.LinkedWaveform);
                            Log("traces added " + record.TraceCollection.Count);
                            break;
                        case "ZYJ7":
                            record.TraceCollection.Add(voltage1);
                            record.TraceCollection.Add(voltage2);
                            record.TraceCollection.Add(voltage3);
                            record.TraceCollection.Add(current1);
                            record.TraceCollection.Add(current2);
                            record.TraceCollection.Add(current3);
                            record.TraceCollection.Add(power);
                            record.TraceCollection.Add(displacement);
                            record.TraceCollection.Add(pressure1);
                            record.TraceCollection.Add(pressure2);

                            foreach (var item in record.TraceCollection)
                            {
                                item.LinkedWaveform.Analyse(pointMachine);
                            }

                            pointMachine.Populate(record, power.LinkedWaveform);
                            Log("traces added " + record.TraceCollection.Count);
                            break;
                        // No traces are attached for an unmatched name, but confidences are still
                        // updated below.
                        default:
                            break;
                    }
                    // Runs once every trace is attached and every Populate call is done.
                    record.UpdateConfidences();
                }
            }
            catch (Exception exception)
            {
                // Header and other failures end here; earlier log entries stay and the
                // partly built record or null is returned.
                Log(exception);
            }

            return record;
        }
    }
}
