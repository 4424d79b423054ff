/*
 * Defines an attribute that tags a single property with a DataElementCategory, which is fixed by
 * the constructor and read back through Category.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Nautilus;

namespace Nautilus
{
	[Guid("E62498D8-63D0-445e-AEA5-6FCF76CFFBA4")]
	[ComVisible(false)]
	[AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
	public sealed class DataElementAttribute : Attribute
	{
		/// <summary>
		/// Assigned only in the constructor, so a category never changes after the attribute is
		/// built.
		/// </summary>
		private readonly DataElementCategory _category;

		public DataElementAttribute(DataElementCategory category)
		{
			_category = category;
		}

		public DataElementCategory Category => _category;
	}
}
