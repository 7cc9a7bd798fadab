/*
 * Tests for IPExtractor against sample files read from a data folder next to the test binaries.
 * They check the placement type, archetypes, bounds, integer positions and float prop positions
 * read from sample_imap.xml, an empty list for data/missing.xml, and the colour lookup built from
 * a definitions config.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IPExtractor;
using Xunit;

namespace LORVIVIO.TechArt.Tests
{
    public class IPExtractorTests
    {
        private static string Data(string name)
        {
            // BaseDirectory is the folder of the test binaries, so the data files have to sit
            // there with the build output rather than only in the source tree.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        [Fact]
        public void ReadsTheTypeItemsAndBounds()
        {
            IPExtractor.IPExtractor extractor = new IPExtractor.IPExtractor();

            List<IPItem> items = extractor.ExtractData(Data("sample_imap.xml"));

            Assert.Equal("InstancedPlacements", extractor.IPType);
            Assert.Equal(new[] { "prop_grass_01", "prop_rock_02" }, items.ConvertAll(i => i.archetype));
            Assert.Equal(new[] { -10.5f, -4f, 0f }, items[0].GetBounds("min"));
            Assert.Equal(new[] { 12f, 8.25f, 3f }, items[0].GetBounds("max"));
            Assert.Equal(new[] { 0f, 0f, 0f }, items[0].GetBounds("centre"));
        }

        [Fact]
        public void ReadsPositionsAndInstanceMatrixTranslations()
        {
            List<IPItem> items = new IPExtractor.IPExtractor().ExtractData(Data("sample_imap.xml"));

            // GetPositions yields int triples and GetPropPositions float triples. The first item
            // has two positions and no prop positions, and the second has a single prop
            // translation.
            Assert.Equal(new[] { new[] { 1, 2, 3 }, new[] { -4, 5, 0 } }, items[0].GetPositions());
            Assert.Empty(items[0].GetPropPositions());
            Assert.Equal(new[] { new[] { 7.5f, -2f, 0.25f } }, items[1].GetPropPositions());

            // The file's dotted decimals read the same where the culture writes a comma.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // GetPropPositions is called again after the switch, so any parsing that call does
            // runs under de-DE; finally restores the previous culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(new[] { new[] { 7.5f, -2f, 0.25f } }, items[1].GetPropPositions());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AMissingFileGivesAnEmptyList()
        {
            Assert.Empty(new IPExtractor.IPExtractor().ExtractData(Data("missing.xml")));
        }

        [Fact]
        public void ColourLookupKeepsTheLaterDefinitionAndAMissingConfigLeavesItEmpty()
        {
            IPExtractor.IPExtractor extractor = new IPExtractor.IPExtractor();
            // The config at data/missing.xml is loaded first to show that it leaves the lookup
            // empty instead of throwing; the same extractor is then reused for the real config.
            extractor.BuildDefinitionColorLookup(Data("missing.xml"));
            Assert.Empty(extractor.colourLookup);

            extractor.BuildDefinitionColorLookup(Data("definitions.xml"));
            Assert.Equal("0x33CC33", extractor.colourLookup["prop_grass_01"]);
            Assert.Equal("0x808080", extractor.colourLookup["prop_rock_02"]);
        }
    }
}
