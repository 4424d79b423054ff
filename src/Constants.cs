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
    }
}
