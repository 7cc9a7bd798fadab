/*
 * Holds one material row. The three checkbox flags raise change notifications through
 * SetAndNotify, while the IDs and shader names are plain values.
 */
namespace LORVIVIO.TechArt.LodShaderSwap
{
    public class LodMaterialData : ObservableObject
    {
        #region -- Fields --
        private bool normals;
        private bool fileNames;
        private bool shader;
        #endregion

        #region -- Props --
        public bool Normals { get { return normals; } set { SetAndNotify(ref normals, value, () => Normals); } }
        public bool FileNames { get { return fileNames; } set { SetAndNotify(ref fileNames, value, () => FileNames); } }
        public bool Shader { get { return shader; } set { SetAndNotify(ref shader, value, () => Shader); } }

        /// <summary>
        /// These auto-properties raise no notification, so a binding won't refresh if they change
        /// after the row is shown.
        /// </summary>
        public int MatID { get; set; }
        public int MatIndex { get; set; }

        public string MaterialName { get; set; }
        public string CurrentShader { get; set; }
        public string LODShader { get; set; }
        #endregion
    }
}
