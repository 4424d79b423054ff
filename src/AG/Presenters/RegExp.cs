namespace AG.Presenters
{
    /// <summary>
    /// Patterns of the AAMVA DL/ID 2000 magnetic stripe tracks
    /// </summary>
    internal static class RegExp
    {
        // track 2: ;IIN(6) DL number(1-13) = expiration YYMM, birth CCYYMMDD, DL number overflow(0-5)
        public const string IIN = @"^;(\d{6})";
        public const string DL_NUMBER = @"^;\d{6}(\d{1,13})=\d{12}(\d{0,5})";
        // group 2 birth month, group 3 birth day, group 4 birth year
        public const string DATE_3 = @"=(\d{4})(?=\d{4}(\d{2})(\d{2}))(\d{4})";
        // group 1 expiration year, group 2 expiration month, group 3 birth month, group 4 birth day
        public const string DATE_5 = @"=(\d{2})(\d{2})\d{4}(\d{2})(\d{2})";
        // a track 3 line
        public const string TRACK3_LINE = @"^[%+#][^^]*\?$";
        // a format B track 1 (financial or health card)
        public const string FORMAT_B_TRACK1 = @"^%?B\d";
        // track 1: the jurisdiction code
        public const string JURISDICTION = @"^%?([A-Z]{2})";
    }
}
