/*
 * Exposes a lazily created resource manager for this assembly's embedded resource set and one
 * string entry from it, looked up under a culture override that callers may set.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace DLPLibCE
{
	[DebuggerNonUserCode]
	internal class Resource1
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				// The manager is built on first access and cached for all later reads.
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("DLPLibCE.Resource1", typeof(Resource1).Assembly);
					resourceMan = resourceManager;
				}
				return resourceMan;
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

		/// <summary>
		/// A null culture makes the lookup use the current UI culture.
		/// </summary>
		internal static string codes => ResourceManager.GetString("codes", resourceCulture);

		internal Resource1()
		{
		}
	}
}
