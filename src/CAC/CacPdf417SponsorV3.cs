/*
 * Registers a Common Access Card v3 PDF417 parser with priority 1, passing "3" to its base class.
 */
namespace SELVARIA.CAC
{
    [CACPDF417Parser("Common Access Card v3", Priority = 1, Guid = "{CAEE6508-805A-4E05-B3E1-4D32F48A65B1}")]
    public class CacPdf417SponsorV3 : SponsorBaseCacPaser
    {
        public CacPdf417SponsorV3() : base("3") { }
    }
}
