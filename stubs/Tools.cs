// Stand-in for the host's shared helper library: only the conversions WebPlugin calls.
namespace ToolsLibrary.util
{
	public class Tools
	{
		/// <summary>
		/// true for "true" in any case, false otherwise
		/// </summary>
		public static bool StrToBool(string _text)
		{
			return string.Equals(_text, "true", System.StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// the number, or 0 where the text is not one
		/// </summary>
		public static int StrToInt(string _text)
		{
			int result;
			int.TryParse(_text, out result);
			return result;
		}
	}
}
