/*
 * Exposes a settable flag for whether something accepts user input.
 */
namespace Assets.Scripts.Common.Helpers
{
	public interface IInteractable
	{
		bool Interactable { get; set; }
	}
}
