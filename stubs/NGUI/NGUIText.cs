// Stand-in for NGUI's NGUIText: the markup handling the game uses.
using System.Text;

public static class NGUIText
{
    static readonly string[] Tags =
    {
        "[-]", "[b]", "[/b]", "[i]", "[/i]", "[u]", "[/u]", "[s]", "[/s]", "[sub]", "[/sub]", "[sup]", "[/sup]", "[c]", "[/c]", "[/url]",
    };

    // The text without NGUI's markup: colours [rrggbb], [rrggbbaa], [-], styles and [url=...].
    public static string StripSymbols(string text)
    {
        if (text == null) return null;
        StringBuilder sb = new StringBuilder(text.Length);
        int i = 0;
        while (i < text.Length)
        {
            int len = text[i] == '[' ? SymbolLength(text, i) : 0;
            if (len > 0)
            {
                i += len;
                continue;
            }
            sb.Append(text[i]);
            i++;
        }
        return sb.ToString();
    }

    static int SymbolLength(string text, int index)
    {
        foreach (string tag in Tags)
            if (string.CompareOrdinal(text, index, tag, 0, tag.Length) == 0) return tag.Length;
        if (string.CompareOrdinal(text, index, "[url=", 0, 5) == 0)
        {
            int close = text.IndexOf(']', index);
            return close > 0 ? close - index + 1 : 0;
        }
        foreach (int n in new[] { 6, 8 })
        {
            if (index + n + 1 >= text.Length || text[index + n + 1] != ']') continue;
            bool hex = true;
            for (int k = 1; k <= n && hex; k++) hex = System.Uri.IsHexDigit(text[index + k]);
            if (hex) return n + 2;
        }
        return 0;
    }
}
