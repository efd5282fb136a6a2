/*
 * Splits an S700K point machine's current waveform into four consecutive phases (inrush, unlock,
 * move and lock) and registers the fault checks used for this machine type. Populate walks the
 * points once while holding a string state. At each boundary it sets one phase's End to the
 * current index and the next phase's Start to one point later. The new state is first tested on
 * the following point, so no point is judged by two states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxmeLia.Analysis.Features;
using IxmeLia.Analysis.Parameters;
using IxmeLia.Faults;

namespace IxmeLia.Analysis.Assets
{
	public class PointMachine_S700K : PointMachine
	{
		public override string Name => "S700K";

		/// <summary>
		/// Each fault object is built with the same log handler that the base class receives.
		/// </summary>
		public PointMachine_S700K(LogHandler log) : base(log)
		{
			Faults.Add(new S700K_ActuatingFault(log));
			Faults.Add(new S700K_EngageDifficult(log));
			Faults.Add(new S700K_IndicatingFault(log));
			Faults.Add(new S700K_Jam(log));
			Faults.Add(new S700K_MotorFault(log));
			Faults.Add(new S700K_MovementResistance(log));
			Faults.Add(new S700K_PowerFault(log));
			Faults.Add(new S700K_UnlockDifficult(log));
		}

		public override void Populate(Controls.Record rec, Waveform wf)
		{
			// The dictionary is replaced on each call, so phases from an earlier waveform do not
			// carry over.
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
						// Inrush ends at the first point that follows a fall, is not followed by
						// another fall, and has a current below three quarters of the Peak result.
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
							// The nearest-window trough with the highest index after the move
							// start overrides the computed split.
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
