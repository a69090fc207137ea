/*
 * Lets parent components react after a vocabulary text setter changes its text.
 */
namespace Assets.Scripts.Billiards.App.Components
{
	public interface IAfterUpdateText
	{
		void AfterUpdateText();
	}
}
