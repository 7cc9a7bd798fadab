/*
 * Holds one archetype's XML fragments from IPExtractor and turns them on demand into numbers:
 * bounding-box corners from BatchAABB and per-instance positions from InstanceList. The stored
 * sequences are queries over the XML tree, so each getter walks the elements again on every call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace IPExtractor
{
    public class IPItem
    {
        public string archetype { get; set; }
        public IEnumerable<XElement> batchAABB { get; set; }
        public IEnumerable<XElement> instanceList { get; set; }

        public float[] GetBounds(string minOrMax)
        {
            float[] bounds = new float[3];
            

            // Any value other than "min" or "max" returns {0,0,0}; the float casts parse attribute
            // text with XML number rules and throw if an attribute is missing, and only the first
            // matching element across all BatchAABB elements is read.
            switch (minOrMax)
            {
                case "min":
                    var min = batchAABB.Descendants("min");
                    bounds[0] = (float)min.Attributes("x").First();
                    bounds[1] = (float)min.Attributes("y").First();
                    bounds[2] = (float)min.Attributes("z").First();
                    break;
                case "max":
                    var max = batchAABB.Descendants("max");
                    bounds[0] = (float)max.Attributes("x").First();
                    bounds[1] = (float)max.Attributes("y").First();
                    bounds[2] = (float)max.Attributes("z").First();
                    break;
            }

            return bounds;
        }

        public List<float[]> GetPropPositions()
        {
            List<float[]> output = new List<float[]>();
            var instMat = instanceList.Descendants("InstMat").Select(e => e.Value);
            foreach (var mat in instMat)
            {
                var matBits = mat.Split('\t');
                var pos = new float[3];
                // Each InstMat value is tab-separated, and items 3, 7 and 11 are the last of each
                // group of four, so "1 0 0 5 0 1 0 6 0 0 1 7" gives (5, 6, 7); fewer than twelve
                // items throws.
                pos[0] = Convert.ToSingle(matBits[3], CultureInfo.InvariantCulture);
                pos[1] = Convert.ToSingle(matBits[7], CultureInfo.InvariantCulture);
                pos[2] = Convert.ToSingle(matBits[11], CultureInfo.InvariantCulture);
                output.Add(pos);
            }
            return output;
        }

        public List<int[]> GetPositions()
        {
            List<int[]> output = new List<int[]>();
            var positions = instanceList.Descendants("Position").Select(e => e.Value);
            foreach (var pos in positions)
            {
                var posBits = pos.Split('\t');
                var position = new int[3];
                // Convert.ToInt32 uses the current culture and throws on text that is not a whole
                // number, such as "1.5".
                position[0] = Convert.ToInt32(posBits[0]);
                position[1] = Convert.ToInt32(posBits[1]);
                position[2] = Convert.ToInt32(posBits[2]);
                output.Add(position);
            }
            return output;
        }
    }
}
