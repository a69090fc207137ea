/*
 * Formats text by upper-casing it with the current culture's rules.
 */
namespace Assets.Scripts.Billiards.App.TextFormaters
{
	public class ToUpperFormater : ITextFormater
	{
		public string Format(string text)
		{
			return text.ToUpper();
		}
	}
}
