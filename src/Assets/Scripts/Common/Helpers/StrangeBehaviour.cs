/*
 * Shared base for this project's Strange views; it adds nothing to View.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Common.Helpers
{
	public class StrangeBehaviour : View
	{
	}
}
