/*
 * xUnit tests for DoubleMinMax. They check that values given as numbers or as text are rounded to
 * two places, that text parses the same under another culture, and that PropertyChanged fires only
 * when the rounded value actually changes.
 */
using System.Collections.Generic;
using System.Globalization;
using LORVIVIO.TechArt.FootPrints;
using Xunit;

namespace LORVIVIO.TechArt.Tests
{
    public class FootPrintsTests
    {
        [Fact]
        public void PairsRoundToTwoPlacesFromNumbersAndText()
        {
            DoubleMinMax fromNumbers = new DoubleMinMax(0.456, 1.234);
            Assert.Equal(0.46, fromNumbers.Min);
            Assert.Equal(1.23, fromNumbers.Max);

            DoubleMinMax fromText = new DoubleMinMax("0.5", "2.3456");
            Assert.Equal(0.5, fromText.Min);
            Assert.Equal(2.35, fromText.Max);

            // The settings file's dotted decimals read the same where the culture writes a comma.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The finally puts the previous culture back, so later tests on this thread run under
            // the culture they started with.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(2.35, new DoubleMinMax("0.5", "2.3456").Max);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AValueThatRoundsToTheSameRaisesNoSecondNotification()
        {
            DoubleMinMax pair = new DoubleMinMax();
            List<string> changed = new List<string>();
            pair.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            pair.Min = 0.456;
            // 0.461 rounds to 0.46, the value already held, so only the first Min set and the Max
            // set are expected to notify.
            pair.Min = 0.461;
            pair.Max = 2;

            Assert.Equal(new[] { "Min", "Max" }, changed);
        }
    }
}
