/*
 * Parses an AAMVA PDF417 driver's license string into named fields. Parse resets the per-call
 * maps, checks and reads the fixed header, calls CreateDictionary, and then maps element codes
 * found in the data to field names through the mandatory and optional tables that the constructor
 * loads. Absent mandatory codes are recorded as failures, while absent optional codes are ignored.
 * Any exception is passed to Error and gives a null result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SELVARIA.MRZ;

namespace SELVARIA.AamvaPDF417
{
  [AamvaPDF417Parser("AAMVA DL/ID 2011", Priority = 1, Guid = "{76AEE826-FC11-4A1F-9247-1127F9C26932}")]
  sealed class V06 : AamvaPDF417, IParser
  {
    private int jurisdiction_version_number;

    //Reads an AAMVA DB RESOURCE
    private Dictionary<string, string> ReadDictionary(string dm)
    {
      Dictionary<string, string> codes = null;
      string[] ds = null;

      if (string.IsNullOrEmpty(dm))
        throw new System.ArgumentException("Empty dictionary");

      codes = new Dictionary<string, string>();
      string[] result = dm.Split(new char[] { '\n' });

      foreach (string s in result)
      {
        if (string.IsNullOrEmpty(s))
          continue;

        ds = s.Split(new char[] { '\t' });

        if (ds.Length < 2)
          continue;

        string code = ds[0].Trim(new char[] { ' ', '\t', '\r', '\n' });
        string value = ds[1].Trim(new char[] { ' ', '\t', '\r', '\n' });

        // When a code appears twice, the first line wins.
        if (!codes.ContainsKey(code))
          codes.Add(code, value);
      }
      return codes;
    }

    //Returns the parsed Result or null
    public ParserResult Parse(string data, string s2)
    {
      _fields = new Dictionary<string, string>();
      fields_desc = new Dictionary<string, string>();
      found_bar_codes = new Dictionary<string, string>();

      _fields.Add(MrzFields.DocumentType, Constants.DriversLicense);

      source = data;

      // The starting indent level is saved so that Error gets it even when an exception skips the
      // matching decrements.
      int _indent = Debug.IndentLevel;
      try
      {
        ++Debug.IndentLevel;
        GetHeaderData();
        --Debug.IndentLevel;

        CreateDictionary();

        ++Debug.IndentLevel;
        // Mandatory codes are processed before optional ones, so if both tables give the same
        // field name, the mandatory value is kept.
        ProcessCodes(mandatory, true);
        --Debug.IndentLevel;

        ++Debug.IndentLevel;
        ProcessCodes(optional, false);
        --Debug.IndentLevel;

        IdentityCardPresenter res = new IdentityCardPresenter(_fields);
        return new ParserResult(res,
          _fields.Keys.ToArray(), _failed.ToArray());
      }
      catch (SELVARIA.aamva_parser.ParserException ex)
      {
        Error(_indent, ex);
        return null;
      }
      catch (Exception ex)
      {
        Error(_indent, ex);
        return null;
      }
    }

    private void ProcessCodes(Dictionary<string, string> codes, bool _add)
    {
      string value;

      foreach (string code in codes.Keys)
      {
        // found_bar_codes keys are element codes, and the table value is the field name stored in
        // _fields; a name that is already present, such as DocumentType, is not overwritten.
        if (found_bar_codes.ContainsKey(code))
        {
          if (found_bar_codes.TryGetValue(code, out value))
          {
            string dictionary_translated_code = codes[code];
            if (!_fields.ContainsKey(dictionary_translated_code))
              _fields.Add(dictionary_translated_code, value);
          }
        }
        else if (_add)
          AddFailed(codes[code]);
      }
    }

    public V06()
      : base(21, 6, 0)
    {
      mandatory = ReadDictionary(AamvaParserResources.Aamva2D06MandatoryElements);
      optional = ReadDictionary(AamvaParserResources.Aamva2D06OptionalElements);
    }

    private void GetHeaderData()
    {
      // The source must be longer than header_length before the fixed offsets below are read.
      if (source.Length <= this.header_length)
        throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ErrorHeaderSize);

      if (source[0] != '@')
        throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ComplianceIndicatorNotFound);

      // The layout is '@', then three separator characters at 1 to 3, a five-character file type
      // at 4, a six-digit issuer number at 9, the version at 15, the jurisdiction version at 17
      // and the entry count at 19.
      data_element_separator = source[1];
      record_separator = source[2];
      segment_terminator = source[3];

      file_type = source.Substring(4, 5);
      _fields.Add(MrzFields.IssuerIdentificationNumber, source.Substring(9, 6));

      // Non-digit text makes Convert.ToInt32 throw FormatException, which Parse catches as a
      // general exception.
      if (max_aamva_version_number != Convert.ToInt32(source.Substring(15, 2)))
        throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.RecordSeparatorNotFound);

      jurisdiction_version_number = Convert.ToInt32(source.Substring(17, 2));

      number_of_entries = Convert.ToInt32(source.Substring(19, 2));
      // A count of zero or less is raised to 1.
      if (number_of_entries <= 0)
        number_of_entries = 1;
    }

  }
}
