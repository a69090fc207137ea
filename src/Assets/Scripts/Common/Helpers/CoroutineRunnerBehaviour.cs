/*
 * Empty behaviour that CoroutineRunner attaches to host its coroutines.
 */
namespace Assets.Scripts.Common.Helpers
{
	public class CoroutineRunnerBehaviour : StrangeBehaviour
	{ }
}
