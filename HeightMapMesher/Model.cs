/*
 * Holds every setting of the height map mesher's user interface in one bindable object: source
 * image paths, canvas size and grid divisions, LOD levels, height scaling, world and map offsets,
 * output switches and output folders. Nearly every setter stores its value and then calls
 * OnPropertyChanged, so bound controls see the change. DivisionsX also writes through to the
 * application settings, and its field initializer reads from them. The constructor body runs after
 * the field initializers, so the tile sizes it derives use the canvas and division defaults. It
 * then seeds three MapImage entries, which GetMapDataByName finds by their Name.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Shapes;

namespace HeightMapMesher
{
    /// <summary>
    /// Model -- document model for the height map mesher.
    /// Encapsulates the data model.
    /// </summary>
    public partial class Model : INotifyPropertyChanged
    {
        #region Properties & Associated Member Data
        //Contains all of the image data
        private ObservableCollection<MapImage> _maps;

        /// <summary>
        /// Assigning a new collection raises no PropertyChanged, so bindings keep the old instance.
        /// Adding or removing items notifies through the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<MapImage> Maps
        {
            get { return _maps; }
            set { _maps = value; }
        }

        /// <summary>
        /// The setter accepts any Uri, including null, with no check. It then raises
        /// PropertyChanged with this property's name.
        /// </summary>
        public Uri ReferenceImagePath
        {
            get
            {
                return this.referenceImagePath;
            }
            set
            {
                this.referenceImagePath = value;
                OnPropertyChanged("ReferenceImagePath");
            }
        }

        public Uri HeightMapImagePath
        {
            get
            {
                return this.heightMapImagePath;
            }
            set
            {
                this.heightMapImagePath = value;
                OnPropertyChanged("HeightMapImagePath");
            }
        }

        private double uiTileSizeX;
        /// <summary>
        /// Width in canvas units of one grid cell, derived from CanvasWidth and DivisionsX.
        /// </summary>
        public double UITileSizeX
        {
            get
            {
                return uiTileSizeX;
            }
            set
            {
                // The value assigned is not used; the stored size is always recomputed from the
                // current CanvasWidth and DivisionsX. For example, 512 / 24 gives about 21.33.
                // Because a byte divided into a double is double division, a DivisionsX of 0
                // yields positive infinity instead of throwing. No change notification is raised
                // here.
                uiTileSizeX = CanvasWidth / DivisionsX;
            }
        }

        private double uiTileSizeY;
        public double UITileSizeY
        {
            get
            {
                return uiTileSizeY;
            }
            set
            {
                // Same derivation as the X size, using CanvasHeight and DivisionsY. With the
                // defaults 512 and 24 this gives about 21.33.
                uiTileSizeY = CanvasHeight / DivisionsY;
            }
        }        

        /// <summary>
        /// Changing the canvas size does not update UITileSizeX or UITileSizeY. Those are
        /// recomputed only when the tile size properties themselves are assigned.
        /// </summary>
        public double CanvasWidth
        {
            get
            {
                return this.canvasWidth;
            }
            set
            {
                this.canvasWidth = value;
                OnPropertyChanged("CanvasWidth");
            }
        }

        public double CanvasHeight
        {
            get
            {
                return this.canvasHeight;
            }
            set
            {
                this.canvasHeight = value;
                OnPropertyChanged("CanvasHeight");
            }
        }
        
        /// <summary>
        /// A byte, so the number of horizontal divisions is limited to 0 through 255.
        /// </summary>
        public byte DivisionsX
        {
            get
            {
                return this.divisionsX;
            }
            set
            {
                this.divisionsX = value;
                // Copies the value into the shared Settings.Default instance. The divisionsX field
                // initializer reads from there, so a Model created later in the same run starts
                // with this value.
                HeightMapMesher.Properties.Settings.Default.DivisionsX = value;
                OnPropertyChanged("DivisionsX");
            }
        }
        
        /// <summary>
        /// Unlike DivisionsX, this value is not written to the settings. Every new Model therefore
        /// starts from the field initializer's 24.
        /// </summary>
        public byte DivisionsY
        {
            get
            {
                return this.divisionsY;
            }
            set
            {
                this.divisionsY = value;
                OnPropertyChanged("DivisionsY");
            }
        }

        /// <summary>
        /// Both LOD values are bytes and start at 1 and 2 from their field initializers below.
        /// </summary>
        public byte LODLevel
        {
            get
            {
                return this.lodLevel;
            }
            set
            {
                this.lodLevel = value;
                OnPropertyChanged("LODLevel");
            }
        }
        
        public byte SubLODLevel
        {
            get
            {
                return this.subLODLevel;
            }
            set
            {
                this.subLODLevel = value;
                OnPropertyChanged("SubLODLevel");
            }
        }

        public float HeightMapStrength
        {
            get
            {
                return this.heightmapStrength;
            }
            set
            {
                this.heightmapStrength = value;
                OnPropertyChanged("HeightMapStrength");
            }
        }

        public float HeightMapPXScale
        {
            get
            {
                return this.heightMapPXScale;
            }
            set
            {
                this.heightMapPXScale = value;
                OnPropertyChanged("HeightMapPXScale");
            }
        }

        private float worldOriginX;
        public float WorldOriginX
        {
            get
            {
                return this.worldOriginX;
            }
            set
            {
                this.worldOriginX = value;
                OnPropertyChanged("WorldOriginX");
            }
        }

        private float worldOriginY;
        public float WorldOriginY
        {
            get
            {
                return this.worldOriginY;
            }
            set
            {
                this.worldOriginY = value;
                OnPropertyChanged("WorldOriginY");
            }
        }

        private float mapOffsetX;
        public float MapOffsetX
        {
            get
            {
                return this.mapOffsetX;
            }
            set
            {
                this.mapOffsetX = value;
                OnPropertyChanged("MapOffsetX");
            }
        }

        private float mapOffsetY;
        public float MapOffsetY
        {
            get
            {
                return this.mapOffsetY;
            }
            set
            {
                this.mapOffsetY = value;
                OnPropertyChanged("MapOffsetY");
            }
        }

        private float mapOffsetZ;
        public float MapOffsetZ
        {
            get
            {
                return this.mapOffsetZ;
            }
            set
            {
                this.mapOffsetZ = value;
                OnPropertyChanged("MapOffsetZ");
            }
        }

        private bool doHD;
        public bool DoHD
        {
            get
            {
                return this.doHD;
            }
            set
            {
                this.doHD = value;
                OnPropertyChanged("DoHD");
            }
        }
        
        private bool doObjs;
        public bool DoObjs
        {
            get
            {
                return this.doObjs;
            }
            set
            {
                this.doObjs = value;
                OnPropertyChanged("DoObjs");
            }
        }

        /// <summary>
        /// Starts at 100.0. The HD and LOD decimation amounts are stored and notified independently
        /// of their DoDecimate switches.
        /// </summary>
        private double decimateHDAmount = 100.0;
        public double DecimateHDAmount
        {
            get
            {
                return this.decimateHDAmount;
            }
            set
            {
                this.decimateHDAmount = value;
                OnPropertyChanged("DecimateHDAmount");
            }
        }

        private bool doDecimateHD;
        public bool DoDecimateHD
        {
            get
            {
                return this.doDecimateHD;
            }
            set
            {
                this.doDecimateHD = value;
                OnPropertyChanged("DoDecimateHD");
            }
        }

        private bool doLODs;
        public bool DoLODs
        {
            get
            {
                return this.doLODs;
            }
            set
            {
                this.doLODs = value;
                OnPropertyChanged("DoLODs");
            }
        }

        private double decimateLODAmount = 100.0;
        public double DecimateLODAmount
        {
            get
            {
                return this.decimateLODAmount;
            }
            set
            {
                this.decimateLODAmount = value;
                OnPropertyChanged("DecimateLODAmount");
            }
        }

        private bool doDecimateLOD;
        public bool DoDecimateLOD
        {
            get
            {
                return this.doDecimateLOD;
            }
            set
            {
                this.doDecimateLOD = value;
                OnPropertyChanged("DoDecimateLOD");
            }
        }

        private bool doLODObjs;
        public bool DoLODObjs
        {
            get
            {
                return this.doLODObjs;
            }
            set
            {
                this.doLODObjs = value;
                OnPropertyChanged("DoLODObjs");
            }
        }

        private bool doTextures;
        public bool DoTextures
        {
            get
            {
                return this.doTextures;
            }
            set
            {
                this.doTextures = value;
                OnPropertyChanged("DoTextures");
            }
        }

        /// <summary>
        /// The default includes the leading dot, so any replacement value needs to keep that form
        /// if it is appended to file names.
        /// </summary>
        private string defaultTextureExtension = ".tif";
        public string DefaultTextureExtension
        {
            get
            {
                return this.defaultTextureExtension;
            }
            set
            {
                this.defaultTextureExtension = value;
                OnPropertyChanged("DefaultTextureExtension");
            }
        }

        private bool doOverwriteTextures;
        public bool DoOverwriteTextures
        {
            get
            {
                return this.doOverwriteTextures;
            }
            set
            {
                this.doOverwriteTextures = value;
                OnPropertyChanged("DoOverwriteTextures");
            }
        }

        private bool doMaterials;
        public bool DoMaterials
        {
            get
            {
                return this.doMaterials;
            }
            set
            {
                this.doMaterials = value;
                OnPropertyChanged("DoMaterials");
            }
        }

        private bool doMaterialIDProjection;
        public bool DoMaterialIDProjection
        {
            get
            {
                return this.doMaterialIDProjection;
            }
            set
            {
                this.doMaterialIDProjection = value;
                OnPropertyChanged("DoMaterialIDProjection");
            }
        }

        private bool doMaterialIDBlending;
        public bool DoMaterialIDBlending
        {
            get
            {
                return this.doMaterialIDBlending;
            }
            set
            {
                this.doMaterialIDBlending = value;
                OnPropertyChanged("DoMaterialIDBlending");
            }
        }

        private bool materialIDPath;
        public bool MaterialIDPath
        {
            get
            {
                return this.materialIDPath;
            }
            set
            {
                this.materialIDPath = value;
                OnPropertyChanged("MaterialIDPath");
            }
        }

        private bool doCollision;
        public bool DoCollision
        {
            get
            {
                return this.doCollision;
            }
            set
            {
                this.doCollision = value;
                OnPropertyChanged("DoCollision");
            }
        }

        private bool doContainers;
        public bool DoContainers
        {
            get
            {
                return this.doContainers;
            }
            set
            {
                this.doContainers = value;
                OnPropertyChanged("DoContainers");
            }
        }

        private bool doOverWriteContainerContents;
        public bool DoOverWriteContainerContents
        {
            get
            {
                return this.doOverWriteContainerContents;
            }
            set
            {
                this.doOverWriteContainerContents = value;
                OnPropertyChanged("DoOverWriteContainerContents");
            }
        }

        /// <summary>
        /// Both output folders default to the same directory, written with forward slashes.
        /// </summary>
        private string outputTexturePath = "c:/temp";
        public string OutputTexturePath
        {
            get
            {
                return this.outputTexturePath;
            }
            set
            {
                this.outputTexturePath = value;
                OnPropertyChanged("OutputTexturePath");
            }
        }

        private string objOutputPath = "c:/temp";
        public string OBJOutputPath
        {
            get
            {
                return this.objOutputPath;
            }
            set
            {
                this.objOutputPath = value;
                OnPropertyChanged("OBJOutputPath");
            }
        }

        #endregion Properties & Associated Member Data

        #region UI INotification
        /// <summary>
        /// Raised with the property's name as a plain string. Each setter's string must match its
        /// property name exactly, or bindings will not refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Helper method for raising property change notifications.
        /// </summary>
        /// <param name="property">
        /// Name of the property that has changed.
        /// </param>
        private void OnPropertyChanged(String property)
        {
            // Raises the event only when a handler is attached; with no subscribers the call does
            // nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
        #endregion // UI INotification

        #region Constructor(s)
        /// <summary>
        /// Field initializers run before the constructor body. This ensures canvasWidth,
        /// canvasHeight and both division fields hold their defaults when the tile sizes are
        /// computed there.
        /// </summary>
        private Uri referenceImagePath = new Uri("X:\\gta5_liberty\\art\\dev\\models\\World_Machine\\Liberty_Master_Outputs\\RefMap.bmp");

        private Uri heightMapImagePath = new Uri("X:\\gta5_liberty\\art\\dev\\models\\World_Machine\\Liberty_Master_Outputs\\TILED_BUILD\\Liberty_tiled_HM.tif");

        private double canvasWidth = 512.0;

        private double canvasHeight = 512.0;

        /// <summary>
        /// Read from the user-scoped setting once per Model construction. The settings class
        /// declares 24 as the default when no other value is stored.
        /// </summary>
        private byte divisionsX = HeightMapMesher.Properties.Settings.Default.DivisionsX;

        /// <summary>
        /// Fixed starting value for the vertical division count.
        /// </summary>
        private byte divisionsY = 24;

        private byte lodLevel = 1;

        private byte subLODLevel = 2;

        private float heightmapStrength = 500;

        private float heightMapPXScale = 1;

        /// <summary>
        /// Creates the collections first, because the later Maps.Add calls need Maps to exist. Only
        /// then does it derive tile sizes and seed the map list.
        /// </summary>
        public Model()
        {
            this.Maps = new ObservableCollection<MapImage>();
            // Maps grid points to their Rectangle shapes. It is created empty here, so it is never
            // null after construction.
            this.ActiveGrid = new Dictionary<System.Windows.Point, Rectangle>();

            // Each assignment goes through the setters, which ignore the right-hand side and
            // recompute the same quotient from the current fields.
            this.UITileSizeX = this.CanvasWidth / this.DivisionsX;
            this.UITileSizeY = this.CanvasHeight / this.DivisionsY;

            // Assigns the same Uri as the field initializer, through the property. No handler can
            // be attached yet, so the PropertyChanged call inside the setter has no effect.
            this.ReferenceImagePath = new Uri("X:\\gta5_liberty\\art\\dev\\models\\World_Machine\\Liberty_Master_Outputs\\RefMap.bmp");

            // Seeds three map entries. Their Name strings ("Tint Map", "TintNormal Map", "MatID
            // Map") are the keys that GetMapDataByName matches.
            this.Maps.Add(new MapImage { SourcePath = "X:\\gta5_liberty\\art\\dev\\textures\\_TERRAIN\\Tint_Maps", Name = "Tint Map" });
            this.Maps.Add(new MapImage { SourcePath = "X:\\gta5_liberty\\art\\dev\\textures\\_TERRAIN\\Tint_Normals", Name = "TintNormal Map" });
            this.Maps.Add(new MapImage { SourcePath = "X:\\gta5_liberty\\art\\dev\\textures\\_TERRAIN\\ID_Maps", Name = "MatID Map" });
        }

        /// <summary>
        /// Return the map data by name
        /// </summary>
        /// <param name="mapKey">Name of the map to look up.</param>
        /// <returns>The matching map, or null if there is none.</returns>
        public MapImage GetMapDataByName(string mapKey)
        {
            // Compares names with the string == operator, which is case-sensitive and ordinal. If
            // two entries share a name, the first one added wins. If no entry matches, the result
            // is null, so callers must check for it before use.
            return Maps.FirstOrDefault(s => s.Name == mapKey);
        }

        #endregion Constructor(s)
    }
}
