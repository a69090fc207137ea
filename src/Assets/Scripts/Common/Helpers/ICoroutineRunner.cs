/*
 * Starts Unity coroutines through one runner, which is set up with Init.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
	public interface ICoroutineRunner
	{
		void Init();
		Coroutine StartCoroutine(IEnumerator routine);
	}
}
