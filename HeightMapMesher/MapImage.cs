namespace HeightMapMesher
{
    /// <summary>
    /// One source map listed by the Model; GetMapDataByName finds it by Name.
    /// </summary>
    public class MapImage
    {
        public string Name { get; set; }
        public string SourcePath { get; set; }
    }
}
