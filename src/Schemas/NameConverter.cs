/*
 * Breaks a raw full-name string into first, middle and last names. Default splits on ',', '$' and
 * '@' and hands the pieces and the original string to FirstName, MiddleName and LastName, each
 * deciding on its own. Delimited input reads last name first; a single piece falls back to spaces,
 * first name first, with a trailing suffix stripped for middle and last.
 */
using System;
using System.Text.RegularExpressions;

namespace SELVARIA.Schemas
{
    /// <summary>
    /// Default fills only FirstName, MiddleName and LastName; Suffix and Prefix stay null.
    /// </summary>
    class FullName
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string Suffix { get; set; }
        public string Prefix { get; set; }
        public override string ToString()
        {
            return base.ToString();
        }
    }

    static class NameConverter
    {       
        /// <summary>
        /// Anchored to the end and needing whitespace before it, so "JOHN SMITH III" loses "III"
        /// but "JRSMITH" is untouched.
        /// </summary>
        const string suffix = @"\s(?<suffix>JR|SR|JR\.|SR\.|III|II|IV|MD|PHD|PH\.D|M\.D\.|4TH|2ND|3RD|1ST|4TH|IV|5TH|6TH|7TH|VIII|VII|8TH|VI|9TH)$";
     
        public static FullName Default(string fullName)
        {
            var arrayNames = StringExtention.Split(fullName, new char[] { ',', '$', '@' }, StringSplitOptions.RemoveEmptyEntries);
            string firstName = FirstName(arrayNames, fullName);
            string middleName = MiddleName(arrayNames, fullName);
            string lastName = LastName(arrayNames, fullName);

            return new FullName() { FirstName = firstName, MiddleName = middleName, LastName = lastName };
        }

        internal static string FirstName(string[] arrayNames, string fullName)
        {
            // Three or more pieces read as last, first, middle: "SMITH,JOHN,PAUL" gives JOHN.
            if (arrayNames.Length > 2)
                return arrayNames[1];
            if (arrayNames.Length > 1)
            {
                // Two pieces: the first word of the second, so "SMITH,JOHN PAUL" gives JOHN.
                arrayNames = StringExtention.Split(arrayNames[1].Trim(), new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                return arrayNames[0];
            }

            if (string.IsNullOrWhiteSpace(fullName))
                return string.Empty;

            arrayNames = StringExtention.Split(fullName, new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            return arrayNames[0];
        }

        internal static string MiddleName(string[] arrayNames, string fullName)
        {
            if (arrayNames.Length > 2)
                return arrayNames[2];
            if (arrayNames.Length > 1)
            {
                // Limit 2 keeps the rest together: "SMITH,JOHN PAUL LEE" gives "PAUL LEE".
                arrayNames = StringExtention.Split(arrayNames[1].Trim(), new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (arrayNames.Length > 1)
                    return arrayNames[arrayNames.Length - 1];
                return string.Empty;
            }

            if (string.IsNullOrEmpty(fullName))
                return string.Empty;

            // "JOHN PAUL SMITH JR" gives PAUL; "JOHN SMITH JR" leaves two words and gives empty.
            arrayNames = StringExtention.Split(RemoveSuffix(fullName).Trim(), new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (arrayNames.Length > 2)
                return arrayNames[1];
            else
                return string.Empty;
        }

        internal static string LastName(string[] arrayNames, string fullName)
        {
            if (arrayNames.Length > 1)
                return arrayNames[0];        

            if (string.IsNullOrEmpty(fullName))
                return string.Empty;

            // The third chunk holds the remainder, so "JOHN PAUL VAN DYKE" gives "VAN DYKE".
            arrayNames = StringExtention.Split(RemoveSuffix(fullName).Trim(), new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (arrayNames.Length > 2)
                return arrayNames[2];
            if (arrayNames.Length > 1)
                return arrayNames[1];

            return string.Empty;
        }

        internal static string RemoveSuffix(string NameParam)
        {           
            return Regex.Replace(NameParam, suffix, "", RegexOptions.IgnoreCase);
        }
    }
}
