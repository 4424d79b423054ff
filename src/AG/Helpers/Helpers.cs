namespace AG.Helpers
{
    static class Schema
    {
        public static string Country = "ZoneIndicator";
        public static string JurisdictionCode = "JurisdictionCode";
        public static string LastName = "DAD";
        public static string FirstName = "DAC";
        public static string MiddleName = "DAE";
        public static string IIN = "IIN";
    }

    static class Global
    {
        public static string DefaultJurisdictionCode = "";
    }
}
