using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using DLPLibCE.Properties;

namespace DLPLibCE.Properties
{
    [DebuggerNonUserCode]
    internal class ResourcesCE
    {
        private static ResourceManager ResourceMan;

        private static CultureInfo resourceCulture;

        internal ResourcesCE()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(ResourceMan, null))
                {
                    ResourceManager resourceMan = ResourceMan = new ResourceManager("DLPLibCE.Properties.ResourcesCE", typeof(ResourcesCE).Assembly);
                }
                return ResourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Demo
        {
            get
            {
                return ResourceManager.GetString("Qc2qFo0", resourceCulture);
            }
        }
    }
}
