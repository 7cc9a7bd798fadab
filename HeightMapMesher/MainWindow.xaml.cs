/*
 * Lets the user pick tiles on a grid canvas and passes processing steps to MAXScript through
 * MaxscriptSDK command strings. On construction it reads the HMM settings XML and builds a map
 * from grid cell keys to container names, which the hover tag uses. Clicks toggle tiles held in
 * DataModel.ActiveGrid, keyed by 1-based grid points, each with a rectangle drawn on the canvas.
 * Store and Restore copy and replay those keys, and a change of division count clears the
 * selection and resizes tiles. Checkboxes show or collapse option panels, and user settings are
 * reloaded at start and saved on closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Serialization;
using LORVIVIO.Base.Configuration;
using ManagedServices;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Editor.Controls.Helpers;

namespace HeightMapMesher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : LORVIVIO.Editor.Controls.TechArt.RsTechArtWindow
    {
        public Rectangle rectGrid;
        public Model DataModel;
        private Boolean _mouseInCanvas;

        private IConfig _projConfig;
        private string _configPath; //from maya util this should default to <tools_root \wildwest\etc\config\maps\HMM_Settings.xml>

        private HMMData _configData;

        private TextBox _containerTag = new TextBox();

        private Dictionary<String, String> _gridContainerLookup = new Dictionary<string, string>();

        // Grid keys kept by Store Selection for Restore Selection.
        private List<Point> _storedTileSelection = new List<Point>();

        /// <summary>
        /// Column letters indexed by column number minus one, so "A" is column 1 and "AF" is column
        /// 32; buildGridContainerLookup reads index x + 4, so DivisionsX above 28 would index past
        /// the end.
        /// </summary>
        private string[] _anColumnLookup = { "A", "B", "C", "D", "E", 
                                      "F", "G", "H", "I", "J", 
                                      "K", "L", "M", "N", "O", 
                                      "P", "Q", "R", "S", "T", 
                                      "U", "V", "W", "X", "Y", 
                                      "Z", "AA", "AB", "AC", "AD", "AE", "AF"
                                  };

        /// <summary>
        /// Set in Window_Loaded to the same canvas as GridCanvas; the click and tile methods use
        /// this field, so they need the Loaded event to have run first.
        /// </summary>
        public Canvas gridCanvas;

        public delegate void PathChanged(object sender, EventArgs e);

        /// <summary>
        /// Order matters: InitializeComponent creates GridCanvas before the tag is added to it, and
        /// LoadDefaultSettings must fill _configData before buildGridContainerLookup reads it.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            GridCanvas.Children.Add(_containerTag);

            DataModel = new Model();

            //this will reload the settings from the last saved values (this is the closest thing to Maya's optionVar
            HeightMapMesher.Properties.Settings.Default.Reload();

            this.DataContext = DataModel;

            this.Loaded += new RoutedEventHandler(Window_Loaded);

            //load the defaults
            IConfig config = ConfigFactory.CreateConfig();
            _configPath = config.ToolsRoot + "/wildwest/etc/config/maps/HMM_Settings.xml";

            LoadDefaultSettings(_configPath);
            
            // The lookup is built once here, from the division counts the model holds at
            // construction.
            buildGridContainerLookup();
        }

        private void buildGridContainerLookup()
        {
            // Only items whose exact type is HMMDataMapData qualify; First throws
            // InvalidOperationException if the file has none.
            IEnumerable<object> mapData = _configData.Items.Where(e => e.GetType() == typeof(HMMDataMapData));
            var container = (HMMDataMapData)mapData.First();

            // Flattens the tiles of every tile set into one sequence searched for each cell.
            IEnumerable<HMMDataMapDataTileSetTile> tiles = container.TileSet.SelectMany(t => t.Tile);


            int OGXOffset = 5;
            int OGYOffset = 5;

            // Keys start at 5 in both axes: x = 0, y = 0 gives column "E", row "5" and lookup key
            // "55", matching the + 5 and + 4 in resolveContainerNameFromMousePos.
            for (int x = 0; x < DataModel.DivisionsX; x++)
            {
                for (int y = 0; y < DataModel.DivisionsY; y++)
                {
                    string columnKey = _anColumnLookup[x + OGXOffset -1];
                    string rowKey = (y+OGYOffset).ToString();
                    var lookupkey = (x + OGXOffset).ToString() + (y + OGYOffset).ToString();

                    // First throws if the settings have no tile at this column and row, so every
                    // cell in the grid needs one.
                    var tile = tiles.Where(t => t.PositionX == columnKey &&
                                                   t.PositionY == rowKey).First();

                    _gridContainerLookup[lookupkey] = tile.ContainerName;
                }
            }
        }

        private void LoadDefaultSettings(string _configPath)
        {
            // Deserializes the whole settings file into HMMData; the using block disposes the
            // reader even if deserialization throws.
            XmlSerializer xSerializer = new XmlSerializer(typeof(HMMData));
            using (XmlReader xReader = XmlReader.Create(_configPath))
            {
                this._configData = (HMMData)xSerializer.Deserialize(xReader);
            }
        }

        //loads the canvas resource
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            gridCanvas = FindName("GridCanvas") as Canvas;
        }
        
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Point position = e.GetPosition(gridCanvas);
            // For example, a 512-wide canvas with DivisionsX of 4 gives 128 per tile, so X = 300
            // becomes the 1-based column 3 that createGridTile draws.
            int gridX = (int)Math.Floor( position.X / (gridCanvas.Width / DataModel.DivisionsX)) + 1;
            int gridY = (int)Math.Floor( position.Y / (gridCanvas.Height / DataModel.DivisionsY)) + 1;

            Point gridTile = new Point(gridX, gridY);

            // A click on a selected tile deselects it; any other click selects it.
            if( DataModel.ActiveGrid.ContainsKey(gridTile) )
            {
                removeGridTile(gridTile);
            } else
            {
                createGridTile(gridX, gridY);
            }
        }

        /// <summary>
        /// Does nothing for a tile that is already selected, so SelectAll and Restore can call it
        /// freely.
        /// </summary>
        private void createGridTile(int gridX, int gridY)
        {
            Point gridTile = new Point(gridX, gridY);
            if (DataModel.ActiveGrid.ContainsKey(gridTile))
            {
                return;
            }
            // Tiles are 1-based, so the left edge is (gridX - 1) tile widths: gridX 3 on a
            // 512-wide canvas with 4 divisions gives 256.
            double posX = gridCanvas.Width / DataModel.DivisionsX * (gridX - 1);
            double posY = gridCanvas.Height / DataModel.DivisionsY * (gridY - 1);

            var rect = new Rectangle();
            var gb = new SolidColorBrush();
            // Alpha 96 keeps the orange fill see-through over the canvas.
            gb.Color = new Color { R = 255, G = 96, B = 0, A = 96 };
            rect.Fill = gb;
            rect.Width = DataModel.UITileSizeX;
            rect.Height = DataModel.UITileSizeY;

            gridCanvas.Children.Add(rect);

            var translate = new TranslateTransform(posX, posY);
            rect.RenderTransform = translate;
            // Z-index 10 draws the tile above canvas children left at the default index.
            Panel.SetZIndex(rect, 10);

            if (!DataModel.ActiveGrid.ContainsKey(gridTile))
            {
                // The rectangle is kept with its key so removeGridTile and ClearGrid can take it
                // back off the canvas.
                DataModel.ActiveGrid[gridTile] = rect;
            }
        }

        /// <summary>
        /// The key must be in ActiveGrid, or the indexer throws KeyNotFoundException; the click
        /// handler checks this first.
        /// </summary>
        private void removeGridTile(Point gridTile)
        {

            gridCanvas.Children.Remove(DataModel.ActiveGrid[gridTile]);
            DataModel.ActiveGrid.Remove(gridTile);
        }

        private string resolveContainerNameFromMousePos(Point pos)
        {
            double DivisionsXDouble = DivisionsX.Value;
            double GridTileWidth =  GridCanvas.Width / DivisionsXDouble;
            // The + 5 matches the column offset in buildGridContainerLookup: pos.X in the first
            // tile gives column 5.
            int ColumnNum = (int) (pos.X / GridTileWidth) + 5;

            //row positions enumerate from zero at the bottom
            double DivisionsYDouble = DivisionsY.Value;
            double GridTileHeight = GridCanvas.Width / DivisionsYDouble;
            // Flips the row so the bottom row is 5: with 4 divisions, the top tile gives 4 - 0 + 4
            // = 8 and the bottom one 4 - 3 + 4 = 5.
            int RowNum = (int)DivisionsY.Value - (int) (pos.Y / GridTileHeight) + 4;

            String retVal = "UNKNOWN";
            try
            {
                // Column and row are joined as text, the same way the lookup keys were built; a
                // missing key leaves "UNKNOWN".
                retVal = _gridContainerLookup[ColumnNum.ToString() + RowNum.ToString()];
            } catch (KeyNotFoundException)
            {
            }

            return retVal;
        }

        private void SelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            // Loops run from 1 to the division count inclusive, matching the 1-based keys from
            // clicks.
            for( byte y = 1; y < DataModel.DivisionsY+1; y++) 
            {
                for(byte x = 1; x < DataModel.DivisionsX+1; x++) 
                {
                    createGridTile(x, y);
                }
            }
        }

        /// <summary>
        /// Rectangles are removed in the loop and the dictionary is emptied only afterwards, since
        /// changing it during enumeration would throw.
        /// </summary>
        private void ClearGrid()
        {
            foreach (Rectangle gridTile in DataModel.ActiveGrid.Values)
            {
                gridCanvas.Children.Remove(gridTile);
            }

            DataModel.ActiveGrid.Clear();
        }

        private void ClearAllButton_Click(object sender, RoutedEventArgs e)
        {
            ClearGrid();
        }

        private void RestoreTileSelection_Click(object sender, RoutedEventArgs e)
        {            
            // The current selection is cleared first so only the stored tiles remain selected.
            ClearGrid();
            foreach (Point gridTile in _storedTileSelection)
            {
                createGridTile((int)gridTile.X, (int)gridTile.Y);
            }
        }

        private void StoreTileSelection_Click(object sender, RoutedEventArgs e)
        {
            // ToList copies the keys, so later clicks do not change the stored selection.
            _storedTileSelection = DataModel.ActiveGrid.Keys.ToList();
        }

        private void ProcessButton_Click(object sender, RoutedEventArgs e)
        {
            // Each button sends a fixed command string to the running MAXScript UI; no result is
            // read back.
            MaxscriptSDK.ExecuteMaxscriptCommand("HeightMapMesherUI.HMDiceAndMesh()");
        }

        private void RsTechArtWindow_Closed(object sender, EventArgs e)
        {
            // After the window closes, the MAXScript side is told to dispose its UI.
            MaxscriptSDK.ExecuteMaxscriptCommand("HeightMapMesherUI.dispose()");

        }

        private void RsTechArtWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saves user settings so the Reload in the constructor restores them next time.
            HeightMapMesher.Properties.Settings.Default.Save();
        }

        private void BakeHM_Click(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("HeightMapMesherUI.CreateTerrainTilesProcess()");
        }

        private void Divisions_ValueChanged(object sender, SpinnerValueChangedEventArgs<long> e)
        {
           // Existing tile coordinates belong to the old grid size, so the selection and the
           // stored one are dropped, and new tiles take the new size.
           ClearGrid();
           _storedTileSelection.Clear();
           // The binding writes the new count to the model only after this event, so it is
           // written now, before the tile sizes are read from the model.
           ((RsIntegerSpinner)sender).GetBindingExpression(RsIntegerSpinner.ValueProperty).UpdateSource();
           // Tile size is the canvas size over the count, e.g. 512 / 4 gives 128 per tile.
           DataModel.UITileSizeX = DataModel.CanvasWidth / DataModel.DivisionsX;
           DataModel.UITileSizeY = DataModel.CanvasHeight / DataModel.DivisionsY;
        }

        private void CreateTexturesButton_Click(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("HeightMapMesherUI.CreateTextures()");
        }

        /// <summary>
        /// Each Checked and Unchecked pair shows or collapses the controls that depend on that
        /// option; Collapsed also frees their layout space.
        /// </summary>
        private void DoMaterialIDProjection_Checked(object sender, RoutedEventArgs e)
        {
            this.DoIDBlending.Visibility = Visibility.Visible;
        }

        private void DoMaterialIDProjection_Unchecked(object sender, RoutedEventArgs e)
        {
            this.DoIDBlending.Visibility = Visibility.Collapsed;
        }

        private void CreateTextures_Checked(object sender, RoutedEventArgs e)
        {
            OuputTexturePathFolderBrowser.Visibility = Visibility.Visible;
            OverwriteTextures.Visibility= Visibility.Visible;
            CreateTexturesButton.Visibility = Visibility.Visible;
        }

        private void CreateTextures_Unchecked(object sender, RoutedEventArgs e)
        {
            OuputTexturePathFolderBrowser.Visibility = Visibility.Collapsed;
            OverwriteTextures.Visibility = Visibility.Collapsed;
            CreateTexturesButton.Visibility = Visibility.Collapsed;
        }

        private void CreateLODs_Checked(object sender, RoutedEventArgs e)
        {
            SubLodLevelPanel.Visibility = Visibility.Visible;
        }

        private void CreateLODs_Unchecked(object sender, RoutedEventArgs e)
        {
            SubLodLevelPanel.Visibility = Visibility.Collapsed;
        }

        private void AddToContainers_Checked(object sender, RoutedEventArgs e)
        {
            OverWriteContainerContents.Visibility = Visibility.Visible;
        }

        private void AddToContainers_Unchecked(object sender, RoutedEventArgs e)
        {
            OverWriteContainerContents.Visibility = Visibility.Collapsed;
        }

        private void CreateObjs_Checked(object sender, RoutedEventArgs e)
        {
            OBJPathBrowser.Visibility = Visibility.Visible;
        }

        private void CreateObjs_Unchecked(object sender, RoutedEventArgs e)
        {
            OBJPathBrowser.Visibility = Visibility.Collapsed;
        }

        private void DoHDs_Checked(object sender, RoutedEventArgs e)
        {
            CreateObjs.Visibility = Visibility.Visible;
            DecimateOpts.Visibility = Visibility.Visible;
        }

        private void DoHDs_Unchecked(object sender, RoutedEventArgs e)
        {
            CreateObjs.Visibility = Visibility.Collapsed;
            DecimateOpts.Visibility = Visibility.Collapsed;
        }

        private void GridCanvas_MouseEnter(object sender, MouseEventArgs e)
        {
            // The flag gates MouseMove, so the tag only follows the cursor inside the canvas.
            this._mouseInCanvas = true;
            _containerTag.Visibility = Visibility.Visible;
        }

        private void GridCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            this._mouseInCanvas = false;
            _containerTag.Visibility = Visibility.Hidden;
        }

        private void GridCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            Point pos = e.GetPosition(GridCanvas);
            if (this._mouseInCanvas)
            {
                string contName = resolveContainerNameFromMousePos(pos);
                _containerTag.Text = contName;
                

                // Scale, rotation and skew are identity transforms; only the translation moves the
                // tag.
                ScaleTransform scale = new ScaleTransform();
                scale.ScaleY = 1.0;
                scale.ScaleX = 1.0;

                RotateTransform rotate = new RotateTransform();
                rotate.Angle = 0.0;

                TranslateTransform translate = new TranslateTransform();
                // The tag sits 10 right of the cursor unless X is 448 or more, then 75 to its
                // left.
                if (pos.X < 448)
                {
                    translate.X = pos.X + 10;
                }
                else
                {
                    translate.X = pos.X - 75;
                }
                translate.Y = pos.Y + 10;

                SkewTransform skew = new SkewTransform();
                skew.AngleX = 0;
                skew.AngleY = 0;

                TransformGroup textTransform = new TransformGroup();
                textTransform.Children.Add(scale);
                textTransform.Children.Add(rotate);
                textTransform.Children.Add(translate);
                textTransform.Children.Add(skew);


                _containerTag.RenderTransform = textTransform;
                _containerTag.Visibility = Visibility.Visible;

            } else { 
                _containerTag.Visibility = Visibility.Hidden;
            }

        }

        private void GenerateContainers_Click(object sender, RoutedEventArgs e)
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("HeightMapMesherUI.ContainerStruct.createContainers()");
        }
    }
}
