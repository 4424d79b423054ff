using System.IO;
using System.Linq;
using Ar;
using IntelliLock.Licensing;
using Nautilus;
using SELVARIA.AnsiD20;
using Xunit;

namespace DLPLibCE.Tests
{
    public class LicensingTests
    {
        // An AAMVA 2009 (version 06) DL barcode as a scanner delivers it.
        private const string Aamva2009 = "@\n\x1e\rANSI 636000060001DL00310144DLDAQT64235789\nDCSPUBLIC\nDACJOHN\nDADQ\nDAG123 MAIN ST\nDAIRICHMOND\nDAJVA\nDAK232690000\nDBA20260115\nDBB19800115\nDBC1\nDBD20180115\nDAYBRO\nDCAD\nDCGUSA\r";

        [Fact]
        public void ParseTextGivesTheNamesAndTheTrialTextInEveryOtherField()
        {
            DriverLicense card = DriverLicense.ParseText(Aamva2009);

            Assert.Equal("JOHN", card.FirstName);
            Assert.Equal("PUBLIC", card.LastName);
            Assert.Equal("Q", card.MiddleName);
            Assert.Contains("PUBLIC", card.FullName);
            string[] names = { "FirstName", "LastName", "MiddleName", "FullName" };
            var gated = typeof(DriverLicense).GetProperties().Where(p => p.IsDefined(typeof(DataElementAttribute), false) && !names.Contains(p.Name)).ToList();
            Assert.NotEmpty(gated);
            Assert.All(gated, p => Assert.Equal("Trial Version", p.GetValue(card)));
            Assert.Null(DriverLicense.ParseText("nothing a parser reads"));
        }

        [Fact]
        public void ComputerIdIsThisMachinesCodeAndTheSameOnASecondCall()
        {
            string id = DriverLicense.ComputerId;

            Assert.Matches("^[0-9A-F]{4}(-[0-9A-F]{4}){5}$", id);
            Assert.Equal(id, DriverLicense.ComputerId);
        }

        [Fact]
        public void NotLicensedWithoutALicenceAndLicenceBytesThatDoNotVerifyAreRefused()
        {
            Assert.Equal(Licensing.LicensingStatus.NotLicensed, Licensing.GetLicensingStatus());

            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, Enumerable.Range(0, 300).Select(i => (byte) i).ToArray());
            a2.Xmv(path);
            File.Delete(path);
            Assert.Equal(Licensing.LicensingStatus.Invalid, Licensing.GetLicensingStatus());
            a2.omF(new byte[300]);
            Assert.Equal(Licensing.LicensingStatus.Invalid, Licensing.GetLicensingStatus());
            Assert.False(DataSignHelper.VerifySignature(new byte[300]));
        }

        [Theory]
        [InlineData("ID", "United States")]
        [InlineData("PR", "US Territories & Possessions")]
        [InlineData("ON", "Canada")]
        [InlineData("ZA", "Mexico")]
        [InlineData("XX", "")]
        [InlineData(null, "")]
        public void JCGivesTheCountryOfAJurisdictionCode(string code, string country)
        {
            Assert.Equal(country, JC.GetCountry(code));
        }
    }
}
