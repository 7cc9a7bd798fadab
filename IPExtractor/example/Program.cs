/*
 * Reads the imap file named by the first argument and prints its placement type, then each item's
 * archetype, min and max bounds, integer positions and float prop positions. When a second
 * argument is given, BuildDefinitionColorLookup runs first, so archetype lines can carry a colour
 * from that config.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Prints the instanced placements of an imap file: IPExtractorExample imapPath [definitionsConfigPath]
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        IPExtractor.IPExtractor extractor = new IPExtractor.IPExtractor();
        if (args.Length > 1)
        {
            extractor.BuildDefinitionColorLookup(args[1]);
        }

        List<IPExtractor.IPItem> items = extractor.ExtractData(args[0]);
        Console.WriteLine("type " + extractor.IPType);
        foreach (IPExtractor.IPItem item in items)
        {
            string colour;
            // TryGetValue leaves colour null for an archetype with no entry, and the printed line
            // then drops the colour part.
            extractor.colourLookup.TryGetValue(item.archetype, out colour);
            Console.WriteLine(item.archetype + (colour == null ? "" : " colour " + colour));
            Console.WriteLine("  min " + string.Join(" ", item.GetBounds("min")) + "  max " + string.Join(" ", item.GetBounds("max")));
            foreach (int[] position in item.GetPositions())
            {
                Console.WriteLine("  position " + string.Join(" ", position));
            }
            foreach (float[] position in item.GetPropPositions())
            {
                Console.WriteLine("  prop position " + string.Join(" ", position));
            }
        }
    }
}
