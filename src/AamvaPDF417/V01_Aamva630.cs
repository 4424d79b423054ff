/*
 * Parses barcode text as an AAMVA DL/ID record into a map of display names to values. Parse resets
 * its dictionaries, checks the fixed header, builds the code dictionary, then copies mandatory
 * codes followed by optional ones into the field map. The map is returned wrapped in a presenter
 * along with the names of missing mandatory fields, and any exception instead yields null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SELVARIA.aamva_parser;

namespace SELVARIA.AamvaPDF417;

[AamvaPDF417Parser("AAMVA DL/ID 2000", Priority = 2, Guid = "{1AD8AF8D-1F10-49f0-82D8-DA622268D8B8}")]
internal sealed class V01_Aamva630 : BaseV01, IParser
{
	public ParserResult Parse(string input, string help2)
	{
		_fields = new Dictionary<string, string>();
		this.fields_desc = new Dictionary<string, string>();
		this.found_bar_codes = new Dictionary<string, string>();
		_fields.Add(StringTable.Get(10212), StringTable.Get(10326));
		source = input;
		// Saved before any indent changes, so the error handler gets the starting level even if a
		// step throws mid-indent.
		int indentLevel = Debug.IndentLevel;
		try
		{
			Debug.IndentLevel++;
			ParseHeader();
			Debug.IndentLevel--;
			CreateDictionary();
			Debug.IndentLevel++;
			AddFoundCodes(mandatory, checkFail: true);
			Debug.IndentLevel--;
			Debug.IndentLevel++;
			AddFoundCodes(optional, checkFail: false);
			Debug.IndentLevel--;
			IdentityCardPresenter presenter = new IdentityCardPresenter(_fields);
			return new ParserResult(presenter, _fields.Keys.ToArray(), this._failed.ToArray());
		}
		catch (ParserException ex)
		{
			AamvaPDF417.Error(indentLevel, ex);
			return null;
		}
		catch (Exception ex2)
		{
			AamvaPDF417.Error(indentLevel, ex2);
			return null;
		}
	}

	/// <summary>
	/// Looks up each code in found_bar_codes and adds its value under the mapped display name. A
	/// duplicate display name makes Add throw, so Parse returns null.
	/// </summary>
	private void AddFoundCodes(Dictionary<string, string> codes, bool checkFail)
	{
		foreach (string key in codes.Keys)
		{
			if (found_bar_codes.ContainsKey(key) && found_bar_codes.TryGetValue(key, out var value))
			{
				string key2 = codes[key];
				_fields.Add(key2, value);
			}
			else if (checkFail)
			{
				AddFailed(codes[key]);
			}
		}
	}

	public V01_Aamva630()
		: base(19, 1)
	{
		ModuleInitializer.Initialize();
		InstanceInitializer.Initialize();
	}

	private void ParseHeader()
	{
		if (StringTable.IsSet(128))
		{
		}
		else
		{
			// Header layout: '@' at 0, the separators at 1-3, a five-character file type at 4-8,
			// six characters at 9-14, a two-digit version at 15-16 and a two-digit entry count at
			// 17-18.
			if (source.Length <= header_length)
			{
				throw new ParserException(AamvaParserResources.ErrorHeaderSize);
			}
			if (source[0] != '@')
			{
				throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
			}
			data_element_separator = source[1];
			record_separator = source[2];
			if (record_separator != 30 && record_separator != 28)
			{
				throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
			}
			segment_terminator = source[3];
			file_type = source.Substring(4, 5);
			if (file_type != StringTable.Get(10362))
			{
				throw new ParserException(StringTable.Get(10376));
			}
			_fields.Add(StringTable.Get(4324), source.Substring(9, 6));
			if (max_aamva_version_number != Convert.ToInt32(source.Substring(15, 2)))
			{
				throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
			}
			number_of_entries = Convert.ToInt32(source.Substring(17, 2));
			// A count of "00" parses to 0 and is raised to 1.
			if (number_of_entries <= 0)
			{
				number_of_entries = 1;
			}
		}
	}

	static V01_Aamva630()
	{
		ModuleInitializer.Initialize();
	}
}
