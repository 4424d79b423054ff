using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace DLPLibCE.Properties
{
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager ResourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(ResourceMan, null))
                {
                    ResourceMan = new ResourceManager("DLPLibCE.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string LicenseExceptionMessage
        {
            get
            {
                return ResourceManager.GetString("eS7tS8GM4", resourceCulture);
            }
        }

        internal static string TrialVersion
        {
            get
            {
                return ResourceManager.GetString("MuRzA70NELxjuh1LpOBu", resourceCulture);
            }
        }
    }
}
