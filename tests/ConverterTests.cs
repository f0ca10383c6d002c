/*
 * Unit tests pin the output of three value converters: month-and-year text, short date text in the
 * current culture, and a fill fraction computed from three values.
 */
using System;
using System.Globalization;
using Xunit;

namespace hpUIFramework.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void DateMonthConverterGivesEnglishMonthAndYear()
        {
            var converter = new DateMonthConverter();

            Assert.Equal("March 2026", converter.Convert(new DateTime(2026, 3, 14), typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Equal("December 2025", converter.Convert(new DateTime(2025, 12, 31), typeof(string), null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void MakeDatePrettyUsesCurrentCultureShortDate()
        {
            var saved = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                // Passes InvariantCulture but expects the en-US short date, so the result must
                // follow the current culture rather than the culture argument.
                Assert.Equal("3/14/2026", new MakeDatePretty().Convert(new DateTime(2026, 3, 14), typeof(string), null, CultureInfo.InvariantCulture));
            }
            finally
            {
                // Restores the culture even when the assertion fails, so later tests on this
                // thread see the original culture.
                CultureInfo.CurrentCulture = saved;
            }
        }

        [Fact]
        public void FillSliderConverterGivesFractionOfRange()
        {
            var converter = new FillSliderValueToGradientStopConverter();

            Assert.Equal(0.2, converter.Convert(new object[] { 30d, 20d, 70d }, typeof(double), null, CultureInfo.InvariantCulture));
            Assert.Null(converter.Convert(new object[] { 30d, null, 70d }, typeof(double), null, CultureInfo.InvariantCulture));
            // Boxed ints rather than doubles are expected to give 0, not 0.2.
            Assert.Equal(0d, converter.Convert(new object[] { 30, 20, 70 }, typeof(double), null, CultureInfo.InvariantCulture));
        }
    }
}
