/*
 * Stores a name, a description, an integer size and a string-to-string conversion function as
 * settable properties, with no validation or behaviour of its own.
 */
using System;

namespace SELVARIA.CAC
{
	internal class Element
	{
		private string _name;

		private string _description;

		private int _size;

		/// <summary>
		/// Stays null until Converter is set, so invoking it before then throws.
		/// </summary>
		private Func<string, string> _converter;

		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}

		public string Description
		{
			get { return this._description; }
			set { this._description = value; }
		}

		public int Size
		{
			get { return this._size; }
			set { this._size = value; }
		}

		public Func<string, string> Converter
		{
			get { return this._converter; }
			set { this._converter = value; }
		}
	}
}
