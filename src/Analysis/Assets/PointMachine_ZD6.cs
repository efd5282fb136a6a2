/*
 * Divides a ZD6 point machine's current waveform into the inrush, unlock, move and lock phases
 * stored on the record, and adds the ZD6 fault checks to the inherited Faults list. Most phase
 * boundaries come from point types and transitions. The move/lock split is different: it is first
 * placed two thirds of the way from the move start to the last point, then shifted to a nearby
 * trough. If a state's test is never met, the later phases are left without bounds by this method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxmeLia.Analysis.Features;
using IxmeLia.Analysis.Parameters;
using IxmeLia.Faults;

namespace IxmeLia.Analysis.Assets
{
	public class PointMachine_ZD6 : PointMachine
	{
		public override string Name => "ZD6";

        public PointMachine_ZD6(LogHandler log) : base(log)
        {
            Faults.Add(new ZD6_ActuatingFault(log));
            Faults.Add(new ZD6_EngageDifficult(log));
            Faults.Add(new ZD6_IndicatingFault(log));
            Faults.Add(new ZD6_Jam(log));
            Faults.Add(new ZD6_MotorFault(log));
            Faults.Add(new ZD6_MovementResistance(log));
            Faults.Add(new ZD6_PowerFault(log));
            Faults.Add(new ZD6_UnlockDifficult(log));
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
						// Unlock ends at its first trough, or, failing that, once the index passes
						// half of the Duration result; the point right after the inrush end is the
						// earliest one tested.
						if (wf.Points[i].Type == PointType.Trough || i > new Duration().Calculate(wf) / 2)
						{
							rec.Phases["unlock"].End = i;
							rec.Phases["move"].Start = i + 1;
							state = "move";
						}
						break;

					case "move":
						// Example: a move start of 10 and a last index of 100 give 10 + 90 * 2 / 3
						// = 70, computed with integer division.
						if (i == rec.Phases["move"].Start + (lastIndex - rec.Phases["move"].Start) * 2 / 3)
						{
							rec.Phases["move"].End = i;
							rec.Phases["lock"].Start = i + 1;
							// A trough within 30 points is used instead; the scan runs downward,
							// so the highest-index trough in the window wins, and neither index
							// i-30 nor the move start itself is checked.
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
						if (i == lastIndex)
							rec.Phases["lock"].End = i;
						break;
				}
			}
		}
	}
}
