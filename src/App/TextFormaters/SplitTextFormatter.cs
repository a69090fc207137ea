/*
 * Puts each word on its own line by turning every space into a newline.
 */
namespace Assets.Scripts.Billiards.App.TextFormaters
{
	public class SplitTextFormatter : ITextFormater
	{
		public string Format(string text)
		{
			return text.Replace(' ', '\n');
		}
	}
}
