/*
 * Deserializes the shipped HMM_Settings.xml from the configured tools root, collects every Tile's
 * PositionX/PositionY pair as a key, and requires a key for every column and row the lookup can
 * ask for.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using HeightMapMesher;
using LORVIVIO.Base.Configuration;
using Xunit;

namespace LORVIVIO.TechArt.Tests
{
    public class HeightMapMesherTests
    {
        // MainWindow's column letters; its lookup reads column x + 4 and row y + 5.
        private static readonly string[] Columns = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P",
            "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "AA", "AB", "AC", "AD", "AE", "AF" };

        // 28 columns, the most the lookup's letters allow, cover the default 24 as well.
        [Fact]
        public void ShippedSettingsHoldATileForEveryLookupKey()
        {
            string path = ConfigFactory.CreateConfig().ToolsRoot + "/wildwest/etc/config/maps/HMM_Settings.xml";
            HMMData data;
            using (XmlReader reader = XmlReader.Create(path))
            {
                data = (HMMData)new XmlSerializer(typeof(HMMData)).Deserialize(reader);
            }
            // Items holds the MapData elements typed as object, so the first one whose runtime
            // type is HMMDataMapData is taken; First throws if there is none.
            HMMDataMapData map = (HMMDataMapData)data.Items.First(e => e.GetType() == typeof(HMMDataMapData));
            HashSet<string> keys = new HashSet<string>(map.TileSet.SelectMany(t => t.Tile).Select(t => t.PositionX + "/" + t.PositionY));

            for (int x = 0; x < 28; x++)
            {
                for (int y = 0; y < 24; y++)
                {
                    // For example, x = 0 and y = 0 need key E/5, and x = 27 and y = 23 need AF/28,
                    // the last letter in Columns.
                    Assert.Contains(Columns[x + 4] + "/" + (y + 5), keys);
                }
            }
        }
    }
}
