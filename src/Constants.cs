namespace SELVARIA
{
    static class Constants
    {
        public static string ParserDll = "DLPLibCE.dll";
        public static string DriversLicense = "Driver License";
        public static string IssuerIdentificationNumber = "IIN";
        public static string NameOfFormat = "NameOfFormat";
        public static string NameOfFormatAAMVA = "AAMVA";
        public static string NameOfFormatHawaiiAAMVA2D04 = "Hawaii AAMVA 2D 04";
        public static string NameOfFormatMachineReadableVisa = "Machine Readable Visa";
        public static string FillerSymbol = "<";
        public static string Space = " ";
        public static string NewYorkEnhancedDriversLicense = "New York Enhanced Drivers License";
        public static bool ENABLE_PARSING_EXPIRATION_DATE = true;
        public static bool ENABLE_PARSING_BIRTHDATE = true;
        public static bool ENABLE_PARSING_DOCUMENT_NUMBER = true;
    }
}
