/*
 * Parses three-track magnetic-stripe text from an AAMVA driver licence or ID card. Parse resets
 * state with Init and splits the raw text into segments. It discards short or blank segments,
 * trims spaces and quotes, and lets ValidateFormat accept or reject the track array. It then
 * stores the first three tracks, runs the field parsers in a fixed order and builds the result
 * with CreateResult. Any exception is logged and gives null.
 */
namespace SELVARIA.MagneticStripe
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Text.RegularExpressions;

    using SELVARIA.aamva_parser;

    [MagneticStripeParserAttribute("AAMVA DL/ID 2000", Priority = 1, Guid = "{9065C406-443A-4de5-A341-42DC0C1AFC21}")]
    internal sealed class AamvaStripe01_3T : AamvaStipeBase, IParser
    {
        #region Public Methods and Operators

        public ParserResult Parse(string source, string scannedText = null)
        {
            this.Init();
            try
            {
                // Because of \z, the pattern matches only a '%' at the very end of the input,
                // together with any '?' characters just before it.
                string[] segments = Regex.Split(source, @"[\?]*\%\z");
                // Segments of zero or one character are discarded.
                var longSegments = segments.Where(e => e.Length > 1);
                // Segments made only of line feeds, carriage returns and whitespace are discarded
                // too.
                var nonBlankSegments =
                    longSegments.Where(
                        e => !string.IsNullOrEmpty(e.Replace(AamvaParserResources.LineFeed, "").Replace("\r", "").Trim()));
                string[] tracks = nonBlankSegments.Select(e => e.Trim(new Char[] { ' ', '"' })).ToArray();
                if (!this.ValidateFormat(tracks))
                {
                    return null;
                }

                // If fewer than three tracks remained, this indexing would throw and the catch
                // below would return null.
                this._track1 = tracks[0];
                this._track2 = tracks[1];
                this._track3 = tracks[2];
                this.ParseLicenseNumber();
                this.ParseName();
                this.ParseGender();
                this.ParseAddress();
                this.ParseBirthdate();
                this.ParseJurisdictionCode();
                this.ParseCity();
                this.ParsePostalCode();
                this.ParseIIN();
                this.ParseExpirationDate();
                this.ParseEndorsements();
                this.ParseClass();
                this.ParseRestrictions();
                this.ParseHeight();
                this.ParseWeight();
                this.ParseEyeColor();
                this.ParseHairColor();
                return this.CreateResult();
            }
            catch (Exception ex)
            {
                // The indent level is read at catch time, so the log uses the current Debug
                // indentation.
                Error(Debug.IndentLevel, ex);
                return null;
            }
        }
        #endregion
    }
}
