/*
 * Reads a string field, returning an empty string when the field is missing or is not a string.
 */
namespace Assets.Scripts.Common.Helpers
{
	public static class JSONUtils
	{
		public static string TryGetField(JSON data, string field)
		{
			return data.HasField(field) && data[field].IsString ? data[field].str : string.Empty;
		}
	}
}
