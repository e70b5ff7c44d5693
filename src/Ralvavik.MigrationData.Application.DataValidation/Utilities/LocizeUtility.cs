using System.Text.Json;

namespace Ralvavik.MigrationData.Utilities;

/// <summary>
///     Texts of the message keys, read from the language file that ships with the program (Locize/{language}.json).
/// </summary>
public static class LocizeUtility
{
    /// <summary>
    /// Empty until Initialize runs, so before that every text is returned unchanged.
    /// </summary>
    private static IReadOnlyDictionary<string, string> _texts = new Dictionary<string, string>();

    public static void Initialize(string language)
    {
        var path = Path.Combine(AppContext.BaseDirectory, "Locize", $"{language}.json");
        _texts = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))!;
    }

    /// <returns>the text of the key, or the text itself when it is no key</returns>
    public static string Locize(this string text)
    {
        return _texts.TryGetValue(text, out var localized) ? localized : text;
    }

    /// <returns>the text of the key with each {variable} filled in</returns>
    public static string Locize(this string key, IDictionary<string, string> keyValuePairs)
    {
        // Example: "File {name} skipped" with name = a.csv gives "File a.csv skipped".
        // Placeholders without a pair stay as they are.
        return keyValuePairs.Aggregate(key.Locize(), (text, pair) => text.Replace($"{{{pair.Key}}}", pair.Value));
    }
}
