namespace SELVARIA.AamvaPDF417
{
    static class PresenterCodes
    {
        public const string kTakenIdFileType = "FileType";
        public const string kTakenIdIssuerIdentificationNumber = "IIN";
        public const string kTakenIdJurisdiction = "ZoneIndicator";
    }

    enum Code
    {
        AAMVA36 = 36
    }
}

namespace SELVARIA
{
    static class Local
    {
        public const string _AAMVADL_BARCODE_VERSION = "BarcodeVersion";
        public const string _AAMVADL_BARCODE_VERSION_VALUE = "03";
        public const string _AAMVADL_FT_DL_ = "DL";
        public const string _AAMVADL_FT_ZC_ = "ZC";
    }

    static class CustomDocumentRecognizerResource
    {
        public const string f_IIN = "IIN";
    }
}
