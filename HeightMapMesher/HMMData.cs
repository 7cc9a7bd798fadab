using System.Xml.Serialization;

namespace HeightMapMesher
{
    /// <summary>
    /// Root of HMM_Settings.xml, read by MainWindow.LoadDefaultSettings.
    /// </summary>
    public class HMMData
    {
        [XmlElement("MapData", typeof(HMMDataMapData))]
        public object[] Items { get; set; }
    }

    public class HMMDataMapData
    {
        [XmlElement("TileSet")]
        public HMMDataMapDataTileSet[] TileSet { get; set; }
    }

    public class HMMDataMapDataTileSet
    {
        [XmlElement("Tile")]
        public HMMDataMapDataTileSetTile[] Tile { get; set; }
    }

    /// <summary>
    /// One map container, keyed by its column letters and row number as strings.
    /// </summary>
    public class HMMDataMapDataTileSetTile
    {
        [XmlAttribute]
        public string PositionX { get; set; }

        [XmlAttribute]
        public string PositionY { get; set; }

        [XmlAttribute]
        public string ContainerName { get; set; }
    }
}
