namespace SELVARIA.CAC
{
    [CACPDF417Parser("Common Access Card v3 Dependent", Priority = 1, Guid = "{19D9E6C1-3502-4903-8E97-B781F343E2C7}")]
    public class CacPdf417DependentV3 : DependantBaseCacPaser
    {
        public CacPdf417DependentV3() : base("3") { }
    }
}
