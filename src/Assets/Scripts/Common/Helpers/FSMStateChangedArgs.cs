/*
 * Event data for a state change: the state left, the state entered, and the transition that caused
 * it.
 */
using System;

namespace Assets.Scripts.Common.Helpers
{
	public class FSMStateChangedArgs<TState, TTransition> : EventArgs
	{
		public TState PreviousState { get; private set; }
		public TState CurrentState { get; private set; }
		public TTransition Transition { get; private set; }

		public FSMStateChangedArgs(TState previousState, TState currentState, TTransition transition)
		{
			PreviousState = previousState;
			CurrentState = currentState;
			Transition = transition;
		}
	}
}
