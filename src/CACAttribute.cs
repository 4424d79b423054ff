/*
 * Marks a property with the version numbers given to the constructor; one property may carry
 * several of these, and subclasses don't inherit them.
 */
using System;

namespace SELVARIA
{
	[AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
	internal sealed class CACAttribute : Attribute
	{
		public CACAttribute(params int[] versions)
		{
			Versions = versions;
		}

		public int[] Versions { get; private set; }
	}
}
