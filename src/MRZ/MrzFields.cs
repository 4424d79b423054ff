/*
 * Holds the key strings that MRZ parsers use for their field dictionaries.
 */
namespace SELVARIA.MRZ
{
    static class MrzFields
    {
        /// <summary>
        /// These are mutable static fields rather than constants, so any assignment changes the key
        /// for every reader.
        /// </summary>
        public static string DocumentType = "DocumentType";
        public static string CountryCode = "CountryCode";
        public static string DocumentNumber = "DocumentNumber";
        public static string DateOfBirth = "DateOfBirth";
        public static string Gender = "Gender";
        public static string ExpirationDate = "ExpirationDate";
        public static string Nationality = "Nationality";
        public static string LastName = "LastName";
        public static string FirstName = "FirstName";
        public static string MiddleName = "MiddleName";
        public static string JC = "JC";
        /// <summary>
        /// The key text "IIN" differs from the member name.
        /// </summary>
        public static string IssuerIdentificationNumber = "IIN";
        public static string CardType = "CardType";
        /// <summary>
        /// A single space, unlike the word keys above.
        /// </summary>
        public static string Filler = " ";
    }
}
