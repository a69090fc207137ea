/*
 * Contract for turning a piece of text into its displayed form.
 */
namespace Assets.Scripts.Billiards.App.TextFormaters
{
	public interface ITextFormater
	{
		string Format(string text);
	}
}
