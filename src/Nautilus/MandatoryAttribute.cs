/*
 * Flags a property as mandatory or not: the parameterless constructor sets Value to true, and the
 * bool constructor sets it explicitly.
 */
using System;
using Nautilus;

namespace Nautilus
{
	[AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
	public sealed class MandatoryAttribute : Attribute
	{
		public bool Value { get; private set; }

		public MandatoryAttribute()
		{
			Value = true;
		}

		public MandatoryAttribute(bool value)
		{
			Value = value;
		}
	}
}
