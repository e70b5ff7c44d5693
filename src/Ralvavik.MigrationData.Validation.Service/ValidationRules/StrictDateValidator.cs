/*
 * Accepts only an exact date, or an exact date-time with an optional fraction and zone, parsed in
 * invariant culture.
 */
using System;
using System.Globalization;

namespace Ralvavik.MigrationData.Validation.Service.ValidationRules
{
    public static class StrictDateValidator
    {
        private static readonly string[] Formats = { "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK" };

        public static bool Validate(string value, out DateTimeOffset parsed)
        {
            // '2026-01-10' and '2026-02-01T09:00:00Z' parse, while '2026-13-01' and '31/01/2026'
            // fail. When no offset is given, the local offset is used.
            return DateTimeOffset.TryParseExact(value, Formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed);
        }

        public static string GetErrorMessage(string value)
        {
            return $"'{value}' is not a valid date, expected yyyy-MM-dd or yyyy-MM-ddTHH:mm:ss with an optional fraction and Z or offset.";
        }
    }
}
