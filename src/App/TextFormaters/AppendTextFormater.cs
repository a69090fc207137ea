/*
 * Wraps text between a fixed prefix and a suffix built by string.Format from the stored values;
 * prefix "x", format "{0}%" and value 5 turn "a" into "xa5%".
 */
namespace Assets.Scripts.Billiards.App.TextFormaters
{
	public class AppendTextFormater : ITextFormater
	{
		private readonly string prefix;
		private readonly string suffixFormat;
		private readonly object[] values;

		public AppendTextFormater(string prefix, string suffixFormat, params object[] values)
		{
			this.prefix = prefix;
			this.suffixFormat = suffixFormat;
			this.values = values;
		}

		public string Format(string text)
		{
			return prefix + text + string.Format(suffixFormat, values);
		}
	}
}
