/*
 * Runs one scoring call from the command line and prints the ten scores, each to two decimals and
 * followed by a tab and the name of the fault in that slot. The first argument picks the form.
 * "static" takes the machine name and then numbers. Otherwise the first argument is the machine
 * and two files follow, each read into columns by Columns and passed to the waveform scoring call
 * for that machine. A usage error or an unknown machine exits with 1, and success exits with 0.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using IxmeLia;

namespace ApiExample
{
    /// <summary>
    /// Calls IxmeLia's scoring entry points as another program would and prints the ten scores,
    /// each with the name of the machine's fault in that slot.
    /// </summary>
    internal static class Program
    {
        private const string Usage =
            "usage: ApiExample MACHINE BASEFILE NEWFILE\n" +
            "       ApiExample static MACHINE BASE_VOLTAGES... NEW_VOLTAGES...\n" +
            "MACHINE is S700K, ZD6 or ZYJ7.";

        private static int Main(string[] args)
        {
            // Neither form can name a machine and its data with fewer than three arguments.
            if (args.Length < 3)
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }

            var machine = args[0] == "static" ? args[1] : args[0];
            double[] scores;
            if (args[0] == "static")
            {
                // Invariant culture reads "2.2" the same in every locale. A word that is not a
                // number throws, and too few values throw when v is indexed. S700K and ZYJ7 use
                // six values, ZD6 uses four, and any further values are ignored.
                var v = args.Skip(2).Select(a => double.Parse(a, CultureInfo.InvariantCulture)).ToArray();
                switch (machine)
                {
                    case "S700K": scores = API.GetStaticScores_S700K(v[0], v[1], v[2], v[3], v[4], v[5]); break;
                    case "ZD6": scores = API.GetStaticScores_ZD6(v[0], v[1], v[2], v[3]); break;
                    case "ZYJ7": scores = API.GetStaticScores_ZYJ7(v[0], v[1], v[2], v[3], v[4], v[5]); break;
                    default: Console.Error.WriteLine(Usage); return 1;
                }
            }
            else
            {
                // ZD6 uses the first two columns of each file, S700K six and ZYJ7 eight, and any
                // further columns are ignored. Each sample count is the length of the first
                // column.
                double[][] b = Columns(args[1]), d = Columns(args[2]);
                switch (machine)
                {
                    case "S700K":
                        scores = API.GetScores_S700K(b[0], b[1], b[2], b[3], b[4], b[5], b[0].Length,
                            d[0], d[1], d[2], d[3], d[4], d[5], d[0].Length, 0.01);
                        break;
                    case "ZD6":
                        scores = API.GetScores_ZD6(b[0], b[1], b[0].Length, d[0], d[1], d[0].Length, 0.01);
                        break;
                    case "ZYJ7":
                        scores = API.GetScores_ZYJ7(b[0], b[1], b[2], b[3], b[4], b[5], b[6], b[7], b[0].Length,
                            d[0], d[1], d[2], d[3], d[4], d[5], d[6], d[7], d[0].Length, 0.01);
                        break;
                    default: Console.Error.WriteLine(Usage); return 1;
                }
            }

            // Slot i scores the machine's Faults[i]; slots past the list have no name.
            var faults = new MainViewModel().PointMachineCB.First(p => p.Name == machine).Faults;
            for (var i = 0; i < scores.Length; i++)
                Console.WriteLine(scores[i].ToString("0.00", CultureInfo.InvariantCulture) + "\t" + (i < faults.Count ? faults[i].Name : ""));
            return 0;
        }

        /// <summary>
        /// Reads one sample a line, whitespace-separated columns, and returns the columns.
        /// </summary>
        private static double[][] Columns(string path)
        {
            var rows = File.ReadLines(path)
                .Where(line => line.Trim().Length > 0)
                .Select(line => line.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries)
                    .Select(word => double.Parse(word, CultureInfo.InvariantCulture)).ToArray())
                .ToArray();
            // Turns rows into columns, so rows {1 2} and {3 4} give columns {1 3} and {2 4}. The
            // first row fixes the column count. A later row that is shorter throws, and a file
            // with no non-blank line throws at rows[0].
            return Enumerable.Range(0, rows[0].Length).Select(c => rows.Select(r => r[c]).ToArray()).ToArray();
        }
    }
}
