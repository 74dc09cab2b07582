// Part of the SQL Server stand-in: rewrites the T-SQL that the shop program sends into PostgreSQL.
using System.Text.RegularExpressions;

static class Sql
{
    const RegexOptions I = RegexOptions.IgnoreCase;
    static readonly Regex Literal = new("N?'(?:[^']|'')*'");
    static readonly Regex Option = new(@"\bSET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF)\b\s*;?", I);

    // a batch cut into statements and "SET FMTONLY|NO_BROWSETABLE ON|OFF" parts, in order
    public static IEnumerable<string> SplitOptions(string batch)
    {
        int at = 0;
        foreach (Match m in Option.Matches(batch))
        {
            yield return batch[at..m.Index];
            yield return "SET " + m.Groups[1].Value.ToUpperInvariant() + " " + m.Groups[2].Value.ToUpperInvariant();
            at = m.Index + m.Length;
        }
        yield return batch[at..];
    }

    // statements separated by ';' or GO lines, comments dropped
    public static List<string> Split(string text)
    {
        var lits = new List<string>();
        text = Mask(text, lits);
        text = Regex.Replace(text, @"--[^\n]*|^\s*GO\s*$", "", RegexOptions.Multiline | I);
        return text.Split(';').Select(s => Restore(s, lits).Trim()).Where(s => s.Length > 0).ToList();
    }

    public static string Rewrite(string s)
    {
        var lits = new List<string>();
        s = Mask(s, lits);
        s = Regex.Replace(s, @"\[([^\]]*)\]", m => "\"" + m.Groups[1].Value.ToLowerInvariant() + "\"");
        s = Regex.Replace(s, @"\bconvert\s*\(\s*n?varchar\s*\(\s*(\d+)\s*\)\s*,\s*([^,()]+?)\s*,\s*120\s*\)", m =>
            m.Groups[2].Value.StartsWith('\u0001')
                ? $"left({m.Groups[2].Value}, {m.Groups[1].Value})"
                : $"left(to_char({m.Groups[2].Value}, 'YYYY-MM-DD HH24:MI:SS'), {m.Groups[1].Value})", I);
        s = Regex.Replace(s, @"\bisnull\s*\(", "coalesce(", I);
        s = Regex.Replace(s, @"\bgetdate\s*\(\s*\)", "localtimestamp(3)", I);
        s = Regex.Replace(s, @"\blen\s*\(", "length(", I);
        s = Regex.Replace(s, @"\blike\b", "ilike", I);
        s = Regex.Replace(s, @"\buniqueidentifier\b", "uuid", I);
        s = Regex.Replace(s, @"\bnvarchar\b", "varchar", I);
        s = Regex.Replace(s, @"\bdatetime\b", "timestamp", I);
        // TOP(n) / TOP n  ->  limit n at the end of the same select
        for (Match m; (m = Regex.Match(s, @"\btop\s*(?:\(\s*(\d+)\s*\)|(\d+)\b)", I)).Success;)
        {
            s = s.Remove(m.Index, m.Length);
            s = s.Insert(ScopeEnd(s, m.Index), " limit " + m.Groups[1].Value + m.Groups[2].Value + " ");
        }
        // outer apply (...) X  ->  left join lateral (...) X on true
        for (Match m; (m = Regex.Match(s, @"\bouter\s+apply\s*\(", I)).Success;)
        {
            s = s.Remove(m.Index, m.Length).Insert(m.Index, "left join lateral (");
            int end = ScopeEnd(s, m.Index + "left join lateral (".Length) + 1;
            end += Regex.Match(s[end..], @"^\s*(as\s+)?\w+", I).Length;
            s = s.Insert(end, " on true");
        }
        return Restore(s, lits);
    }

    // index of the ')' closing the group that holds position i (or the end of the text)
    static int ScopeEnd(string s, int i)
    {
        for (int depth = 0; i < s.Length; i++)
            if (s[i] == '(') depth++;
            else if (s[i] == ')' && depth-- == 0) return i;
        return s.Length;
    }

    // string literals out of the way of the rewriting as \u0001n\u0002, n their index in lits
    static string Mask(string s, List<string> lits) =>
        Literal.Replace(s, m => { lits.Add(m.Value); return "\u0001" + (lits.Count - 1) + "\u0002"; });

    static string Restore(string s, List<string> lits) =>
        Regex.Replace(s, "\u0001(\\d+)\u0002", m => lits[int.Parse(m.Groups[1].Value)]);
}
