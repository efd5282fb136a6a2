using System;
using System.Collections.Generic;
using System.Linq;

namespace IxmeLia.Tests
{
    /// <summary>
    /// Lays out the raw samples of one point movement: idle, inrush, unlock, move, lock, idle.
    /// A current idles at -0.08, which scales to a current near 0, and the supply is on only while
    /// the machine moves; stretch lengthens the movement.
    /// </summary>
    internal static class Movement
    {
        public static double[] Current(int stretch)
        {
            var samples = new List<double>(Enumerable.Repeat(-0.08, 2000));
            // Inrush decays into unlock.
            for (var n = 0; n < 3000 * stretch; n++)
                samples.Add(0.3 + 0.6 * Math.Exp(-n / (400.0 * stretch)));
            samples.AddRange(Enumerable.Repeat(0.2, 6000 * stretch));
            samples.AddRange(Enumerable.Repeat(0.35, 2000 * stretch));
            samples.AddRange(Enumerable.Repeat(-0.08, 2000));
            return samples.ToArray();
        }

        public static double[] Supply(int stretch, double volts)
        {
            return Current(stretch).Select(i => i < 0 ? 0 : volts).ToArray();
        }
    }
}
