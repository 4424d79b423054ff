/*
 * Holds the string keys under which parsers store values in their field dictionaries and by which
 * they read them back. Some members are aliases with identical text: IIN, IINNumber and
 * IssuerIdentificationNumber all hold "IIN", and Birthdate and BirthdayDate both hold "Birthdate".
 * The members are static but not readonly.
 */
namespace SELVARIA
{
    static class AamvaFields
    {
        public static string LastName = "LastName";
        public static string FirstName = "FirstName";
        public static string MiddleName = "MiddleName";
        public static string Name = "Name";
        public static string LicenseNumber = "LicenseNumber";
        public static string MailingAddress = "MailingAddress";
        public static string Birthdate = "Birthdate";
        public static string MailingJurisdictionCode = "MailingJurisdictionCode";
        public static string MailingCity = "MailingCity";
        public static string IIN = "IIN";
        public static string ExpirationDate = "ExpirationDate";
        public static string ClassificationCode = "ClassificationCode";
        public static string RestrictionCode = "RestrictionCode";
        public static string EndorsementsCode = "EndorsementsCode";
        public static string Gender = "Gender";
        public static string MailingPostalCode = "MailingPostalCode";
        public static string HeightFT = "HeightFT";
        public static string WeightLBS = "WeightLBS";
        public static string EyeColor = "EyeColor";
        public static string HairColor = "HairColor";
        public static string HeightCM = "HeightCM";
        public static string WeightKG = "WeightKG";
        public static string IssueDate = "IssueDate";
        public static string Country = "Country";
        public static string JurisdictionCode = "JurisdictionCode";
        public static string DocumentType = "DocumentType";
        /// <summary>
        /// Same text as IIN, so a value stored under this key and one stored under IIN land in the
        /// same dictionary slot, and a second Dictionary.Add with either throws.
        /// </summary>
        public static string IINNumber = "IIN";
        public static string IssuerIdentificationNumber = "IIN";
        public static string ZoneIndicator = "ZoneIndicator";
        /// <summary>
        /// Same text as Birthdate, so both names read and write one entry.
        /// </summary>
        public static string BirthdayDate = "Birthdate";
        public static string SecondaryLicenseNumber = "SecondaryLicenseNumber";
        /// <summary>
        /// Unlike the other members, its text is a single character rather than the member's own
        /// name.
        /// </summary>
        public static string Filler = "<";
    }
}
