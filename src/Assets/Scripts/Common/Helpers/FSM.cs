/*
 * Generic state machine keyed by state and transition values. AddTransitions registers, for one
 * state, which transition leads to which target. Calling it again for the same state merges in the
 * new pairs, and a repeated transition replaces its old target. ChangeState looks the transition
 * up from the current state; on success it shifts current into previous, enters the target and
 * raises StateChanged, and otherwise it logs a warning and returns false with nothing changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
	public class FSM<TState, TTransition>
	{
		private readonly Dictionary<TState, Dictionary<TTransition, TState>> transitions = new Dictionary<TState, Dictionary<TTransition, TState>>();

		public event EventHandler<FSMStateChangedArgs<TState, TTransition>> StateChanged;

		public TState CurrentState { get; private set; }
		public TState PreviousState { get; private set; }

		public FSM(TState initialState)
		{
			CurrentState = initialState;
			// Previous equals the initial state until the first successful change.
			PreviousState = initialState;
		}

		public KeyValuePair<TTransition, TState> CreateTransition(TTransition transition, TState target)
		{
			return new KeyValuePair<TTransition, TState>(transition, target);
		}

		public void AddTransitions(TState state, KeyValuePair<TTransition, TState>[] stateTransitions)
		{
			Dictionary<TTransition, TState> map;
			if (!transitions.TryGetValue(state, out map))
			{
				transitions[state] = map = new Dictionary<TTransition, TState>();
			}
			foreach (var transition in stateTransitions)
			{
				map[transition.Key] = transition.Value;
			}
		}

		public bool ChangeState(TTransition transition)
		{
			Dictionary<TTransition, TState> map;
			TState target;
			if (!transitions.TryGetValue(CurrentState, out map) || !map.TryGetValue(transition, out target))
			{
				Debug.LogWarningFormat("FSM: no transition {0} from state {1}", transition, CurrentState);
				return false;
			}
			PreviousState = CurrentState;
			CurrentState = target;
			if (StateChanged != null)
			{
				StateChanged(this, new FSMStateChangedArgs<TState, TTransition>(PreviousState, CurrentState, transition));
			}
			return true;
		}
	}
}
