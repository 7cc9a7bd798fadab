/*
 * Reads a map XML file into IPItem objects and, separately, reads a name-to-colour table from a
 * config XML file. ExtractData sets IPType from the loaded document first, then uses it to build
 * the XPath that picks the archetype elements, so IPType keeps the value from the last file read.
 * A missing file yields an empty list, or leaves the lookup unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;

namespace IPExtractor
{
    public class IPExtractor
    {
        public string IPType{get; set;}

        public Dictionary<string, string> colourLookup = new Dictionary<string, string>();

        private void getIPType(XDocument doc)
        {
            // Takes the tag name of the first descendant under the first instancedData element;
            // First throws if either of these is absent.
            var names = doc.Root.Elements("instancedData").Select(e => e.Descendants().First().Name);
            IPType = names.First().ToString();
        }

        public List<IPItem> ExtractData(string imapPath)
        {
            if (File.Exists(imapPath))
            {
                XDocument doc = XDocument.Load(imapPath);
                
                getIPType(doc);   

                // Selects every child of every element named IPType anywhere in the file; each
                // child needs archetypeName and InstanceList descendants, or First throws when
                // ToList runs.
                var instancedDataArchetypes = doc.XPathSelectElements("//" + IPType+"/*")
                              .Select(item => new IPItem()
                              {
                                  archetype = item.Descendants("archetypeName").First().Value,
                                  batchAABB = item.Descendants("BatchAABB"),
                                  instanceList = item.Descendants("InstanceList").First().Descendants()
                              });

                return instancedDataArchetypes.ToList();
            }
            else
            {
               return new List<IPItem>();
            }
        }

        public void BuildDefinitionColorLookup(string ipConfigPath)
        {
            if (!File.Exists(ipConfigPath))
            {
                return;
            }
            XDocument doc = XDocument.Load(ipConfigPath);
            var definitions = doc.Descendants("Definition").Select(e => new
            {
                name = e.Attribute("Name").Value,
                colour = e.Descendants("Color").First().Attribute("Value").Value
            });

            foreach (var def in definitions.ToList())
            {
                // Indexer assignment means a repeated Name keeps its last colour, and entries from
                // earlier calls stay in the table.
                colourLookup[def.name] = def.colour;
            }
        }
    }
}
