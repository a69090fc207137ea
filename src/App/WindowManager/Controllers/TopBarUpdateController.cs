/*
 * Base for views that refresh the top bar once on Start, after the base Start has run; subclasses
 * supply the update itself.
 */
using Assets.Scripts.Billiards.Modules;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.WindowManager.Controllers
{
	public abstract class TopBarUpdateController : StrangeBehaviour
	{
		[Inject]
		public UpdateTopBarStateSignal UpdateTopBarStateSignal { get; set; }

		protected override void Start()
		{
			base.Start();
			UpdateTopBar();
		}

		protected abstract void UpdateTopBar();
	}
}
