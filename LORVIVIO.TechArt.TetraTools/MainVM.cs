/*
 * Holds the state the main window binds to: change-notifying text and count properties and two
 * observable lists, one of type names and one of RexMaterial rows. The constructor creates both
 * lists, so addMaterial and addRexType can add to them straight away. Each new material takes its
 * list position as its Id, and the window's handlers later send that Id back in MaxScript
 * commands.
 */
using System;
using System.Collections.ObjectModel;
using LORVIVIO.Editor;
using System.Windows.Media;
namespace LORVIVIO.TechArt.TetraTools
{
    public class MainVM : NotifyPropertyChangedBase
    {


        private String _TetraArrayCount;
        public String TetraArrayCount
        {
            get
            {
                return _TetraArrayCount;
            }
            set { SetProperty(ref _TetraArrayCount, value); }
        }

        private String _ColTet_sourceMesh;
        public String ColTet_sourceMesh
        {
            get
            {
                return _ColTet_sourceMesh;
            }
            set { SetProperty(ref _ColTet_sourceMesh, value); }
        }

        private String _ColTet_importMesh;
        public String ColTet_importMesh
        {
            get
            {
                return _ColTet_importMesh;
            }
            set { SetProperty(ref _ColTet_importMesh, value); }
        }

        private int _TetraCount;
        public int TetraCount
        {
            get
            {
                return _TetraCount;
            }
            set { SetProperty(ref _TetraCount, value); }
        }



        /// <summary>
        /// Plain auto-properties raise no change notification, so swapping in a new collection
        /// would leave bound controls on the old one; add to the existing list instead.
        /// </summary>
        public ObservableCollection<String> RexTypes
        {
            get;
            set;
        }
        public ObservableCollection<RexMaterial> RexMaterials
        {
            get;
            set;
        }

        #region CTor
        public MainVM()
        {
            RexMaterials = new ObservableCollection<RexMaterial>();
            RexTypes = new ObservableCollection<String>();
        }
        #endregion // CTors

        #region Methods
    
   
        /// <summary>
        /// rgb must hold at least three bytes, read as red, green and blue; a shorter array throws
        /// IndexOutOfRangeException and a null one throws NullReferenceException.
        /// </summary>
        public void addMaterial(int matID,String name, int rexID, byte[]rgb)
        {
            RexMaterial rexMat = new RexMaterial();
            // Id is the count taken before the Add, so ids run 0, 1, 2 in insertion order, and the
            // third material added gets Id 2.
            rexMat.Id = this.RexMaterials.Count;
            rexMat.MatIdx = matID;
            rexMat.MaterialNameIdx = rexID;
            rexMat.Name = name;
            rexMat.SwatchColor = new SolidColorBrush(Color.FromRgb(rgb[0], rgb[1], rgb[2]));
            RexMaterials.Add(rexMat);
        }
        public void addRexType(String t)
        {
            RexTypes.Add(t);
        }
        #endregion // Methods

    }
}
