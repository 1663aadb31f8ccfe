namespace TimeWiseUI.Properties
{
    /// <summary>
    /// Strongly typed access to the library's resources (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("TimeWiseUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap logoworkcashmaster5
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("logoworkcashmaster5");
            }
        }
    }
}
