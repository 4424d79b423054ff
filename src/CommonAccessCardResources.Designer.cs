namespace SELVARIA
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Resources;
    
    [DebuggerNonUserCodeAttribute()]
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal class CommonAccessCardResources
    {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        [SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CommonAccessCardResources()
        {
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("AG.CommonAccessCardResources", typeof(CommonAccessCardResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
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
        
        internal static string CacPDF417_TextData_Dependent_v1
        {
            get
            {
                return ResourceManager.GetString("CacPDF417_TextData_Dependent_v1", resourceCulture);
            }
        }
        
        internal static string CacPDF417_TextData_Dependent_v2
        {
            get
            {
                return ResourceManager.GetString("CacPDF417_TextData_Dependent_v2", resourceCulture);
            }
        }
        
        internal static string CacPDF417_TextData_Dependent_v3
        {
            get
            {
                return ResourceManager.GetString("CacPDF417_TextData_Dependent_v3", resourceCulture);
            }
        }
        
        internal static string CacPDF417_TextData_DoD_Civilian_ID_Card
        {
            get
            {
                return ResourceManager.GetString("CacPDF417_TextData_DoD_Civilian_ID_Card", resourceCulture);
            }
        }
        
        internal static string CacPDF417_TextData_Geneva_Conventions_Card
        {
            get
            {
                return ResourceManager.GetString("CacPDF417_TextData_Geneva_Conventions_Card", resourceCulture);
            }
        }
        
        internal static string CacPDF417_TextData_N
        {
            get
            {
                return ResourceManager.GetString("CacPDF417_TextData_N", resourceCulture);
            }
        }
        
        internal static string CacPDF417_TextData_Sponsor_V1
        {
            get
            {
                return ResourceManager.GetString("CacPDF417_TextData_Sponsor_V1", resourceCulture);
            }
        }
        
        internal static string CacPDF417_TextData_Sponsor_V2
        {
            get
            {
                return ResourceManager.GetString("CacPDF417_TextData_Sponsor_V2", resourceCulture);
            }
        }
        
        internal static string CacPDF417_TextData_Sponsor_V3
        {
            get
            {
                return ResourceManager.GetString("CacPDF417_TextData_Sponsor_V3", resourceCulture);
            }
        }
        
        internal static string ISO3166codes
        {
            get
            {
                return ResourceManager.GetString("ISO3166codes", resourceCulture);
            }
        }
    }
}
