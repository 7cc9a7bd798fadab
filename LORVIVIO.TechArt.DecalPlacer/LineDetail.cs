/*
 * Plain data holder for one line: preview path, shader type, u and v ranges, width, and
 * string-keyed texture entries.
 */
using System.Collections.Generic;

namespace LORVIVIO.TechArt.DecalPlacer
{
    public class LineDetail
    {
        public string PreviewPath;
        public string ShaderType;

        public float uMin, uMax, vMin, vMax;
        public float Width;

        public Dictionary<string, string> TextureDetail;
    }
}
