namespace Shared.Util;

/// <summary>
/// Reads and writes number lists stored as comma-separated text, such as lanes and zones.
/// </summary>
public static class DelimitedListUtil
{
    /// <summary>
    /// Parses comma-separated whole numbers. Blank entries and entries that are not whole numbers
    /// are skipped; null gives an empty list.
    /// </summary>
    public static List<int> ParseCommaSeparatedInts(string? value, bool distinct, bool sort)
    {
        IEnumerable<int> numbers = (value ?? string.Empty)
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(s => int.TryParse(s, out var n) ? (int?)n : null)
            .Where(n => n.HasValue)
            .Select(n => n!.Value);

        if (distinct)
        {
            numbers = numbers.Distinct();
        }

        if (sort)
        {
            numbers = numbers.Order();
        }

        return numbers.ToList();
    }

    /// <summary>
    /// Writes runs of consecutive numbers as first-last, in the order given: 1,2,3,5,7,8 gives
    /// "1-3,5,7-8".
    /// </summary>
    public static string GroupToCommaSeparated(IEnumerable<int> values)
    {
        var list = values.ToList();
        var groups = new List<string>();

        for (int i = 0; i < list.Count; i++)
        {
            int first = list[i];
            while (i + 1 < list.Count && list[i + 1] == list[i] + 1)
            {
                i++;
            }

            groups.Add(first == list[i] ? $"{first}" : $"{first}-{list[i]}");
        }

        return string.Join(',', groups);
    }
}
