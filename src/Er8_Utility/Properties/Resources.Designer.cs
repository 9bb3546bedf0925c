namespace Er8_Utility.Properties
{
    /// <summary>
    /// The program's own images, read from Resources.resx: the application icon and the Run
    /// button's Go and Stop images.
    /// </summary>
    internal static class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("Er8_Utility.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Icon App
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("App"); }
        }

        internal static System.Drawing.Bitmap Go
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Go"); }
        }

        internal static System.Drawing.Bitmap Stop
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Stop"); }
        }
    }
}
