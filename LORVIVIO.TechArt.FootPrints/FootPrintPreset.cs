/*
 * Holds one preset read from the settings file: range properties stay null and numbers stay zero
 * unless a Setting names them, and id is the preset's position in that file.
 */
namespace LORVIVIO.TechArt.FootPrints
{
    public class FootPrintPreset
    {
        public int id { get; set; }
        public string Name { get; set; }
        public DoubleMinMax StrideLength { get; set; }
        public DoubleMinMax StrideWidth { get; set; }

        public DoubleMinMax PrintWidth { get; set; }
        public DoubleMinMax PrintLength { get; set; }

        public int FeetCountIdx { get; set; }
        public double BackFootOffset { get; set; }

        public DoubleMinMax Random_PrintZ { get; set; }
        public DoubleMinMax PrintDivisions { get; set; }
        public DoubleMinMax PrintTaper { get; set; }
    }
}
