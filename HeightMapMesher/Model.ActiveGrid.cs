/*
 * Holds the selected grid tiles on the shared model: a dictionary from each 1-based tile point to
 * its drawn rectangle, replaced only through ModelBase's SetProperty.
 */
using System.Collections.Generic;
using LORVIVIO.Editor.Model;
using System.Windows;
using System.Windows.Shapes;

namespace HeightMapMesher
{
    public partial class Model : ModelBase
    {
        #region Fields
        //Store a list of Grid tiles that are the currently selected.
        private Dictionary<Point, Rectangle> _activegrid;
        #endregion // Fields

        #region Properties
        #region Grid
        public Dictionary<Point, Rectangle> ActiveGrid
        {
            get { return _activegrid; }
            set { SetProperty(ref _activegrid, value); }
        }
        #endregion // Grid
        #endregion // Properties
    }
}
