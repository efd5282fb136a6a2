using System;
using System.Collections.Generic;
using System.IO;

namespace IxmeLia.Tests
{
    /// <summary>
    /// Writes recordings, as ImportFiles.LoadTSV reads them, to a temporary folder.
    /// </summary>
    internal sealed class Recordings : IDisposable
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        /// <summary>
        /// A movement: date, main engine current and direction, the column headings, then one row
        /// a sample with the supply in columns 1 to 3 and the currents in columns 4 to 6.
        /// </summary>
        public static List<string> Lines(int stretch, string direction)
        {
            var current = Movement.Current(stretch);
            var supply = Movement.Supply(stretch, 2.2);
            var lines = new List<string> { "Date\t2024/5/13\t12:00:00", "Current\t5", "Direction\t" + direction, "n\tv1\tv2\tv3\ti1\ti2\ti3\td\t-\tp1\tp2" };
            for (var n = 0; n < current.Length; n++)
                lines.Add(string.Join("\t", n, supply[n], supply[n], supply[n], current[n], current[n], current[n], 0, 0, 0, 0));
            return lines;
        }

        public string Write(string fileName, IEnumerable<string> lines)
        {
            var path = Path.Combine(folder, fileName);
            File.WriteAllLines(path, lines);
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }
    }
}
