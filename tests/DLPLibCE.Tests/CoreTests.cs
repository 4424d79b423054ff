using System;
using SELVARIA;
using Xunit;

// CommonParser.ParserType is process-wide: tests that set it must not overlap others.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DLPLibCE.Tests
{
    public class CoreTests
    {
        internal static string Aamva2009(string jc = "CA", string iin = "636014") =>
            "@\n\u001e\rANSI " + iin + "040002DL00410267ZC03080008DLDAQD1234562\nDCSPUBLIC\nDDEN\nDACJOHN\nDDFN\nDADQUINCY\nDDGN\nDCAD\nDCBB\nDCDNONE\n" +
            "DBD08242015\nDBB01311970\nDBA01312030\nDBC1\nDAU069 IN\nDAYBRO\nDAG789 E OAK ST\nDAIANYTOWN\nDAJ" + jc + "\nDAK902230000\n" +
            "DCF83D9BN217QO983B1\nDCGUSA\nDAW180\nDAZBRO\nDCK12345678900000000000\nDDAF\nDDB06062008\nDDK1\n\rZCZCAA\n\r";

        [Fact]
        public void ParsesAnAamva2009Barcode()
        {
            var result = CommonParser.Parse(Aamva2009());

            Assert.NotNull(result);
            var card = result.IdentityCardPresenter;
            Assert.Equal(new Guid("6BE67AD0-D9DF-49D6-822F-55FBCD154786"), result.ParserId);
            Assert.Equal(ParserType.AamvaPDF417, card.ParserType);
            Assert.Equal("JOHN", card.FirstName.ToString());
            Assert.Equal("QUINCY", card.MiddleName.ToString());
            Assert.Equal("PUBLIC", card.LastName.ToString());
            Assert.Equal("D1234562", card.LicenseNumber.ToString());
            Assert.Equal(new DateTime(1970, 1, 31), card.Birthdate.Value);
            Assert.Equal(new DateTime(2030, 1, 31), card.ExpirationDate.Value);
            Assert.Equal(new DateTime(2015, 8, 24), card.IssueDate.Value);
            Assert.Equal("789 E OAK ST", card.Address1.ToString());
            Assert.Equal("ANYTOWN", card.City.ToString());
            Assert.Equal("CA", card.JurisdictionCode.ToString());
            Assert.Equal("902230000", card.PostalCode.ToString());
            Assert.Equal("636014", card.IIN.ToString());
            Assert.Equal(FieldValueTrait.Encoded, card.IIN.ValueTrait);
            Assert.Equal("CA", card.IssuedBy.ToString());
            Assert.Equal("USA", card.CountryCode.ToString());
            Assert.Equal("B", card.RestrictionCode.ToString());
            Assert.Equal(180 / 2.2 + " kg", card.WeightKG.ToString());
        }

        [Fact]
        public void ParseCardOnlyCopiesThePresenter()
        {
            var card = CommonParser.ParseCardOnly(Aamva2009());

            Assert.Equal("PUBLIC", card.LastName);
            Assert.Equal("D1234562", card.LicenseNumber);
            Assert.Equal(new DateTime(1970, 1, 31), card.Birthdate);
            Assert.Equal("CA", card.IssuedBy);
            Assert.Equal("USA", card.CountryCode);
        }

        [Fact]
        public void RejectsEmptyAndUnknownText()
        {
            Assert.Throws<ArgumentNullException>(() => CommonParser.Parse(""));
            Assert.Null(CommonParser.Parse("HELLO WORLD, NOTHING TO SEE HERE"));
            Assert.Null(CommonParser.ParseCardOnly("HELLO WORLD, NOTHING TO SEE HERE"));
        }

        [Fact]
        public void ParserTypeSelectsTheFamilies()
        {
            try
            {
                CommonParser.ParserType = ParserType.MRZ;
                Assert.Null(CommonParser.Parse(Aamva2009()));
            }
            finally
            {
                CommonParser.ParserType = ParserType.All;
            }
        }

        [Fact]
        public void SchemaKeepsTheLicenceNumberItRejects()
        {
            // Florida's schema reads DAJ first and refuses the short value it finds.
            var card = CommonParser.Parse(Aamva2009("FL", "636010")).IdentityCardPresenter;

            Assert.Equal("D1234562", card.LicenseNumber.ToString());
            Assert.Equal("FL", card.IssuedBy.ToString());
        }

        [Fact]
        public void SubfileTypeIsNoCountry()
        {
            // V01_AB keeps the subfile type under AamvaFields.DocumentType: an Alberta card without DCG stays with it.
            var result = CommonParser.Parse("@\n\u001e\rANSI 6044320102DL00390132ZA01710007DLDAQ123456789\nDAAPUBLIC,JOHN,Q\nDAG123 MAIN ST\n" +
                "DAIRICHMOND\nDAJAB\nDAK232690000\nDBA20260115\nDBB19800115\nDBC1\nDBD20180115\r");

            Assert.Equal(new Guid("AEC348D1-8A75-4318-9B9F-98A50263FB85"), result.ParserId);
            Assert.NotEqual("DL", result.IdentityCardPresenter.CountryCode.ToString());
        }

        [Fact]
        public void NormalizeScanKeepsTheHeaderOffsets()
        {
            var normalized = CommonParser.NormalizeScan("@\n\u001e\r\nANSI 636014040002DL00410270DLDAQX1\r\n");

            Assert.StartsWith("@\n\u001e\nANSI 636014040002", normalized);
            Assert.Equal(CommonParser.Version, ParserDescriptor.GetVersion());
            Assert.Equal("DLPLibCE.dll", ParserDescriptor.GetName());
        }
    }
}
