/*
 * Holds the state behind the decal placer window: it reads a preset XML to list feature and line
 * decals with small previews, filters and sorts them for display, and records new decals to write
 * back as XML. Setting XmlPath loads the feature name-to-preview map that AddFeatureObject needs,
 * and AddLineObjects reads the line decals from the same file. A save pass runs in order: Start
 * clears pending entries and sets the output folder, CreateFeaturePreviewImage or
 * CreateLinePreviewImage crop a texture region to a bmp and record it, AddTexture and
 * SetShaderType fill in line details, and CreateXML writes everything. Each written file goes
 * through P4 sync, add and edit commands run via cmd.exe.
 */
namespace LORVIVIO.TechArt.DecalPlacer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System.IO;
    using System.Collections.ObjectModel;
    using System.Windows.Media.Imaging;
    using System.Windows.Media;
    using System.Windows;
    using System.Diagnostics;
    using System.Globalization;
    using LORVIVIO.Editor;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using Point = System.Drawing.Point;

    public class MainVM : NotifyPropertyChangedBase
    {
        private Window m_Window = null;
        /// <summary>
        /// Maps each raw decal name from the XML's Features section to its preview image path.
        /// UpdateXmlDictionary fills it, and AddFeatureObject, ObjectNames and PreviewImages read
        /// it.
        /// </summary>
        private Dictionary<string, string> m_LoadedFromXMLFeaturePreviewPaths = null;
        /// <summary>
        /// Features recorded since the last Start, mapping each name to its saved bmp path.
        /// CreateXML writes these entries, and CanFeatureObjectBeAdded checks this map for
        /// duplicates.
        /// </summary>
        private Dictionary<string, string> m_ToBeSavedFeaturePreviewPaths = null;
        /// <summary>
        /// Lines recorded since the last Start, keyed by name. AddTexture and SetShaderType look
        /// entries up here, so CreateLinePreviewImage must already have run for that name.
        /// </summary>
        private Dictionary<string, LineDetail> m_ToBeSavedLineDetails = null;
        private string m_DefaultTargetSurfaceName = "Set Target Surface";
        /// <summary>
        /// Two-state toggle for the target surface button: 0 means no surface is shown yet, and 1
        /// means one is shown with the cancel hint.
        /// </summary>
        private int m_ButtonClick = 0;
        /// <summary>
        /// The full, unfiltered lists, in order of addition. The Filtered collections, which the
        /// window shows, are rebuilt from these.
        /// </summary>
        private List<LineObject> m_LineObjectList = null;
        private List<FeatureObject> m_FeatureObjectList = null;

        public ObservableCollection<FeatureObject> FilteredFeatureObjectList { get; set; }
        public ObservableCollection<LineObject> FilteredLineObjectList { get; set; }

        private string m_XmlPath = null;
        private int m_SelectedFeatureDecalIndex = 0;
        private int m_SelectedLineDecalIndex = 0;
        /// <summary>
        /// Position of the selected feature in the unfiltered list. This can differ from the
        /// selected row in the filtered, sorted view.
        /// </summary>
        public int FeatureDecalIndex { get; private set; }
        private bool m_IsTargetSurfaceSet = false;
        private string m_TargetSurfaceObjectName = null;
        private bool m_FollowTopology = false;
        private string m_FeatureFilterText = null;
        private string m_LineFilterText = null;
        private bool m_IsInMasterFile = false;

        /// <summary>
        /// Output folder set by Start, inside which the preview bmp paths are built.
        /// </summary>
        public string m_XmlSaveDirectory { get; set; }

        /// <summary>
        /// Feature names only, as raw XML names; line decals are not included.
        /// </summary>
        public string[] ObjectNames
        {
            get
            {
                return m_LoadedFromXMLFeaturePreviewPaths.Keys.ToArray();
            }
        }

        /// <summary>
        /// Feature preview paths come first, followed by the line preview paths.
        /// </summary>
        public string[] PreviewImages
        {
            get
            {
                List<string> previewImages = m_LoadedFromXMLFeaturePreviewPaths.Values.ToList();
                // Empty when the XML file is missing.
                List<string> previewLineImages = PreviewLineBitmapFromXML();
                previewImages.AddRange(previewLineImages);
                return previewImages.ToArray();
            }
        }

        public string XmlPath
        {
            get
            {
                return this.m_XmlPath;
            }

            set
            {
                this.SetProperty(ref this.m_XmlPath, value);
                // The feature map is reloaded after the new path is stored, because
                // UpdateXmlDictionary reads XmlPath.
                this.UpdateXmlDictionary();
            }
        }

        public int SelectedFeatureDecalIndex
        {
            private get
            {
                return this.m_SelectedFeatureDecalIndex;
            }

            set
            {
                this.SetProperty(ref this.m_SelectedFeatureDecalIndex, value);
                // Recomputes FeatureDecalIndex each time the selection changes; a value of -1
                // leaves it unchanged.
                this.UpdateFeatureDecalIndex();
            }
        }

        public int SelectedLineDecalIndex
        {
            get
            {
                return this.m_SelectedLineDecalIndex;
            }

            set
            {
                this.SetProperty(ref this.m_SelectedLineDecalIndex, value);
            }
        }

        public bool IsTargetSurfaceSet
        {
            get
            {
                return this.m_IsTargetSurfaceSet;
            }

            set
            {
                this.SetProperty(ref this.m_IsTargetSurfaceSet, value);
            }
        }

        public string TargetSurfaceObjectName
        {
            get
            {
                return this.m_TargetSurfaceObjectName;
            }

            set
            {
                this.SetProperty(ref this.m_TargetSurfaceObjectName, value);
            }
        }

        public bool FollowTopology
        {
            get
            {
                return this.m_FollowTopology;
            }

            set
            {
                this.SetProperty(ref this.m_FollowTopology, value);
            }
        }

        public string FeatureFilterText
        {
            get
            {
                return this.m_FeatureFilterText;
            }

            set
            {
                this.SetProperty(ref this.m_FeatureFilterText, value);
                this.FilterFeatures();
            }
        }

        public string LineFilterText
        {
            get
            {
                return this.m_LineFilterText;
            }

            set
            {
                this.SetProperty(ref this.m_LineFilterText, value);
                this.FilterLines();
            }
        }

        public bool IsInMasterFile
        {
            get
            {
                return this.m_IsInMasterFile;
            }

            set
            {
                this.SetProperty(ref this.m_IsInMasterFile, value);
                // Master-file mode shrinks the window to a strip 55 high, and leaving that mode
                // restores a height of 600. This relies on the window passed to the constructor.
                if (this.m_IsInMasterFile)
                {
                    m_Window.Height = 55;
                }
                else
                {
                    m_Window.Height = 600;
                }
            }
        }

        public MainVM(Window window)
        {
            this.m_LoadedFromXMLFeaturePreviewPaths = new Dictionary<string, string>();
            this.m_ToBeSavedFeaturePreviewPaths = new Dictionary<string, string>();
            this.m_ToBeSavedLineDetails = new Dictionary<string, LineDetail>();
            this.m_FeatureObjectList = new List<FeatureObject>();
            this.FilteredFeatureObjectList = new ObservableCollection<FeatureObject>();
            this.m_LineObjectList = new List<LineObject>();
            this.FilteredLineObjectList = new ObservableCollection<LineObject>();
            // Starts with the placeholder label, so the button prompts for a surface.
            this.m_TargetSurfaceObjectName = this.m_DefaultTargetSurfaceName;
            this.m_Window = window;
        }

        /// <summary>
        /// Alternates between two states. With no surface shown and a non-empty name, it shows the
        /// name with a cancel hint and returns true. Any other call clears IsTargetSurfaceSet,
        /// restores the placeholder and returns false. Example: two calls with "Rock" give true,
        /// then false.
        /// </summary>
        public bool UpdateTargetSurfaceButton(string newValue)
        {
            if (this.m_ButtonClick == 0 && newValue != "")
            {
                this.TargetSurfaceObjectName = newValue + "  (Click to cancel)";
                this.m_ButtonClick = 1;
                return true;
            }
            else
            {
                this.IsTargetSurfaceSet = false;
                this.TargetSurfaceObjectName = this.m_DefaultTargetSurfaceName;
                m_ButtonClick = 0;
                return false;
            }
        }

        /// <summary>
        /// Names that start with "line" or "skip", in any case, are refused without a message.
        /// Otherwise the raw name must be in the map loaded from XmlPath and its preview file must
        /// exist; if not, a message box explains and false is returned. On success the item goes
        /// into both lists under its readable name and stays unsorted until the next filter or
        /// SortLists.
        /// </summary>
        public bool AddFeatureObject(string objectName)
        {
            if (objectName.ToLower().StartsWith("line"))
            {
                return false;
            }

            if (objectName.ToLower().StartsWith("skip"))
            {
                return false;
            }

            if (this.m_LoadedFromXMLFeaturePreviewPaths.ContainsKey(objectName))
            {
                if (File.Exists(this.m_LoadedFromXMLFeaturePreviewPaths[objectName]))
                {
                    BitmapImage previewImage = this.CreateScaleBitmapImage(m_LoadedFromXMLFeaturePreviewPaths[objectName]);
                    string readableName = MakeStringReadable(objectName);
                    FeatureObject featureObject = new FeatureObject(readableName, previewImage);
                    m_FeatureObjectList.Add(featureObject);
                    FilteredFeatureObjectList.Add(featureObject);
                    return true;
                }
                else
                {
                    MessageBox.Show(String.Format("Preview image does not exist ({0})", objectName));
                    return false;
                }
            }
            else
            {
                MessageBox.Show(String.Format("{0} is not present in the XML file", objectName));
                return false;
            }
        }

        /// <summary>
        /// Appends one LineObject for each Decal under Lines, reading the same attributes and
        /// Material children that CreateXML writes. Earlier entries are kept, and a decal whose
        /// preview file is missing is reported and skipped. Does nothing if XmlPath names no
        /// existing file.
        /// </summary>
        public void AddLineObjects()
        {
            if (!File.Exists(this.XmlPath))
            {
                return;
            }

            XDocument document = XDocument.Load(XmlPath);
            IEnumerable<XElement> lines = document.Descendants("Lines");
            IEnumerable<XElement> decals = lines.Descendants("Decal");

            foreach (XElement decal in decals)
            {
                // A missing attribute throws here; float.Parse below reads the invariant decimals
                // that CreateXML writes, whatever the current culture.
                string name = decal.Attribute("Name").Value;
                string uMin = decal.Attribute("uMin").Value;
                string uMax = decal.Attribute("uMax").Value;
                string vMin = decal.Attribute("vMin").Value;
                string vMax = decal.Attribute("vMax").Value;
                string width = decal.Attribute("Width").Value;

                // Only the first PreviewImage and the first Material are read, and a decal without
                // them throws here.
                string previewPath = decal.Descendants("PreviewImage").ElementAt(0).Value;
                if (File.Exists(previewPath))
                {
                    BitmapImage previewImage = CreateScaleBitmapImage(previewPath);
                    string readableName = MakeStringReadable(name);

                    string shaderType = decal.Descendants("Material").ElementAt(0).Attribute("ShaderType").Value;
                    IEnumerable<XElement> shaders = decal.Descendants("Material").ElementAt(0).Elements();

                    LineObject lineObject = new LineObject(readableName, 
                        shaderType, 
                        previewImage, 
                        float.Parse(uMin, CultureInfo.InvariantCulture),
                        float.Parse(uMax, CultureInfo.InvariantCulture),
                        float.Parse(vMin, CultureInfo.InvariantCulture),
                        float.Parse(vMax, CultureInfo.InvariantCulture),
                        float.Parse(width, CultureInfo.InvariantCulture));

                    // Each Material child becomes a shader entry: the element name is the texture
                    // type and its text is the texture path.
                    foreach (XElement shader in shaders)
                    {
                        string shaderValue = shader.Name.LocalName;
                        string texturePath = shader.Value;

                        lineObject.AddShaders(shaderValue, texturePath);
                    }

                    this.m_LineObjectList.Add(lineObject);
                    this.FilteredLineObjectList.Add(lineObject);
                }
                else
                {
                    MessageBox.Show(String.Format("Preview image does not exist ({0})", previewPath));
                }
            }
        }

        /// <summary>
        /// Rebuilds the visible list from the full list. When there is filter text it keeps
        /// case-insensitive substring matches, and null or empty text keeps everything; the result
        /// is then sorted by name. Example: the filter "ro" keeps "Root Crack" and "Big Rock" and
        /// drops "Moss", giving "Big Rock", "Root Crack".
        /// </summary>
        private void FilterFeatures()
        {
            List<FeatureObject> filteredList = new List<FeatureObject>(this.m_FeatureObjectList);
            if (this.FeatureFilterText != null && this.FeatureFilterText != "")
            {
                filteredList = filteredList.Where(x => (x.Name.ToLower().Contains(this.FeatureFilterText.ToLower()))).ToList();
            }
            filteredList = filteredList.OrderBy(x => x.Name).ToList();
            // The bound collection is cleared and refilled rather than replaced, so the window
            // keeps the same instance it is bound to.
            this.FilteredFeatureObjectList.Clear();
            foreach (FeatureObject i in filteredList)
            {
                this.FilteredFeatureObjectList.Add(i);
            }
        }

        /// <summary>
        /// Maps the selected row of the filtered view back to the unfiltered list by matching the
        /// readable name. If two features share a name the first one wins, and a name that is not
        /// found gives -1. Example: full list [Moss, Big Rock] shown sorted as [Big Rock, Moss];
        /// selecting row 0 gives index 1.
        /// </summary>
        private void UpdateFeatureDecalIndex()
        {
            if (this.SelectedFeatureDecalIndex == -1)
            {
                return;
            }
            FeatureObject tempSelectedItem = this.FilteredFeatureObjectList[this.SelectedFeatureDecalIndex];
            this.FeatureDecalIndex = m_FeatureObjectList.FindIndex(x => (x.Name == tempSelectedItem.Name));
        }

        /// <summary>
        /// Same rebuild as FilterFeatures, applied to the line decals.
        /// </summary>
        private void FilterLines()
        {
            List<LineObject> filteredList = new List<LineObject>(this.m_LineObjectList);
            if (this.LineFilterText != null && this.LineFilterText != "")
            {
                filteredList = filteredList.Where(x => (x.Name.ToLower().Contains(this.LineFilterText.ToLower()))).ToList();
            }
            filteredList = filteredList.OrderBy(x => x.Name).ToList();
            this.FilteredLineObjectList.Clear();
            foreach (LineObject i in filteredList)
            {
                this.FilteredLineObjectList.Add(i);
            }
        }

        /// <summary>
        /// Resets the feature view to every feature, sorted, which drops any feature filter. The
        /// line view is re-sorted from its current contents, so a line filter stays in effect.
        /// </summary>
        public void SortLists()
        {
            List<FeatureObject> featureObjectList = new List<FeatureObject>(this.m_FeatureObjectList);
            featureObjectList = featureObjectList.OrderBy(x => x.Name).ToList();
            this.FilteredFeatureObjectList.Clear();
            foreach (FeatureObject i in featureObjectList)
            {
                this.FilteredFeatureObjectList.Add(i);
            }

            List<LineObject> lineObjectList = new List<LineObject>(this.FilteredLineObjectList);
            lineObjectList = lineObjectList.OrderBy(x => x.Name).ToList();
            this.FilteredLineObjectList.Clear();
            foreach (LineObject j in lineObjectList)
            {
                this.FilteredLineObjectList.Add(j);
            }
        }

        /// <summary>
        /// Replaces the feature map with the Decal entries under Features. A missing file returns
        /// before the clear, so the earlier entries remain. When a name repeats, the first path is
        /// kept.
        /// </summary>
        private void UpdateXmlDictionary()
        {
            if (!File.Exists(this.XmlPath))
            {
                return;
            }

            this.m_LoadedFromXMLFeaturePreviewPaths.Clear();

            XDocument document = XDocument.Load(XmlPath);
            IEnumerable<XElement> features = document.Descendants("Features");
            IEnumerable<XElement> decals = features.Descendants("Decal");

            foreach (XElement decal in decals)
            {
                string name = decal.Attribute("Name").Value;
                string previewPath = decal.Descendants("PreviewImage").ElementAt(0).Value;
                if (!this.m_LoadedFromXMLFeaturePreviewPaths.ContainsKey(name))
                {
                    this.m_LoadedFromXMLFeaturePreviewPaths.Add(name, previewPath);
                }
            }
        }

        /// <summary>
        /// Collects the preview path of every line Decal in document order, and returns an empty
        /// list when the file is absent.
        /// </summary>
        private List<string> PreviewLineBitmapFromXML()
        {
            if (!File.Exists(this.XmlPath))
            {
                return new List<string>();
            }

            XDocument document = XDocument.Load(XmlPath);

            List<string> previewImages = new List<string>();

            IEnumerable<XElement> features = document.Descendants("Lines");
            IEnumerable<XElement> decals = features.Descendants("Decal");

            foreach (XElement decal in decals)
            {
                string previewPath = decal.Descendants("PreviewImage").ElementAt(0).Value;
                previewImages.Add(previewPath);
            }
            return previewImages;
        }

        /// <summary>
        /// Decodes the image at 35 pixels high; with only the height set, the width follows the
        /// image's aspect ratio. The bytes are read up front so the file is not held open. The
        /// MemoryStream is left undisposed because, with the default cache option, the image reads
        /// from it.
        /// </summary>
        private BitmapImage CreateScaleBitmapImage(string bitmapPath)
        {
            byte[] bytes = File.ReadAllBytes(bitmapPath);
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(bytes);
            BitmapImage tempImage = new BitmapImage();
            tempImage.BeginInit();
            tempImage.StreamSource = memoryStream;
            tempImage.DecodePixelHeight = 35;
            tempImage.EndInit();
            return tempImage;
        }

        /// <summary>
        /// Example: "BIG_rock_crack" becomes "big rock crack" and then "Big Rock Crack". Lowering
        /// the case first matters because ToTitleCase leaves all-capital words unchanged.
        /// </summary>
        private string MakeStringReadable(string name)
        {
            string tempString = name.Replace('_', ' ');
            tempString = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(tempString.ToLower());

            return tempString;
        }

        /// <summary>
        /// Must run before any preview or CreateXML call in a save pass. It empties the pending
        /// features and lines and sets the folder for the bmp files, creating the folder if needed.
        /// </summary>
        public void Start(string xmlSaveDirectory)
        {
            this.m_ToBeSavedFeaturePreviewPaths.Clear();
            foreach(LineDetail i in this.m_ToBeSavedLineDetails.Values)
            {
                if(i.TextureDetail != null) i.TextureDetail.Clear();
            }
            this.m_ToBeSavedLineDetails.Clear();
            System.IO.Directory.CreateDirectory(xmlSaveDirectory);
            m_XmlSaveDirectory = xmlSaveDirectory;
        }

        /// <summary>
        /// Crops the UV rectangle from the diffuse texture, saves it as the object's name plus
        /// ".bmp" in the save folder, and records the path for CreateXML. Dictionary.Add throws if
        /// the name is already recorded, so callers check CanFeatureObjectBeAdded first.
        /// </summary>
        public void CreateFeaturePreviewImage(float maxX, float maxY, float minX, float minY, string objectName, string diffuseTexturePath)
        {
            Bitmap croppedImage = this.CropBitmap(maxX, maxY, minX, minY, diffuseTexturePath);
            string path = Path.Combine(m_XmlSaveDirectory, objectName + ".bmp");
            this.m_ToBeSavedFeaturePreviewPaths.Add(objectName, path);

            Process process = new System.Diagnostics.Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.Arguments = "/c P4 sync \"" + path + "\"";
            // Each command is waited for, so sync, add and edit run in order around the save below.
            process.Start();
            process.WaitForExit();

            // Sync can leave the local file read-only, and clearing the flag lets the save
            // overwrite it.
            if (File.Exists(path))
            {
                FileInfo fileInfo = new FileInfo(path);
                fileInfo.IsReadOnly = false;
            }
            croppedImage.Save(path, ImageFormat.Bmp);
            // Both add and edit are run on the saved bmp, so it ends up opened whether or not it
            // already existed in the depot.
            process.StartInfo.Arguments = "/c P4 add \"" + path + "\"";
            process.Start();
            process.WaitForExit();
            process.StartInfo.Arguments = "/c P4 edit \"" + path + "\"";
            process.Start();
            process.WaitForExit();
            process.Dispose();
            croppedImage.Dispose();
        }

        /// <summary>
        /// The longer UV extent marks the direction the line runs, and the other axis is widened to
        /// the full 0 to 1 range before cropping. Example: u 0.2 to 0.3 and v 0.1 to 0.9 give a
        /// crop of u 0.2 to 0.3 by v 0 to 1. The widened bounds are also the ones stored for
        /// CreateXML.
        /// </summary>
        public void CreateLinePreviewImage(float width, float uMax, float uMin, float vMax, float vMin, string objectName, string diffuseTexturePath)
        {
            if ((vMax - vMin) > (uMax - uMin))
            {
                vMin = 0;
                vMax = 1;
            }
            else
            {
                uMin = 0;
                uMax = 1;
            }

            Bitmap croppedImage = this.CropBitmap(uMax, vMax, uMin, vMin, diffuseTexturePath);
            string path = Path.Combine(m_XmlSaveDirectory, objectName + ".bmp");

            // Stored under the object name; SetShaderType and AddTexture fill in ShaderType and
            // TextureDetail later.
            LineDetail lineDetail = new LineDetail();
            lineDetail.uMax = uMax;
            lineDetail.uMin = uMin;
            lineDetail.vMax = vMax;
            lineDetail.vMin = vMin;
            lineDetail.Width = width;
            lineDetail.PreviewPath = path;
            this.m_ToBeSavedLineDetails.Add(objectName, lineDetail);
          
            Process process = new System.Diagnostics.Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.Arguments = "/c P4 sync \"" + path + "\"";
            process.Start();
            process.WaitForExit();

            if (File.Exists(path))
            {
                FileInfo fileInfo = new FileInfo(path);
                fileInfo.IsReadOnly = false;
            }
            croppedImage.Save(path, ImageFormat.Bmp);
            process.StartInfo.Arguments = "/c P4 add \"" + path + "\"";
            process.Start();
            process.WaitForExit();
            process.StartInfo.Arguments = "/c P4 edit \"" + path + "\"";
            process.Start();
            process.WaitForExit();
            process.Dispose();
            croppedImage.Dispose();
        }

        /// <summary>
        /// CreateLinePreviewImage must have run for this name first, or the lookup throws. The
        /// texture type becomes an XML element name in CreateXML, which is why spaces turn into
        /// underscores. Adding the same type twice throws.
        /// </summary>
        public void AddTexture(string objectName, string textureType, string texturePath)
        {
            LineDetail lineDetail = m_ToBeSavedLineDetails[objectName];
            if (lineDetail.TextureDetail == null)
            {
                lineDetail.TextureDetail = new Dictionary<string, string>();
            }
            textureType = textureType.Replace(' ', '_').Trim();
            lineDetail.TextureDetail.Add(textureType, texturePath);
        }

        /// <summary>
        /// This value becomes the Material's ShaderType attribute in CreateXML.
        /// </summary>
        public void SetShaderType(string objectName, string shaderType)
        {
            LineDetail lineDetail = m_ToBeSavedLineDetails[objectName];
            lineDetail.ShaderType = shaderType;
        }

        /// <summary>
        /// True while the name has not been recorded since the last Start.
        /// </summary>
        public bool CanFeatureObjectBeAdded(string objectName)
        {
            return (!this.m_ToBeSavedFeaturePreviewPaths.ContainsKey(objectName));
        }

        public bool CanLineObjectBeAdded(string objectName)
        {
            return (!this.m_ToBeSavedLineDetails.ContainsKey(objectName));
        }

        /// <summary>
        /// Writes one Decal per recorded feature under Features and one per recorded line under
        /// Lines, the same shape that UpdateXmlDictionary and AddLineObjects read back. Each line
        /// needs SetShaderType and at least one AddTexture call first, because its shader type and
        /// texture entries are read here.
        /// </summary>
        public void CreateXML(string savePath)
        {
            XElement decalPresets = new XElement("Decal_Presets");
            XDocument document = new XDocument(decalPresets);

            decalPresets.Add
            (
                new XElement("Features",
                    from feature in this.m_ToBeSavedFeaturePreviewPaths
                    select new XElement("Decal",
                        new XAttribute("Name", feature.Key),
                        new XElement("PreviewImage", feature.Value)
                    )
                )
            );

            XElement lines = new XElement("Lines");
            foreach (KeyValuePair<string, LineDetail> key in this.m_ToBeSavedLineDetails)
            {
                XElement decal = new XElement("Decal",
                    new XAttribute("Name", key.Key),
                    new XAttribute("uMin", key.Value.uMin),
                    new XAttribute("uMax", key.Value.uMax),
                    new XAttribute("vMin", key.Value.vMin),
                    new XAttribute("vMax", key.Value.vMax),
                    new XAttribute("Width", key.Value.Width),
                        new XElement("PreviewImage", key.Value.PreviewPath),
                        new XElement("Material",
                            new XAttribute("ShaderType", key.Value.ShaderType),
                            from material in key.Value.TextureDetail
                            select new XElement(material.Key, material.Value)
                        )
                    );
                lines.Add(decal);
            }
            decalPresets.Add(lines);

            Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "cmd.exe";
            // Syncing first means the edit opens the latest depot version before the save
            // overwrites it.
            process.StartInfo.Arguments = "/c P4 sync \"" + savePath + "\"";
            process.Start();
            process.WaitForExit();
            process.StartInfo.Arguments = "/c P4 edit \"" + savePath + "\"";
            process.Start();
            // The edit command has made the file writable before the save.
            process.WaitForExit();
            process.Dispose();
            document.Save(savePath);
        }

        /// <summary>
        /// Clamps u and v to 0..1 and scales them to pixels. It flips v because v grows upward
        /// while pixel rows grow downward, and halves round away from zero. Example: on a 512x256
        /// image, u 0.25 and v 0.75 give x 128 and y 64.
        /// </summary>
        private void ConvertUvSpaceToPixelSpace(PointF uvSpacePos, out Point pixelSpacePos, int width, int height)
        {
            float u = uvSpacePos.X;
            float v = uvSpacePos.Y;

            if (u > 1.0f)
                u = 1.0f;
            if (u < 0.0f)
                u = 0.0f;

            if (v > 1.0f)
                v = 1.0f;
            if (v < 0.0f)
                v = 0.0f;

            int x = (int)Math.Round(width * u, MidpointRounding.AwayFromZero);
            int y = (int)Math.Round(height * (1.0f - v), MidpointRounding.AwayFromZero);

            pixelSpacePos = new Point(x, y);
        }

        /// <summary>
        /// Copies the region between the two UV corners into a new bitmap, which the caller
        /// disposes. Example: on a 512x256 texture, max (0.5, 0.75) and min (0.25, 0.25) map to
        /// pixels (256, 64) and (128, 192), giving a 128x128 copy taken from (128, 64).
        /// </summary>
        private Bitmap CropBitmap(float maxX, float maxY, float minX, float minY, string diffuseTexturePath)
        {
            Bitmap originalImage = new Bitmap(diffuseTexturePath);
            int width = originalImage.Width;
            int height = originalImage.Height;

            PointF maxUvSpace = new PointF(maxX, maxY);
            PointF minUvSpace = new PointF(minX, minY);

            Point maxPixelSpace;
            ConvertUvSpaceToPixelSpace(maxUvSpace, out maxPixelSpace, width, height);

            Point minPixelSpace;
            ConvertUvSpaceToPixelSpace(minUvSpace, out minPixelSpace, width, height);

            // A zero extent on either axis makes the Bitmap constructor below throw.
            int newWidth = Math.Abs(maxPixelSpace.X - minPixelSpace.X);
            int newHeight = Math.Abs(maxPixelSpace.Y - minPixelSpace.Y);

            Bitmap newImage = new Bitmap(newWidth, newHeight);
            // The top edge comes from maxY, because the v flip puts the larger v at the smaller
            // pixel row.
            Rectangle sourceRectangle = new Rectangle(minPixelSpace.X, maxPixelSpace.Y, newWidth, newHeight);

            using (Graphics graphics = Graphics.FromImage(newImage))
            {
                graphics.DrawImage(originalImage, new Rectangle(0, 0, newWidth, newHeight), sourceRectangle, GraphicsUnit.Pixel);
            }

            // The source bitmap keeps its file locked until it is disposed, so it is released
            // here.
            originalImage.Dispose();

            return newImage;
        }
    }
}
