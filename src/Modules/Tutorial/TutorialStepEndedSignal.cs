/*
 * Strange signal whose dispatch passes one int value to its listeners.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
	public class TutorialStepEndedSignal : Signal<int>
	{

	}
}
