/*
 * Reports IsEnabled by reading InputEnabledModel.IsCueNextToBall on each access, so injection must
 * happen before the first read.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class RullerModel
	{
		public RullerModel ()
		{
		}

		[Inject]
		public InputEnabledModel InputEnabledModel { get;  set;}

		public bool IsEnabled
		{
			get
			{
				return InputEnabledModel.IsCueNextToBall;
			}
		}
	}
}
