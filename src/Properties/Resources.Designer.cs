namespace Mercaderia.Properties
{
    /// <summary>
    /// Clase de recursos fuertemente tipada para las imágenes de Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("Mercaderia.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap Excel
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Excel"); }
        }

        internal static System.Drawing.Bitmap cross
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cross"); }
        }

        internal static System.Drawing.Bitmap hand_point
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("hand_point"); }
        }
    }
}
