/*
 * Substring test with a chosen StringComparison. It returns false when the source is null or
 * empty, and otherwise uses IndexOf.
 */
using System;

namespace FSConnectorEntities
{
    public static class StringExtensions
    {
        public static bool Contains(this String source, String toCheck, StringComparison comp)
        {
            return !string.IsNullOrEmpty(source) && source.IndexOf(toCheck, comp) >= 0;
        }
    }
}
