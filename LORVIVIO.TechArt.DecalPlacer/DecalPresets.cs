/*
 * Plain data types that the view model fills from the preset XML and shows in the window's decal
 * lists. Features carry a name and a preview, and lines add UV bounds, a width, a shader type and
 * texture entries.
 */
namespace LORVIVIO.TechArt.DecalPlacer
{
    using System.Collections.Generic;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// One Material child of a line decal: the element name is ShaderValue and the element's text
    /// is TexturePath.
    /// </summary>
    public class ShaderValueAndTexturePath
    {
        public ShaderValueAndTexturePath(string shaderValue, string texturePath)
        {
            this.ShaderValue = shaderValue;
            this.TexturePath = texturePath;
        }

        public string ShaderValue { get; private set; }
        public string TexturePath { get; private set; }
    }

    /// <summary>
    /// Values come from a line Decal's attributes, and Name holds the readable form, not the raw
    /// XML name.
    /// </summary>
    public class LineObject
    {
        public LineObject(string objectName, string shaderType, BitmapImage previewImage, float uMin, float uMax, float vMin, float vMax, float width)
        {
            this.Name = objectName;
            this.ShaderType = shaderType;
            this.PreviewImage = previewImage;
            this.Umin = uMin;
            this.Umax = uMax;
            this.Vmin = vMin;
            this.Vmax = vMax;
            this.Width = width;
            // Starts empty, and AddShaders fills it after construction.
            this.ShaderList = new List<ShaderValueAndTexturePath>();
        }

        public void AddShaders(string shaderValue, string texturePath)
        {
            ShaderList.Add(new ShaderValueAndTexturePath(shaderValue, texturePath));
        }

        public string Name { get; private set; }
        public string ShaderType { get; private set; }
        public BitmapImage PreviewImage { get; private set; }
        public float Umin { get; private set; }
        public float Umax { get; private set; }
        public float Vmin { get; private set; }
        public float Vmax { get; private set; }
        public float Width { get; private set; }
        /// <summary>
        /// Unlike the other properties, this one has a public setter, so the whole list can be
        /// replaced after construction.
        /// </summary>
        public List<ShaderValueAndTexturePath> ShaderList { get; set; }
    }

    public class FeatureObject
    {
        public FeatureObject(string objectName, BitmapImage previewImage)
        {
            this.Name = objectName;
            this.PreviewImage = previewImage;
        }
        public string Name { get; private set; }
        public BitmapImage PreviewImage { get; private set; }
    }
}
