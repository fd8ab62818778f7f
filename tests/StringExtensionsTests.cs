/*
 * Tests a Contains overload that takes a StringComparison. It returns false for a null source, and
 * false for an empty search even when the source is also empty.
 */
using System;
using Xunit;

namespace FSConnectorEntities.Tests
{
    public class StringExtensionsTests
    {
        [Fact]
        public void Contains_HonoursTheComparisonAndRefusesNullOrEmpty()
        {
            Assert.True("PMDG 747-400".Contains("pmdg", StringComparison.OrdinalIgnoreCase));
            Assert.False("PMDG 747-400".Contains("pmdg", StringComparison.Ordinal));
            Assert.False(((string)null).Contains("PMDG", StringComparison.Ordinal));
            Assert.False("".Contains("", StringComparison.Ordinal));
        }
    }
}
