/*
 * Succeeds once a fixed number of seconds, counted from OnStart, has passed.
 */
using UnityEngine;

namespace Renlavex
{
    namespace Actions
    {
        public class Wait : Subaction
        {
			private float duration, endTime;
			public override string Name { get { return "Wait"; } }
			public override int ArgumentCount { get { return 0; } }

			public Wait(float seconds) : base(new string[] { seconds.ToString()}) => duration = seconds;

			protected override void OnStart()
			{
				base.OnStart();

				float startTime = Time.time;
				// With a duration of 2 and a start time of 10, the step succeeds on the first
				// update at or after 12. A zero or negative duration succeeds on the first update.
				endTime = startTime + duration;
			}

            protected override void OnUpdate()
            {
				base.OnUpdate();
				// The Status check prevents a second Succeed on a step that has already ended.
				if (Time.time >= endTime && Status == Status.Running)
					Succeed();
			}
        }
    }
}
