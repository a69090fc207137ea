using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
	public static class TutorialExtensions
	{
		public static T Inject<T>(this T obj, IInjector injector) //note: Made an extension because tutorial actions unlike commands are not singletons
		{
			injector.Inject(obj, false);
			return obj;
		}
	}
}
