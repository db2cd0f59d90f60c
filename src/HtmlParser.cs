using System.Text.RegularExpressions;

/// <summary>
/// Tidies the dictionary's meaning markup (Resources/dictdata) before GameSambungKata.CleanMeaning
/// turns what is left into text: every line break becomes &lt;br/&gt; and the &lt;sup&gt; marks
/// stay, as CleanMeaning replaces those itself; every other tag (&lt;b&gt;, &lt;i&gt; ...) is dropped.
/// </summary>
public static class HtmlParser
{
	public static string Tidy(string html)
	{
		html = Regex.Replace(html, @"<br\s*/?>", "<br/>", RegexOptions.IgnoreCase);
		return Regex.Replace(html, @"<(?!br/>|/?sup>)[^>]*>", string.Empty);
	}
}
