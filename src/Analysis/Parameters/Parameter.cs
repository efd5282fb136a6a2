/*
 * Base for named measurements over a Waveform sample range; GetNewList builds one fresh instance
 * of each kind, ParamByName picks one by name ignoring case, and the two convenience Calculate
 * overloads turn a whole waveform or a Phase into the start and end passed to each subclass's
 * override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxmeLia.Analysis.Features;
using System.Windows;
using System.Windows.Controls;

namespace IxmeLia.Analysis.Parameters
{
    public abstract class Parameter
    {
        public abstract string Name { get; }

        public double WaveformValue { get; set; }

        public double SelectionValue { get; set; }

        /// <summary>
        /// Returns a list of all the available parameters.
        /// </summary>
        public static List<Parameter> GetNewList()
        {
            // Builds new instances on each call, so WaveformValue and SelectionValue stored in one
            // list never carry over into another.
            return new List<Parameter>
            { 
                new Mean(), 
                new Median(),
                new Variance(),
                new StandardDeviation(),
                new Noisiness(),
                new NoiseCount(),
                new NormalCount(),
                new Duration(),
                new Gradient(),
                new Area(),
                new Peak(),
                new BumpArea(),
                new BumpCount(),
                new BumpMean(),
            };
        }

        public static Parameter ParamByName(string name)
        {
            // Matching ignores case; an unknown name makes First throw InvalidOperationException,
            // and standard deviation must be requested as Stdev.
            return GetNewList().First(p => p.Name.ToLower() == name.ToLower());
        }

        public double Calculate(Waveform aw)
        {
            // Empty data returns 0 before any override runs, so overrides that index Data never
            // receive a whole-waveform call on an empty list.
            if (aw.Data.Count == 0)
                return 0;

            return Calculate(aw, 0, aw.Data.Count);
        }

        /// <summary>
        /// Returns 0 unless the phase has both a start and an end.
        /// </summary>
        public double Calculate(Waveform aw, Phase phase)
        {
            if (phase.Start.HasValue && phase.End.HasValue)
                return Calculate(aw, phase.Start.Value, phase.End.Value);

            return 0;
        }

        public abstract double Calculate(Waveform aw, int start, int end);
    }
}
