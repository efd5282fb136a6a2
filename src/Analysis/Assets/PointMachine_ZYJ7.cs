/*
 * Registers the ZYJ7 fault checks, including an oil feed jam check not added for S700K or ZD6, and
 * splits a current waveform into inrush, unlock, move and lock phases on the record. Populate
 * visits each point once and moves through the states in that fixed order. It never steps back, so
 * later points cannot revise a boundary set in an earlier state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxmeLia.Analysis.Features;
using IxmeLia.Analysis.Parameters;
using IxmeLia.Faults;

namespace IxmeLia.Analysis.Assets
{
	public class PointMachine_ZYJ7 : PointMachine
	{
		public override string Name => "ZYJ7";

        public PointMachine_ZYJ7(LogHandler log) : base(log)
        {
            Faults.Add(new ZYJ7_ActuatingFault(log));
            Faults.Add(new ZYJ7_EngageDifficult(log));
            Faults.Add(new ZYJ7_IndicatingFault(log));
            Faults.Add(new ZYJ7_Jam(log));
            Faults.Add(new ZYJ7_MotorFault(log));
            Faults.Add(new ZYJ7_MovementResistance(log));
            Faults.Add(new ZYJ7_OilFeedJam(log));
            Faults.Add(new ZYJ7_PowerFault(log));
            Faults.Add(new ZYJ7_UnlockDifficult(log));
        }

        public override void Populate(Controls.Record rec, Waveform wf)
		{
			rec.Phases = new Dictionary<string, Phase>();
			rec.Phases.Add("inrush", new Phase());
			rec.Phases.Add("unlock", new Phase());
			rec.Phases.Add("move", new Phase());
			rec.Phases.Add("lock", new Phase());

			var state = "inrush";
			var lastIndex = wf.Points.Count - 1;

			for (int i = 0; i < wf.Points.Count; i++)
			{
				switch (state)
				{
					case "inrush":
						// Inrush Start is set only from point 0, and only when that point's next
						// transition is a rise; otherwise this method leaves it unset.
						if (i == 0 && wf.Points[i].NextTransition == TransitionType.Rise)
							rec.Phases["inrush"].Start = i;
						if (wf.Points[i].PreviousTransition == TransitionType.Fall && wf.Points[i].NextTransition != TransitionType.Fall && wf.Points[i].Current < new Peak().Calculate(wf) * 0.75)
						{
							rec.Phases["inrush"].End = i;
							rec.Phases["unlock"].Start = i + 1;
							state = "unlock";
						}
						break;

					case "unlock":
						if (wf.Points[i].Type == PointType.Trough || i > new Duration().Calculate(wf) / 2)
						{
							rec.Phases["unlock"].End = i;
							rec.Phases["move"].Start = i + 1;
							state = "move";
						}
						break;

					case "move":
						if (i == rec.Phases["move"].Start + (lastIndex - rec.Phases["move"].Start) * 2 / 3)
						{
							rec.Phases["move"].End = i;
							rec.Phases["lock"].Start = i + 1;
							// Searches 30 points either side within the move phase, highest index
							// first; the lower bound is exclusive.
							for (int j = Math.Min(i + 30, wf.Points.Count - 1); j > Math.Max(i - 30, rec.Phases["move"].Start.Value); j--)
							{
								if (wf.Points[j].Type == PointType.Trough)
								{
									rec.Phases["move"].End = j;
									rec.Phases["lock"].Start = j + 1;
									break;
								}
							}
							state = "lock";
						}
						break;

					case "lock":
						// Lock End is set only here, to the last point's index.
						if (i == lastIndex)
							rec.Phases["lock"].End = i;
						break;
				}
			}
		}
	}
}
