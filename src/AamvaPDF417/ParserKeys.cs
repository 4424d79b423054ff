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
        public const string _CAC_BARCODE_VERSION = "BarcodeVersion";
        public const string _CAC_BARCODE_VERSION__VALUE = "CAC@";
        public const string _pdf417 = "PDF417";
    }

    static class CustomDocumentRecognizerResource
    {
        public const string f_IIN = "IIN";
        public const string _key_Pdf417 = "BarcodeType";
    }
}
