/*
 * Turns a dictionary of raw identity-card fields, keyed by three-letter element codes or plain
 * names, into IDCardField properties for names, dates, address, physical description, issuer and
 * licence data. Every property reads through GetAnyValue, which returns the first non-empty value
 * among several candidate keys, and wraps direct field values with the AsEncoded helpers and
 * derived ones with the AsInferred helpers. When the type loads, a whitespace-separated resource
 * fills three lookup tables linking IIN, jurisdiction code and jurisdiction name, and reflection
 * registers one Schema per jurisdiction. The name, address, prefix and licence-number getters
 * first resolve that schema through IssuedBy or JurisdictionCode and let it override the generic
 * splitting. ToDictionary flattens the DataMember properties into strings.
 */
#pragma warning disable CS1591
namespace SELVARIA
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Collections;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using SELVARIA.Functional;
    using SELVARIA.Schemas;

    /// <summary>
    /// Everything here is computed from one field dictionary that no getter writes to. As a result,
    /// each derived value is recomputed on every read, except the schema full-name parse that is
    /// cached in _parsedFullName.
    /// </summary>
    public class IdentityCardPresenter : ISupportedFields, IAamvaDriverLicense
    {
        /// <summary>
        /// Upper-case name-suffix tokens. Several appear in more than one form, for example JR, JR.
        /// and JR.,.
        /// </summary>
        internal static string[] suffixes = new string[]
        {
            "BR",
            "JR",
            "JR.",
            "SR",
            "SR.",
            "JR.,",
            "SR.,",
            "III",
            "MD",
            "PHD",
            "PH.D",
            "M.D.",
            "4TH",
            "2ND",
            "3RD",
            "1ST",
            "III,",
            "MD,",
            "PHD,",
            "PH.D,",
            "M.D.,",
            "4TH,",
            "2ND,",
            "3RD,",
            "1ST,",
        };
        /// <summary>
        /// Characters trimmed from both ends of encoded names and addresses. They cover the comma,
        /// $ and @ delimiters used inside name fields, as well as whitespace, slashes, hyphen and
        /// caret.
        /// </summary>
        internal static readonly char[] nameSeparators = new[] { ',', '$', '@', ' ', '\\', '/', '-', '^', '\t', '\n', '\r', };
        /// <summary>
        /// A suffix counts only when a $, whitespace, @ or comma comes before it, and one of those
        /// or the end of the text comes after it. It is captured in the group named suffix, and
        /// every use passes IgnoreCase. So in 'SMITH JR,JOHN' the text ' JR,' matches and the group
        /// holds JR. Neither 'JRSMITH' nor a token that is just 'JR' with nothing before it
        /// matches.
        /// </summary>
        private const string pattern = @"([\$\s@,])(?<suffix>JR|SR|JR\.|SR\.|III|II|IV|MD|PHD|PH\.D|M\.D\.|4TH|2ND|3RD|1ST|4TH|IV|5TH|6TH|7TH|VIII|VII|8TH|VI|9TH)([\$\s@,]|$)";
        /// <summary>
        /// The caller's dictionary, kept by reference. ParsedFields hands back the same instance,
        /// so later edits to it change what every getter returns.
        /// </summary>
        private readonly Dictionary<string, string> fields;
        /// <summary>
        /// Holds the first non-null FullName a schema produced. Once set, it is returned for every
        /// later name parse, whatever text is passed in.
        /// </summary>
        private SELVARIA.Schemas.FullName _parsedFullName;
        /// <summary>
        /// These three tables are filled by the static constructor from one resource: IIN to
        /// jurisdiction name, jurisdiction code to IIN, and IIN to jurisdiction code. Field
        /// initializers run before the static constructor body, so all three exist, empty, when it
        /// starts adding.
        /// </summary>
        private static readonly Dictionary<string, string> iinToJurisdictionName = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> jurisdictionCodeToIIN = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> iinToJurisdictionCode = new Dictionary<string, string>();
        /// <summary>
        /// Built during type initialization. Any exception while building it makes every later use
        /// of the class fail with a type initialization error.
        /// </summary>
        private static readonly Dictionary<string, Schema> schemas = IdentityCardPresenter.CreateSchemes();

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentityCardPresenter"/> class.
        /// </summary>
        /// <param name="fields">The fields.</param>
        /// <exception cref="System.ArgumentNullException">fields is null.</exception>
        public IdentityCardPresenter(Dictionary<string, string> fields)
        {
            // Rejecting null here lets GetAnyValue use the dictionary without a check of its own.
            if (fields == null)
                throw new ArgumentNullException("fields");

            this.fields = fields;
        }

        static IdentityCardPresenter()
        {
            // The resource text is split on both the platform newline and a bare \n, so it reads
            // the same whether its lines end in CRLF or LF. Empty lines are dropped.
            string[] items = AamvaParserResources.dliin.Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in items)
            {
                if (string.IsNullOrEmpty(item))
                    continue;
                // Each line is split on tabs and spaces into IIN, jurisdiction code and
                // jurisdiction name, in that order. Only the third token becomes the name, so any
                // words after it are ignored.
                string[] values = item.Trim().Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Lines with fewer than three tokens are skipped. Add throws on a repeated IIN or
                // code, which fails type initialization instead of keeping either entry.
                if (values.Length >= 3)
                {
                    iinToJurisdictionName.Add(values[0], values[2]);
                    jurisdictionCodeToIIN.Add(values[1], values[0]);
                    iinToJurisdictionCode.Add(values[0], values[1]);
                }
            }
        }
        /// <summary>
        /// Gets an uninitialize instance.
        /// </summary>
        public static IdentityCardPresenter Empty
        {
            get
            {
                // Each read returns a fresh instance over a new, empty dictionary, so no field
                // lookup on it ever finds a value.
                return new IdentityCardPresenter(new Dictionary<string, string>());
            }
        }
        /// <summary>
        /// Gets the presenter's parsed fields.
        /// </summary>
        public Dictionary<string, string> ParsedFields
        {
            get
            {
                return this.fields;
            }
        }
        /// <summary>
        /// Gets or sets the presenter's parser type.
        /// </summary>
        public ParserType ParserType { get; set; }
        /// <summary>
        /// Tries MMddyyyy first and yyyyMMdd second, and returns null when neither fits. For
        /// example, '01311990' parses as 31 January 1990 on the first try. '19900131' fails the
        /// first format because the month would be 19, then parses on the second. A string valid in
        /// both, such as '12011201', takes the MMddyyyy reading.
        /// </summary>
        private static DateTime? Parse(string value)
        {
            DateTime result;
            bool isParsed = value.TryParseExact("MMddyyyy", null, DateTimeStyles.None, out result)
                        || value.TryParseExact("yyyyMMdd", null, DateTimeStyles.None, out result);
            return isParsed ? result : (DateTime?)null;
        }
        private string GetIIN()
        {
            return GetAnyValue("DBJ", "IIN");
        }
        private string GetJurisdictionCode()
        {
            // Returns the first non-empty value among DAJ, DAG, DAK, DAI and then the named keys.
            // DAG, DAK and DAI are also read by Address1, Address2 and City, so the same text can
            // surface in both places.
            return GetAnyValue("DAJ", "DAG", "DAK", "DAI", "JurisdictionCode", "MailingJurisdictionCode");
        }
        private string GetDocumentType()
        {
            return this.GetAnyValue("DCA", "DocumentType");
        }
        private static Dictionary<string, Schema> CreateSchemes()
        {
            Dictionary<string, Schema> result = new Dictionary<string, Schema>();
            Type[] types = Assembly.GetExecutingAssembly().GetTypes();
            foreach (Type type in types)
            {
                // Every type in this assembly that carries SchemaAttribute is created through its
                // public parameterless constructor and stored under the attribute's Jurisdiction.
                // Creation throws during type initialization if such a type has no such
                // constructor, does not derive from Schema, or shares a Jurisdiction with another
                // type.
                SchemaAttribute attr = (SchemaAttribute)Attribute.GetCustomAttribute(type, typeof(SELVARIA.Schemas.SchemaAttribute));
                if (attr != null)
                {
                    Schema schemaToAdd = (Schema)Assembly.GetExecutingAssembly().CreateInstance(type.FullName);
                    result.Add(attr.Jurisdiction, schemaToAdd);
                }
            }
            return result;
        }
        private Schema GetSchema()
        {
            // The jurisdiction code comes from IssuedBy, which maps the IIN, and only then from
            // JurisdictionCode. If neither yields a code, or no schema is registered under it,
            // null is returned and callers fall back to generic splitting. Nothing is cached, so
            // each call repeats the IIN and code lookups.
            string jCode = IDCardHelper.Return(IDCardHelper.EncodedOrInferred(this.IssuedBy), null);
            if (string.IsNullOrEmpty(jCode))
                jCode = IDCardHelper.Return(IDCardHelper.EncodedOrInferred(this.JurisdictionCode), null);
            if (string.IsNullOrEmpty(jCode))
                return null;
            Schema schema;
            return schemas.TryGetValue(jCode, out schema) ? schema : null;
        }
        /// <summary>
        /// Returns the first key whose value is non-empty. Before returning, it replaces any
        /// whitespace run just before a caret with a comma and trims the ends, so 'SMITH ^JOHN '
        /// becomes 'SMITH,^JOHN'. It returns an empty string, never null, when no key has a value,
        /// so callers can test with IsNullOrEmpty and call string methods directly.
        /// </summary>
        internal string GetAnyValue(params string[] keys)
        {
            if (keys == null) throw new ArgumentNullException(nameof(keys));

            foreach (string key in keys)
            {
                string value;
                // A key that is present but empty does not end the search; the next key is tried.
                if (this.fields.TryGetValue(key, out value) && !string.IsNullOrEmpty(value))
                    return Regex.Replace(value, @"\s+(?=\^)", ",").Trim();
            }
            return string.Empty;
        }
        private string GetFirstNameFromDAC(Schema schema)
        {
            string fieldDAC = GetAnyValue("DAC");
            if (string.IsNullOrEmpty(fieldDAC))
                return string.Empty;

            string result = string.Empty;
            // The schema is consulted only when DAC has text. Its result is used as soon as
            // FirstName reports true; otherwise the DAC text is split generically.
            if (schema != null && schema.FirstName(this, ref result))
                return result;

            return this.ParseFirstNameFromDAC(fieldDAC, schema);
        }
        /// <summary>
        /// A schema that parses full names wins. Otherwise DAC is split on comma, $ and @, and
        /// suffixes are removed. Three or more parts give the second part, two parts give the first
        /// word of the second part, and one part gives the first space-separated word. So
        /// 'SMITH,JOHN PAUL' yields JOHN, and 'JOHN PAUL SMITH' also yields JOHN.
        /// </summary>
        private string ParseFirstNameFromDAC(string fieldDAC, Schema schema)
        {
            string[] parsedDAC = fieldDAC.Split(new[] { ',', '$', '@' }, StringSplitOptions.RemoveEmptyEntries);

            var fullName = ParseFullName(fieldDAC, schema);
            if (fullName != null)
            {
                return fullName.FirstName;
            }

            parsedDAC = this.RemoveSuffix(parsedDAC);
            if (parsedDAC.Length > 2)
            {
                return parsedDAC[1];
            }

            if (parsedDAC.Length > 1)
            {
                parsedDAC = parsedDAC[1].Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                return parsedDAC[0];
            }

            parsedDAC = fieldDAC.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            return parsedDAC[0];
        }
        /// <summary>
        /// Arrays of two or fewer parts come back unchanged. Otherwise a suffix in the second part
        /// is dropped; failing that, a suffix in the last part is dropped; failing that, a
        /// one-letter second part makes the last part rotate to the front. Because pattern needs a
        /// separator before the suffix, 'SMITH, JR,JOHN' splits into SMITH, ' JR' and JOHN and
        /// loses ' JR'. By contrast, 'SMITH,JR,JOHN' keeps JR.
        /// </summary>
        private string[] RemoveSuffix(string[] parsedDAC)
        {
            if (parsedDAC.Length <= 2)
                return parsedDAC;

            if (Regex.Match(parsedDAC[1], pattern, RegexOptions.IgnoreCase).Success)
            {
                var temp = parsedDAC.ToList();
                temp.RemoveAt(1);
                return temp.ToArray();
            }
            else if (Regex.Match(parsedDAC.Last(), pattern, RegexOptions.IgnoreCase).Success)
            {
                return parsedDAC.Take(parsedDAC.Length - 1).ToArray();
            }
            else if (parsedDAC[1].Length == 1)
            {
                // For example, DOE, A, JOHN becomes JOHN, DOE, A, so callers read JOHN at index 0,
                // DOE at index 1 and A at index 2.
                return this.RotateRight(parsedDAC);
            }
            else
            {
                return parsedDAC;
            }
        }
        /// <summary>
        /// Moves the last element to the front and shifts the rest one place right. Last needs at
        /// least one element, and the only caller rotates arrays of three or more.
        /// </summary>
        private string[] RotateRight(string[] array)
        {
            var temp = array.Take(array.Length - 1).ToList();
            temp.Insert(0, array.Last());
            return temp.ToArray();
        }
        private string[] RotateLeft(string[] array)
        {
            var temp = array.Skip(1).ToList();
            temp.Add(array.First());
            return temp.ToArray();
        }
        protected string GetLastName()
        {
            string value = GetAnyValue("DAC");
            string output = GetAnyValue("DCT");
            Schema schema = GetSchema();
            // DCT is the starting candidate. A schema may rewrite it through the ref argument, and
            // its bool result is ignored here. Any non-empty text left in output is returned
            // before DAC is parsed.
            if (schema != null)
                schema.LastName(this, ref output);
            if (!string.IsNullOrEmpty(output))
                return output;
            return this.ParseLastName(value, schema);
        }
        protected string GetFirstName()
        {
            string firstNameFromGivenName = GetFirstNameFromGivenName();
            Schema schema = GetSchema();
            if (schema != null)
                schema.FirstName(this, ref firstNameFromGivenName);
            // GetFirstNameFromGivenName returns text whenever DAC or DAD holds anything other than
            // separators. So this DAC-parsing fallback runs only when both are empty or
            // separator-only, or when a schema clears the value.
            if (!string.IsNullOrEmpty(firstNameFromGivenName))
                return firstNameFromGivenName.Trim();
            return GetFirstNameFromDAC(schema).Trim();
        }
        protected string GetMiddleName()
        {
            // Follows the same path as GetFirstName, using the remainder after the first word.
            // Here the text is trimmed before the schema sees it, not after.
            string middleNameFromGivenName = GetMiddleNameFromGivenName().Trim();
            Schema schema = GetSchema();
            if (schema != null)
                schema.MiddleName(this, ref middleNameFromGivenName);
            if (!string.IsNullOrEmpty(middleNameFromGivenName))
                return middleNameFromGivenName;
            return GetMiddleNameFromDAC(schema).Trim();
        }
        private string ParseLastName(string fieldDAC, Schema schema)
        {
            string[] parsedDAC = fieldDAC.Split(new[] { ',', '$', '@' }, StringSplitOptions.RemoveEmptyEntries);

            var fullName = ParseFullName(fieldDAC, schema);
            if (fullName != null)
            {
                return fullName.LastName;
            }

            // With two or more parts left after suffix removal, the first part is the surname, so
            // 'SMITH,JOHN' yields SMITH.
            parsedDAC = RemoveSuffix(parsedDAC);
            if (parsedDAC.Length > 1)
            {
                return parsedDAC[0];
            }

            // Single-part text is read as given names followed by a surname. Suffixes are blanked,
            // then the text is split into at most three words and the third is the surname. 'JOHN
            // PAUL SMITH JR' becomes 'JOHN PAUL SMITH' and yields SMITH. Because of the limit of
            // three, 'A B C D' yields 'C D'. 'JOHN SMITH' yields SMITH, and a single word yields
            // empty.
            parsedDAC = RemoveSuffix(fieldDAC).Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parsedDAC.Length > 2)
                return parsedDAC[2];

            if (parsedDAC.Length > 1)
                return parsedDAC[1];

            return string.Empty;
        }
        private SELVARIA.Schemas.FullName ParseFullName(string value, Schema schema)
        {
            if (schema == null)
            {
                return null;
            }

            // Only a schema parses full names, so null is returned without one. The schema is
            // asked again after a null result but never after a non-null one. The cached result is
            // shared by first, middle and last name parsing for the life of this instance.
            _parsedFullName = _parsedFullName ?? schema.ParseFullName(value);
            return _parsedFullName;
        }

        /// <summary>
        /// Replaces each suffix match, together with the separators around it, by one space, so
        /// 'SMITH JR,JOHN' becomes 'SMITH JOHN'. A match consumes its trailing separator, so in
        /// back-to-back suffixes such as ' JR SR ' only the first is replaced.
        /// </summary>
        internal static string RemoveSuffix(string fieldDAC)
        {
            fieldDAC = Regex.Replace(fieldDAC, pattern, " ", RegexOptions.IgnoreCase);
            return fieldDAC;
        }

        protected string GetFirstNameFromGivenName()
        {
            string fieldDAC = GetAnyValue("DAC", "DAD");
            // Splits into at most two pieces on comma, space, $ or @. The first piece is the first
            // word, and everything after the first separator stays together, so 'JOHN PAUL SMITH'
            // gives JOHN.
            string[] parsedDAC = fieldDAC.Trim().Split(new[] { ',', ' ', '$', '@' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parsedDAC.Length > 0)
                return parsedDAC[0];
            return string.Empty;
        }
        protected string GetMiddleNameFromGivenName()
        {
            string fieldDAC = GetAnyValue("DAC", "DAD");
            // Uses the same split as the first-name helper but returns the whole remainder. So
            // 'JOHN PAUL SMITH' gives 'PAUL SMITH', and a one-word value gives empty.
            string[] parsedDAC = fieldDAC.Trim().Split(new[] { ',', ' ', '$', '@' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parsedDAC.Length == 2)
                return parsedDAC[1];
            return string.Empty;
        }
        private string GetMiddleNameFromDAC(Schema schema)
        {
            string fieldDAC = GetAnyValue("DAC");
            string result = this.GetAnyValue("DAE");
            // DAE is the starting value and is returned only when a schema's MiddleName reports
            // true. Without a schema, DAE is not used here and DAC is parsed instead.
            if (schema != null && schema.MiddleName(this, ref result))
                return result;

            return this.ParseMiddleNameFromDAC(fieldDAC, schema);
        }
        private string ParseMiddleNameFromDAC(string fieldDAC, Schema schema)
        {
            string[] parsedDAC = fieldDAC.Split(new[] { ',', '$', '@' }, StringSplitOptions.RemoveEmptyEntries);

            var fullName = ParseFullName(fieldDAC, schema);
            if (fullName != null)
            {
                return fullName.MiddleName;
            }

            parsedDAC = this.RemoveSuffix(parsedDAC);

            // After suffix removal, three or more parts give the third part, so 'SMITH,JOHN,PAUL'
            // yields PAUL.
            if (parsedDAC.Length > 2)
            {
                return parsedDAC[2];
            }

            if (parsedDAC.Length > 1)
            {
                // With two parts, the second part is split once on a space and everything after
                // its first word is the middle name. So 'SMITH,JOHN PAUL LEE' yields 'PAUL LEE',
                // and 'SMITH,JOHN' yields empty.
                parsedDAC = parsedDAC[1].Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (parsedDAC.Length > 1)
                    return parsedDAC[parsedDAC.Length - 1];
            }
            else
            {
                // With one part, suffixes are blanked and the middle of three words is taken, so
                // 'JOHN PAUL SMITH' yields PAUL. Fewer than three words yield empty.
                parsedDAC = RemoveSuffix(fieldDAC).Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (parsedDAC.Length > 2)
                    return parsedDAC[1];
            }
            return string.Empty;
        }
        private string GetNameSuffixFromDAC()
        {
            var schema = GetSchema();
            string result = string.Empty;
            string dac = GetAnyValue("DAC");
            // A schema's NameSuffix result is returned when it reports true. Otherwise DCU is
            // searched, or DAC when DCU is empty, and only the first suffix match is returned.
            // 'SMITH JR,JOHN' gives JR, but a suffix at the very start of the text, with no
            // separator before it, is not found.
            if (schema != null && schema.NameSuffix(this, ref result))
                return result;

            string value = GetAnyValue("DCU");
            if (string.IsNullOrEmpty(value))
                value = dac;
            Match match = Regex.Match(value, pattern, RegexOptions.IgnoreCase);
            if (match.Success)
                result = match.Groups["suffix"].Value;
            return result ?? string.Empty;
        }
        /// <summary>
        /// Converts the presenter nicely.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> ToDictionary()
        {
            Dictionary<string, string> output = new Dictionary<string, string>();
            // Every public property is read, the static Empty included and whether or not it has
            // DataMember. The read happens outside the try, so an exception thrown by a getter
            // leaves ToDictionary.
            PropertyInfo[] propertyInfoArray = this.GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in propertyInfoArray)
            {
                string name = propertyInfo.Name;
                object value = propertyInfo.GetValue(this, null) ?? string.Empty;
                // Only DataMember properties are written. So CardRevisionDate, ComplianceType,
                // HAZMATExpDate, OrganDonor, Veteran, LimitedDurationDocument, VehicleClassCode
                // and the three description properties never appear. The vehicle class still
                // appears under the name ClassificationCode.
                if (propertyInfo.GetCustomAttributes(false).OfType<DataMemberAttribute>().Any())
                {
                    try
                    {
                        // A date field is first added in MM/dd/yyyy form. If its ToString text is
                        // non-empty, the later Add under the same name throws on the duplicate
                        // key, and the catch leaves the formatted date in place. Any other failing
                        // Add is skipped in the same way.
                        if (value is IDCardField<DateTime?>)
                        {
                            DateTime? dt = ((IDCardField<DateTime?>)value).Value;
                            if (dt != null)
                                output.Add(name, ((IDCardField<DateTime?>)value).Value.Value.ToString("MM/dd/yyyy"));
                        }
                        // Null property values became empty strings when read, so ToString always
                        // has an object to work on, and an empty result adds no entry.
                        string text = value.ToString();
                        if (!string.IsNullOrEmpty(text))
                            output.Add(name, text);
                    }
                    catch (Exception) { }
                }
            }
            return output;
        }
        private string GetCountry()
        {
            // An explicit country wins. Otherwise the DAI value is converted with
            // ISO3166Alpha3Converter.ToCountry. Only when DAI is also empty is the country derived
            // from the jurisdiction abbreviation, which may itself come from the IIN table.
            string value = GetAnyValue("DCG", "Country", "CountryCode").Trim();
            if (string.IsNullOrEmpty(value))
            {
                string code = GetAnyValue("DAI");
                if (string.IsNullOrEmpty(code))
                    return AnsiD20.JC.GetCountry(GetJurisdictionAbbreviation());
                return ISO3166Alpha3Converter.ToCountry(code);
            }
            return value;
        }
        private string GetJurisdictionAbbreviation()
        {
            string value = this.GetJurisdictionCode();
            if (string.IsNullOrEmpty(value))
            {
                string iin = GetIIN();
                if (!string.IsNullOrEmpty(iin))
                    iinToJurisdictionCode.TryGetValue(iin, out value);
            }
            // TryGetValue sets value to null on a miss, hence the coalesce to empty.
            return value ?? string.Empty;
        }
        private string GetSex()
        {
            string value = this.GetAnyValue("DBC", "Gender");
            // Matching is exact and case-sensitive, so 'm', 'Male' or '9' all give empty.
            switch (value)
            {
                case "1":
                case "01":
                case "M":
                    return "M";
                case "2":
                case "02":
                case "F":
                    return "F";
                default:
                    return string.Empty;
            }
        }
        private string GetHeight()
        {
            string heightFeetInches = this.GetAnyValue("DAU", "HeightFT");
            string heightCm = this.GetAnyValue("DAU_CM", "HeightCM");
            string heightText = this.GetAnyValue("DAU_TEXT");

            // Free text wins over feet and inches, which wins over centimetres. A feet-inches
            // value gets a hyphen after its first character and a trailing quote mark, so '511'
            // becomes 5-11". A centimetre value '180' becomes '180 cm'.
            if (!string.IsNullOrEmpty(heightText))
                return heightText;

            if (!string.IsNullOrEmpty(heightFeetInches))
                return heightFeetInches.Insert(1, "-") + "\"";

            return !string.IsNullOrEmpty(heightCm) ? heightCm + " cm" : heightText;
        }
        private bool? HasMatch(string key, string expectedValue)
        {
            string value = this.GetAnyValue(key);
            // Three-way result: null when the key is absent or empty, true only for exactly '1',
            // and false for any other text such as '0' or 'Y'.
            return string.IsNullOrEmpty(value) ? (bool?)null : value == expectedValue;
        }
        private bool? IsOrganDonor()
        {
            return this.HasMatch("DDK", "1");
        }
        private bool? IsVeteran()
        {
            return this.HasMatch("DDL", "1");
        }
        private bool? IsLimitedDurationDocument()
        {
            return this.HasMatch("DDA", "1");
        }
        private char? GetComplianceType()
        {
            string value = this.GetAnyValue("DDH");
            if (string.IsNullOrEmpty(value))
                return null;
            // Only a single character is accepted. Longer text such as 'FF' gives null, as if the
            // key were absent.
            if (value.Length > 1)
                return null;
            return value.First();
        }

        /// <summary>
        /// Gets the country code.
        /// </summary>
        /// <value>
        /// The country code.
        /// </value>
        [DataMember]
        public IDCardField<string> CountryCode
        {
            get
            {
                // A country value found in the fields is returned as encoded, unchanged.
                string value = this.GetAnyValue("DCG", "Country", "CountryCode");
                if (!string.IsNullOrEmpty(value))
                {
                    return IDCardHelper.AsEncodedOrEmpty(value);
                }
                string country = this.GetCountry();
                value = ISO3166Alpha3Converter.ToCode(country);
                // Otherwise the derived country is turned into a code. When that yields nothing
                // but the derived text passes ISO3166Alpha3Converter.IsValid, the text itself is
                // returned as inferred. Any other empty conversion gives an empty inferred field.
                if (string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(country) && ISO3166Alpha3Converter.IsValid(country))
                {
                    return IDCardHelper.AsInferredOrEmpty(country);
                }
                else
                {
                    return IDCardHelper.AsInferredOrEmpty(value);
                }
            }
        }
        /// <summary>
        /// Gets the type of the document.
        /// </summary>
        /// <value>
        /// The type of the document.
        /// </value>
        [DataMember]
        public IDCardField<string> DocumentType
        {
            get
            {
                string value = this.GetDocumentType();
                return IDCardHelper.AsInferredOrEmpty(value);
            }
        }
        /// <summary>
        /// Gets or sets the parser global unique identifier based on IIN and specification (if applicable).
        /// </summary>
        [DataMember]
        public IDCardField<Guid> ParserGuid { get; set; }
        /// <summary>
        /// Gets or sets the parser's specification.
        /// </summary>
        [DataMember]
        public IDCardField<string> Specification { get; set; }
        /// <summary>
        /// Gets the address 1.
        /// </summary>
        /// <value>
        /// The address 1.
        /// </value>
        [DataMember]
        public IDCardField<string> Address1
        {
            get
            {
                string fieldValue = this.GetAnyValue("DAG", "DAO", "MailingAddress");

                // When no address key has text, Nothing is returned without resolving a schema.
                if (string.IsNullOrEmpty(fieldValue))
                {
                    return IDCardHelper.AsNothing(fieldValue);
                }

                var schema = GetSchema();

                if (schema != null)
                {
                    // The schema's bool result is ignored, so any rewrite it makes through ref is
                    // kept. LicenseNumber, by contrast, keeps a rewrite only on true.
                    schema.Address(this, ref fieldValue);
                }
                // Edge separators such as commas, $, caret or whitespace are stripped after the
                // schema runs, so '$123 MAIN ST$' becomes '123 MAIN ST'.
                return IDCardHelper.AsEncodedOrEmpty(fieldValue.Trim(nameSeparators));
            }
        }
        /// <summary>
        /// Gets the address 2.
        /// </summary>
        /// <value>
        /// The address 2.
        /// </value>
        [DataMember]
        public IDCardField<string> Address2
        {
            get
            {
                // DAH is preferred, then DCN, then DAK. The schema step and the trimming match
                // Address1.
                string fieldValue = this.GetAnyValue("DAH", "DCN", "DAK");

                if (string.IsNullOrEmpty(fieldValue))
                {
                    return IDCardHelper.AsNothing(fieldValue);
                }

                var schema = GetSchema();

                if (schema != null)
                {
                    schema.Address(this, ref fieldValue);
                }
                return IDCardHelper.AsEncodedOrEmpty(fieldValue.Trim(nameSeparators));
            }
        }
        /// <summary>
        /// Gets the birthdate.
        /// </summary>
        /// <value>
        /// The birthdate.
        /// </value>
        [DataMember]
        public IDCardField<DateTime?> Birthdate
        {
            get
            {
                string fieldValue = this.GetAnyValue("DBB", "Birthdate", "DateOfBirth");
                // Text that fits neither date format gives Nothing rather than an error.
                DateTime? dt = Parse(fieldValue);
                if (dt == null)
                    return IDCardField<DateTime?>.Nothing();
                return IDCardField<DateTime?>.Encoded(dt);
            }
        }
        /// <summary>
        /// Has no DataMember, so ToDictionary leaves this out. AsEncodedOrNothing gets HasValue as
        /// its test, so a missing or unparseable value counts as absent.
        /// </summary>
        public IDCardField<DateTime?> CardRevisionDate
        {
            get
            {
                DateTime? value = Parse(this.GetAnyValue("DDI"));
                return IDCardHelper.AsEncodedOrNothing(value, dt => dt.HasValue);
            }
        }
        /// <summary>
        /// Gets the city.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        [DataMember]
        public IDCardField<string> City
        {
            get
            {
                // DAI, read first here, is the same key GetCountry passes to
                // ISO3166Alpha3Converter.ToCountry.
                string val = this.GetAnyValue("DAI", "DCM", "MailingCity");
                return IDCardHelper.AsEncodedOrEmpty(val);
            }
        }
        /// <summary>
        /// Gets the classification code.
        /// </summary>
        /// <remarks>Was deprecated in the standard and replaced by VehicleClass Code</remarks>
        /// <value>
        /// The classification code.
        /// </value>
        [Obsolete("Was replaced by VehicleClassCode in the standard")]
        [DataMember]
        public IDCardField<string> ClassificationCode
        {
            get
            {
                // Returns what VehicleClassCode builds, so both read DCA, DCE, DCO and
                // ClassificationCode. ToDictionary exports the vehicle class under this name.
                return this.VehicleClassCode;
            }
        }
        /// <summary>
        /// A single character from DDH, or Nothing; not exported by ToDictionary.
        /// </summary>
        public IDCardField<char?> ComplianceType
        {
            get
            {
                char? value = GetComplianceType();
                return IDCardHelper.AsEncodedOrNothing(value, e => e.HasValue);
            }
        }
        /// <summary>
        /// Gets the country.
        /// </summary>
        /// <value>
        /// The country.
        /// </value>
        [DataMember]
        public IDCardField<string> Country
        {
            get
            {
                string val = this.GetCountry();
                return IDCardHelper.AsEncodedOrEmpty(val);
            }
        }
        /// <summary>
        /// Gets the description associated with a specific value in DCF
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public IDCardField<string> EndorsementCodeDescription
        {
            get
            {
                return IDCardHelper.AsEncodedOrEmpty(GetAnyValue("DCY"));
            }
        }
        /// <summary>
        /// Gets the endorsement code.
        /// </summary>
        /// <value>
        /// The endorsement code.
        /// </value>
        [DataMember]
        public IDCardField<string> EndorsementsCode
        {
            get
            {
                string val = this.GetAnyValue("DCD", "DCF", "EndorsementsCode");
                return IDCardHelper.AsEncodedOrEmpty(val);
            }
        }
        /// <summary>
        /// Gets the expiration date.
        /// </summary>
        /// <value>
        /// The expiration date.
        /// </value>
        [DataMember]
        public IDCardField<DateTime?> ExpirationDate
        {
            get
            {
                DateTime? expirationDate = Parse(this.GetAnyValue("DBA", "ExpirationDate"));
                return IDCardHelper.AsEncodedOrNothing(expirationDate, dt => dt.HasValue);
            }
        }
        /// <summary>
        /// Gets the color of the eye.
        /// </summary>
        /// <value>
        /// The color of the eye.
        /// </value>
        [DataMember]
        public IDCardField<string> EyeColor
        {
            get
            {
                // The raw code goes to AnsiD20.EyeColor.GetColor even when empty; unlike
                // HairColor, there is no early Nothing.
                string colorCode = this.GetAnyValue("DAY", "EyeColor");
                return IDCardHelper.AsEncodedOrEmpty(AnsiD20.EyeColor.GetColor(colorCode));
            }
        }
        /// <summary>
        /// Gets the first name.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        [DataMember]
        public IDCardField<string> FirstName
        {
            get
            {
                // DAC is taken as the first name directly, with DCT and FirstName as fallbacks.
                // Only when all three are empty does GetFirstName run, and its given-name split
                // then reads DAD.
                string encodedFirstName = this.GetAnyValue("DAC", "DCT", "FirstName").Trim();

                if (!string.IsNullOrEmpty(encodedFirstName))
                {
                    return IDCardHelper.AsEncodedOrEmpty(IDCardHelper.RemoveSuffix(encodedFirstName).Trim(nameSeparators));
                }

                return IDCardHelper.AsInferredOrEmpty(GetFirstName().Trim());
            }
        }
        /// <summary>
        /// Gets the full name.
        /// </summary>
        /// <value>
        /// The full name.
        /// </value>
        [DataMember]
        public IDCardField<string> FullName
        {
            get
            {
                string fieldValue = this.GetAnyValue("DAA", "Name");

                if (!string.IsNullOrEmpty(fieldValue))
                {
                    // Runs of spaces collapse to one and edge separators are trimmed, so 'SMITH,
                    // JOHN$' becomes 'SMITH, JOHN'.
                    return IDCardHelper.AsEncodedOrEmpty(Regex.Replace(fieldValue, "[ ]+", " ").Replace("  ", " ").Trim(nameSeparators));
                }

                // Without DAA or Name, the text forms of FirstName, MiddleName, LastName and
                // NameSuffix are joined by single spaces and trimmed at the ends only. Each of
                // those getters runs again here.
                return IDCardHelper.AsInferredOrEmpty(string.Format("{0} {1} {2} {3}", FirstName, MiddleName, LastName, NameSuffix).Trim());
            }
        }
        /// <summary>
        /// Gets the gender.
        /// </summary>
        /// <value>
        /// The gender.
        /// </value>
        [DataMember]
        public IDCardField<string> Gender
        {
            get
            {
                string val = this.GetSex();
                return IDCardHelper.AsEncodedOrEmpty(val);
            }
        }
        /// <summary>
        /// Gets the color of the hair.
        /// </summary>
        /// <value>
        /// The color of the hair.
        /// </value>
        [DataMember]
        public IDCardField<string> HairColor
        {
            get
            {
                string hairColor = this.GetAnyValue("DAZ", "HairColor");
                // An empty code gives Nothing before the color lookup runs.
                if(string.IsNullOrEmpty(hairColor))
                    return IDCardField<string>.Nothing();
                return IDCardHelper.AsEncodedOrEmpty(AnsiD20.HairColor.GetColor(hairColor));
            }
        }
        public IDCardField<DateTime?> HAZMATExpDate
        {
            get
            {
                DateTime? value = Parse(this.GetAnyValue("DDF"));
                return IDCardHelper.AsEncodedOrNothing(value, dt => dt.HasValue);
            }
        }
        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        [DataMember]
        public IDCardField<string> Height
        {
            get
            {
                string val = this.GetHeight();
                return IDCardHelper.AsEncodedOrEmpty(val);
            }
        }
        /// <summary>
        /// Gets the issuer identification number.
        /// </summary>
        /// <value>
        /// The IIN.
        /// </value>
        [DataMember]
        public IDCardField<string> IIN
        {
            get
            {
                string value = this.GetIIN();
                // An IIN from the fields counts only when the resource table knows it. An unknown
                // one is dropped, and the IIN is inferred from the jurisdiction code instead, or
                // Nothing is returned.
                if (!string.IsNullOrEmpty(value) && iinToJurisdictionName.ContainsKey(value))
                {
                    return IDCardHelper.AsEncodedOrEmpty(value);
                }
                string jCode = GetJurisdictionCode();
                if (!string.IsNullOrEmpty(jCode) && jurisdictionCodeToIIN.TryGetValue(jCode, out value))
                    return IDCardHelper.AsInferredOrEmpty(value);
                return IDCardField<string>.Nothing();
            }
        }
        /// <summary>
        /// Gets the contents of the document issue date field.
        /// </summary>
        /// <value>
        /// The issue date.
        /// </value>
        [DataMember]
        public IDCardField<DateTime?> IssueDate
        {
            get
            {
                DateTime? issueDate = Parse(this.GetAnyValue("DBD", "IssueDate"));
                return IDCardHelper.AsEncodedOrNothing(issueDate, dt => dt.HasValue);
            }
        }
        /// <summary>
        /// Gets the issued by.
        /// </summary>
        /// <value>
        /// The issued by.
        /// </value>
        [DataMember]
        public IDCardField<string> IssuedBy
        {
            get
            {
                // Depends on IIN, which in turn may read the jurisdiction code. GetSchema tries
                // this first, so the schema choice follows the IIN table before any jurisdiction
                // field.
                string iin = IDCardHelper.Return(IDCardHelper.EncodedOrInferred(this.IIN), null);
                if (iin == null)
                    return IDCardField<string>.Nothing();
                string jurisdictionCode;
                if (iinToJurisdictionCode.TryGetValue(iin, out jurisdictionCode))
                    return IDCardHelper.AsInferredOrEmpty(jurisdictionCode);
                return IDCardField<string>.Nothing();
            }
        }
        /// <summary>
        /// Gets the contents of the jurisdiction code field.
        /// </summary>
        /// <value>
        /// The jurisdiction code.
        /// </value>
        [DataMember]
        public IDCardField<string> JurisdictionCode
        {
            get
            {
                // Wrapped as encoded even when the abbreviation came from the IIN table rather
                // than from a field.
                var jurisdictionCode = GetJurisdictionAbbreviation();
                return IDCardHelper.AsEncodedOrEmpty(jurisdictionCode);
            }
        }
        /// <summary>
        /// Gets the last name.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
        [DataMember]
        public IDCardField<string> LastName
        {
            get
            {
                // DAD and LastName are taken as the surname directly. With both empty, GetLastName
                // starts from DCT and then parses DAC.
                string encodedLastName = this.GetAnyValue("DAD", "LastName").Trim();

                if (!string.IsNullOrEmpty(encodedLastName))
                {
                    encodedLastName = IDCardHelper.RemoveSuffix(encodedLastName).Trim(nameSeparators);
                    return IDCardHelper.AsEncodedOrEmpty(encodedLastName);
                }

                return IDCardHelper.AsInferredOrEmpty(GetLastName().Trim());
            }
        }
        /// <summary>
        /// Gets the license number.
        /// </summary>
        /// <value>
        /// The license number.
        /// </value>
        [DataMember]
        public IDCardField<string> LicenseNumber
        {
            get
            {
                string fieldValue = this.GetAnyValue("DAQ", "DLN", "DBK", "DBP", "LicenseNumber", "DocumentNumber");

                if (string.IsNullOrEmpty(fieldValue))
                {
                    return IDCardHelper.AsNothing(fieldValue);
                }

                var schema = GetSchema();

                string schemaValue = fieldValue;
                // The schema works on a copy, and its rewrite is kept only when it returns true;
                // an edit made before it returns false is discarded.
                if (schema != null && schema.LicenseNumber(this, ref schemaValue))
                {
                    fieldValue = schemaValue;
                }
                return IDCardHelper.AsEncodedOrEmpty(fieldValue);
            }
        }
        /// <summary>
        /// DDA of exactly '1' gives true, any other text false, and an absent key Nothing; not
        /// exported by ToDictionary.
        /// </summary>
        public IDCardField<bool?> LimitedDurationDocument
        {
            get
            {
                bool? value = this.IsLimitedDurationDocument();
                return IDCardHelper.AsEncodedOrNothing(value, e => e.HasValue);
            }
        }
        /// <summary>
        /// Gets the middle name.
        /// </summary>
        /// <value>
        /// The middle name.
        /// </value>
        [DataMember]
        public IDCardField<string> MiddleName
        {
            get
            {
                // Removes suffixes, then edge separators, then one leading or trailing comma, so
                // 'PAUL JR' becomes 'PAUL'.
                var withoutSuffix = new Func<string, string>(x => { return Regex.Replace(RemoveSuffix(x).Trim(nameSeparators), @"(^,|,$)", "", RegexOptions.IgnoreCase); });
                // DCU, which NameSuffix also reads, is the second key here, so its value becomes
                // the middle name whenever DAE is empty. A DCU of just 'JR' survives suffix
                // removal, because pattern needs a separator before it.
                string encodedMiddleName = this.GetAnyValue("DAE", "DCU", "MiddleName").Trim();
                if (!string.IsNullOrEmpty(encodedMiddleName))
                {
                    return IDCardHelper.AsEncodedOrEmpty(withoutSuffix(encodedMiddleName));
                }
                else
                {
                    return IDCardHelper.AsInferredOrEmpty(withoutSuffix(GetMiddleName()));
                }
            }
        }
        /// <summary>
        /// Gets the name prefix.
        /// </summary>
        /// <value>
        /// The name prefix.
        /// </value>
        [DataMember]
        public IDCardField<string> NamePrefix
        {
            get
            {
                string fieldValue = this.GetAnyValue("DAB");

                if (string.IsNullOrEmpty(fieldValue))
                {
                    return IDCardField<string>.Nothing();
                }

                var schema = GetSchema();
                if (schema != null)
                {
                    // The schema may rewrite the prefix through ref; its bool result is ignored.
                    schema.NamePrefix(this, ref fieldValue);
                }

                return IDCardHelper.AsEncodedOrEmpty(fieldValue);
            }
        }
        /// <summary>
        /// Gets the name suffix.
        /// </summary>
        /// <value>
        /// The name suffix.
        /// </value>
        [DataMember]
        public IDCardField<string> NameSuffix
        {
            get
            {
                // Removes one comma at either end, so ',JR,' becomes JR and 'JR.,' becomes 'JR.'.
                var cutOffSuffix = new Func<string, string>(x => Regex.Replace(x, @"(^,|,$)", "", RegexOptions.IgnoreCase));
                string encodedNameSuffix = this.GetAnyValue("DCU");
                if (!string.IsNullOrEmpty(encodedNameSuffix))
                {
                    return IDCardHelper.AsEncodedOrEmpty(cutOffSuffix(encodedNameSuffix));
                }
                else
                {
                    // Without DCU, the suffix comes from the schema or is found in DAC by pattern.
                    return IDCardHelper.AsInferredOrEmpty(cutOffSuffix(this.GetNameSuffixFromDAC()));
                }
            }
        }
        /// <summary>
        /// DDK of exactly '1' gives true, any other text false, and an absent key Nothing; not
        /// exported by ToDictionary.
        /// </summary>
        public IDCardField<bool?> OrganDonor
        {
            get
            {
                bool? value = this.IsOrganDonor();
                return IDCardHelper.AsEncodedOrNothing(value, e => e.HasValue);
            }
        }
        /// <summary>
        /// Gets the postal code.
        /// </summary>
        /// <value>
        /// The postal code.
        /// </value>
        [DataMember]
        public IDCardField<string> PostalCode
        {
            get
            {
                string value = this.GetAnyValue("DBN", "MailingPostalCode");
                if (!string.IsNullOrEmpty(value))
                    return IDCardHelper.AsEncodedOrEmpty(value);
                // DAR is consulted only after both mailing keys are empty.
                value = this.GetAnyValue("DAR");
                if (!string.IsNullOrEmpty(value))
                    return IDCardHelper.AsEncodedOrEmpty(value);
                string representation = this.GetAnyValue("DAG", "DAO");

                // The text forms of City and JurisdictionCode start the pattern. After them and
                // any spaces or commas, it takes a five-digit code with an optional four-digit
                // extension. If they render as SPRINGFIELD and IL, '100 MAIN ST SPRINGFIELD IL,
                // 62701-1234' yields 62701-1234.
                var match = Regex.Match(representation, City + @" " + JurisdictionCode + @"[ ,]*(?<postal>\d{5}(-\d{4})?)");
                if (match.Success && match.Groups["postal"] != null)
                {
                    value = match.Groups["postal"].Value;
                    return IDCardHelper.AsInferredOrEmpty(value);
                }
                return IDCardField<string>.Nothing();
            }
        }
        /// <summary>
        /// Gets the race.
        /// </summary>
        /// <value>
        /// The race.
        /// </value>
        [DataMember]
        public IDCardField<string> Race
        {
            get
            {
                string val = this.GetAnyValue("DCL");
                return IDCardHelper.AsEncodedOrEmpty(val);
            }
        }
        /// <summary>
        /// Gets the restriction code.
        /// </summary>
        /// <value>
        /// The restriction code.
        /// </value>
        [DataMember]
        public IDCardField<string> RestrictionCode
        {
            get
            {
                string val = this.GetAnyValue("DCB", "RestrictionCode");
                return IDCardHelper.AsEncodedOrEmpty(val);
            }
        }
        /// <summary>
        /// Gets the restriction code description.
        /// </summary>
        /// <value>
        /// The restriction code description.
        /// </value>
        public IDCardField<string> RestrictionCodeDescription
        {
            get
            {
                return IDCardHelper.AsEncodedOrEmpty(GetAnyValue("DCZ"));
            }
        }
        /// <summary>
        /// Gets the vehicle class code.
        /// </summary>
        /// <value>
        /// The vehicle class code.
        /// </value>
        public IDCardField<string> VehicleClassCode
        {
            get
            {
                // DCA is also the key GetDocumentType reads, so one value can feed both
                // DocumentType and this class code.
                string val = this.GetAnyValue("DCA", "DCE", "DCO", "ClassificationCode");
                return IDCardHelper.AsEncodedOrEmpty(val);
            }
        }
        /// <summary>
        /// Gets the description associated with a specific value in DCA or DCO
        /// </summary>
        /// <value>
        /// The vehicle class code description.
        /// </value>
        public IDCardField<string> VehicleClassCodeDescription
        {
            get
            {
                return IDCardHelper.AsEncodedOrEmpty(GetAnyValue("DCX"));
            }
        }
        /// <summary>
        /// DDL of exactly '1' gives true, any other text false, and an absent key Nothing; not
        /// exported by ToDictionary.
        /// </summary>
        public IDCardField<bool?> Veteran
        {
            get
            {
                bool? value = this.IsVeteran();
                return IDCardHelper.AsEncodedOrNothing(value, e => e.HasValue);
            }
        }
        /// <summary>
        /// Gets the weight KG.
        /// </summary>
        /// <value>
        /// The weight kg.
        /// </value>
        [DataMember]
        public IDCardField<string> WeightKG
        {
            get
            {
                var convertedCodesToKG = new Func<string, string>(code =>
                {
                    // Maps a one-digit range code to a label, and codes outside 0 to 9 give an
                    // empty string. Convert.ToInt32 throws on non-numeric text, and the catch
                    // around the calls turns that into Nothing.
                    switch (Convert.ToInt32(code))
                    {
                        case 0: return "200+ lbs (>90 kg)";
                        case 1: return "190-199 lbs (86 - 90 kg)";
                        case 2: return "170-189 lbs (76 - 85 kg)";
                        case 3: return "140-169 lbs (63 - 75 kg)";
                        case 4: return "110-139 lbs (48 - 62 kg)";
                        case 5: return "80-109 lbs (36 - 47 kg)";
                        case 6: return "50-79 lbs (22 - 35 kg)";
                        case 7: return "20-49 lbs (9 - 21 kg)";
                        case 8: return "Under 20 lbs (<9 kg)";
                        case 9: return "Not specified";
                        default:
                            return string.Empty;
                    }
                });

                // Any exception from the conversions below is caught, and the field falls through
                // to Nothing.
                try
                {
                    string block = this.GetAnyValue("DAW");
                    if (!string.IsNullOrEmpty(block))
                    {
                        // An integer pound value is divided by 2.2 and printed unrounded, so '180'
                        // gives about 81.82 followed by ' kg'. A decimal such as '180.5' makes
                        // Convert.ToInt32 throw and ends as Nothing.
                        return IDCardHelper.AsEncodedOrEmpty(string.Format("{0} kg", Convert.ToInt32(block) / 2.2));
                    }
                    // A kilogram value is passed through unchanged, without a unit appended.
                    block = this.GetAnyValue("DAW_KG", "WeightKG");
                    if (!string.IsNullOrEmpty(block))
                    {
                        return IDCardHelper.AsEncodedOrEmpty(block);
                    }
                    block = this.GetAnyValue("DAW_RANGE");
                    if (!string.IsNullOrEmpty(block))
                    {
                        // The range code is only used when DAW, DAW_KG and WeightKG are all empty.
                        return IDCardHelper.AsEncodedOrEmpty(convertedCodesToKG(block));
                    }
                }
                catch { }

                return IDCardField<string>.Nothing();
            }
        }
        /// <summary>
        /// Gets the weight LBS.
        /// </summary>
        /// <value>
        /// The weight lbs.
        /// </value>
        [DataMember]
        public IDCardField<string> WeightLBS
        {
            get
            {
                var convertedCodesToLBS = new Func<string, string>(code =>
                {
                    switch (Convert.ToInt32(code))
                    {
                        case 0: return "90+ kg (>200 lbs)";
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            // Each band spans 30 units starting at 71. Code 1 gives 71 - 100, code
                            // 3 gives 131 - 160 and code 8 gives 281 - 310, with the same numbers
                            // shown under both unit labels.
                            decimal lowerBound = (Convert.ToInt32(code) - 1) * 30 + 71;
                            decimal upperBound = Convert.ToInt32(code) * 30 + 70;
                            return string.Format("{0} - {1} kg ({0} - {1} lbs)", lowerBound, upperBound);
                        case 9: return "Not specified";
                        default:
                            return string.Empty;
                    }
                });
                try
                {
                    // A DAW value is returned as it is, with no unit, before any conversion.
                    string block = this.GetAnyValue("DAW", "WeightLBS");
                    if (!string.IsNullOrEmpty(block))
                    {
                        return IDCardHelper.AsEncodedOrEmpty(block);
                    }
                    block = this.GetAnyValue("DAW_KG");
                    if (!string.IsNullOrEmpty(block))
                    {
                        // A kilogram integer is multiplied by 2.2, so '80' gives about 176
                        // followed by ' lbs'. Non-integer text throws and ends as Nothing.
                        return IDCardHelper.AsEncodedOrEmpty(string.Format("{0} lbs", Convert.ToInt32(block) * 2.2));
                    }
                    block = this.GetAnyValue("DAW_RANGE");
                    if (!string.IsNullOrEmpty(block))
                    {
                        // Range codes 0 and 9 map to fixed labels and 1 to 8 to computed bands;
                        // any other integer gives empty text.
                        return IDCardHelper.AsEncodedOrEmpty(convertedCodesToLBS(block));
                    }
                }
                catch { }
                return IDCardField<string>.Nothing();
            }
        }
    }
}
