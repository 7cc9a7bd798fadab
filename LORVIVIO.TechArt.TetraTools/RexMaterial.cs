/*
 * Describes one material row: its swatch brush, name, type index, material index and Id. Each
 * property raises change notification through SetProperty, so bound controls update.
 * MainVM.addMaterial fills all five properties.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using LORVIVIO.Editor;
namespace LORVIVIO.TechArt.TetraTools
{
    public class RexMaterial :  NotifyPropertyChangedBase 
    {
        #region FIELDS
        private SolidColorBrush _SwatchColor;
        private String _Name;
        private int _MaterialNameIdx;
        private int _MatIdx;
        private int _Id;
        #endregion FIELDS

        #region PROPERTIES
        public SolidColorBrush SwatchColor
        {
            get { return _SwatchColor; }
            set { SetProperty(ref _SwatchColor, value); }
        }
        public String Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value); }
        }
        public Int32 MaterialNameIdx
        {
            get
            {
                return _MaterialNameIdx;
            }
            set { SetProperty(ref _MaterialNameIdx, value); }
        }
        public Int32 MatIdx
        {
            get
            {
                return _MatIdx;
            }
            set { SetProperty(ref _MatIdx, value); }
        }

        
        /// <summary>
        /// Id is the row's position in MainVM.RexMaterials and is separate from MatIdx. This is the
        /// value the window puts into its rexMat commands.
        /// </summary>
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set { SetProperty(ref _Id, value); }
        }
        #endregion PROPERTIES

	
    }
}
