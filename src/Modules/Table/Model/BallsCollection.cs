/*
 * Keeps an ordered list of ball controllers with no duplicates, and raises the added or removed
 * event only when the list actually changes.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class BallsCollection : IBallsCollection
	{
		public event System.Action<BallController> BallAdded;
		public event System.Action<BallController> BallRemoved;

		private List<BallController> balls;

		public BallsCollection ()
		{
			balls = new List<BallController> ();
		}

		public IEnumerable<BallController> Balls {
			get {
				// Returns the live list, so adding or removing a ball during an enumeration makes
				// that enumeration throw.
				return balls;
			}
		}

		public void AddBall (BallController ball)
		{
			// Adding a ball already present, or removing one that is absent, is a no-op with no
			// event.
			if (balls.Contains (ball) == false)
			{
				balls.Add (ball);

				if (BallAdded != null)
					BallAdded (ball);
			}
		}

		public void RemoveBall (BallController ball)
		{
			if (balls.Contains (ball) == true)
			{
				balls.Remove (ball);

				if (BallRemoved != null)
					BallRemoved (ball);
			}
		}
	}
}
