// Stand-in for the maker's shared string extensions (namespace BFStringExceptions): Base64 of
// the UTF-8 bytes of a string, and back.

namespace BFStringExceptions
{
	public static class StringExtensions
	{
		public static string Base64Encode(this string text)
		{
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
			return System.Convert.ToBase64String(bytes);
		}

		// Throws System.FormatException when the text is not Base64.
		public static string Base64Decode(this string encoded)
		{
			byte[] bytes = System.Convert.FromBase64String(encoded);
			return System.Text.Encoding.UTF8.GetString(bytes);
		}
	}
}
