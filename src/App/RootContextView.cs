using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace Assets.Scripts.Billiards.App
{
	// Sits on the boot scene's root object and starts the app's context when it comes to life
	public class RootContextView : ContextView
	{
		void Awake()
		{
			context = new RootContext(this, ContextStartupFlags.MANUAL_MAPPING);
			context.Start();
		}
	}
}
