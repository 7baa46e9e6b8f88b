namespace obdeza.cu.client.Properties
{
    /// <summary>
    /// Strongly typed access to the toolbar images in Resources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("obdeza.cu.client.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap cu_config
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("cu_config"); }
        }

        internal static global::System.Drawing.Bitmap cu_upload
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("cu_upload"); }
        }

        internal static global::System.Drawing.Bitmap cu_refresh
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("cu_refresh"); }
        }

        internal static global::System.Drawing.Bitmap cu_info
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("cu_info"); }
        }
    }
}
