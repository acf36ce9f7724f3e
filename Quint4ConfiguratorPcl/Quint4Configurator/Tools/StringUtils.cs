/*
 * Extension method that upper-cases only the first character using the current culture, returning
 * null or empty input unchanged.
 */
using System.Text;

namespace Quint4Configurator.Tools
{
    internal static class StringUtils
    {
        public static string ToUpperFirst(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            var sb = new StringBuilder(text);
            sb[0] = char.ToUpper(sb[0]);
            return sb.ToString();
        }
    }
}
