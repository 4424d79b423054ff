/*
 * Shared base for machine-readable-zone parsers: holds the field dictionary, splits scanned text
 * into tracks and restores the debug indent level after errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELVARIA.MRZ
{
	abstract class MRBase : IParser
    {
        protected Dictionary<string, string> _fields;

        protected bool RemainingValidationsIgnored { get; set; }

        public abstract ParserResult Parse(string normalizedText, string scannedText);

        /// <summary>
        /// Splits on tab, CRLF or LF and drops short or blank pieces, e.g. "P&lt;UTO\r\n\r\nL898"
        /// gives "P&lt;UTO" and "L898".
        /// </summary>
        protected static string[] SplitTracks(string source)
        {
            return Regex.Split(source, "\t|\r\n|\n")
                .Where(i => i.Length > 1)
                .Where(i => !string.IsNullOrEmpty(i.Replace("\r", "").Replace("\0", "").Trim()))
                .ToArray();
        }

        protected static void Error(int indentLevel, Exception ex)
        {
            System.Diagnostics.Debug.IndentLevel = indentLevel;
        }

        protected MRBase()
        {
            _fields = new Dictionary<string, string>();
        }
    }
}
