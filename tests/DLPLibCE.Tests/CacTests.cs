using System;
using SELVARIA;
using Xunit;

namespace DLPLibCE.Tests
{
    public class CacTests
    {
        // DoD CAC front PDF417 after the version: PDI and EDIPI in base 32 (123456789, 1234567890), names, dates as base-32 days since 1000-01-01.
        const string Cac = "3LNJ8LS14PC0MIJOHN                DOE                       AVALAA01SGT   ME05BBSDBE0R7";

        // Uniformed services card: "PDF417", version, 2 free characters, then the card type EA (01 sponsor, 02 dependent).
        static string Uniformed(string header, string ea, string name, string familySequence) =>
            header + ea + name.PadRight(30) + "DOE JOHN M".PadRight(30) + familySequence + "510180BROBLU1985JAN02YNYYY2020MAR15INDEF    DD2     " +
            "2020MAR152026MAR14A1AACTUSA  SGT   E5  4AB+";

        const string Civilian = "020010000DOE JANE A                    12345678901985JAN02510180BROBLUGS122020MAR152026MAR14AB+";

        static IdentityCardPresenter Parse(string text, string guid)
        {
            var result = CommonParser.Parse(text);

            Assert.NotNull(result);
            Assert.Equal(new Guid(guid), result.ParserId);
            Assert.Equal(ParserType.CommonAccessCard, result.IdentityCardPresenter.ParserType);
            return result.IdentityCardPresenter;
        }

        static void AssertDates(IdentityCardPresenter card)
        {
            Assert.Equal(new DateTime(1985, 1, 2), card.Birthdate.Value);
            Assert.Equal(new DateTime(2020, 3, 15), card.IssueDate.Value);
            Assert.Equal(new DateTime(2026, 3, 14), card.ExpirationDate.Value);
        }

        [Theory]
        [InlineData("1" + Cac, "{2B85CD82-34DD-407B-A7B9-0472CB0AD525}", "")]
        [InlineData("N" + Cac + "Q", "{8007FFD4-3A7C-4E1A-AD7D-A8373B22E504}", "Q")]
        public void ParsesCommonAccessCardVersions1AndN(string text, string guid, string middle)
        {
            var card = Parse(text, guid);

            Assert.Equal("JOHN", card.FirstName.ToString());
            Assert.Equal("DOE", card.LastName.ToString());
            Assert.Equal(middle, card.MiddleName.ToString());
            Assert.Equal("1234567890", card.LicenseNumber.ToString());
            Assert.Equal("123456789", card.GetAnyValue("PDI"));
            AssertDates(card);
        }

        [Theory]
        [InlineData("01", "DOE JOHN M", "20", "{CAEE6508-805A-4E05-B3E1-4D32F48A65B1}")]
        [InlineData("02", "DOE JANE A", "30", "{19D9E6C1-3502-4903-8E97-B781F343E2C7}")]
        public void ParsesSponsorAndDependentCards(string ea, string name, string familySequence, string guid)
        {
            var card = Parse(Uniformed("PDF417301", ea, name, familySequence), guid);

            Assert.Equal(name, card.FullName.ToString());
            Assert.Equal("DOE JOHN M", card.GetAnyValue("Cardholder"));
            Assert.Equal(familySequence, card.GetAnyValue("FamilySequenceNumber"));
            AssertDates(card);
        }

        [Fact]
        public void ParsesCivilianCard()
        {
            var card = Parse(Civilian, "{B6106BA0-B704-4FE0-B92C-EB0D2D54FA50}");

            Assert.Equal("DOE JANE A", card.FullName.ToString());
            Assert.Equal("1234567890", card.LicenseNumber.ToString());
            Assert.Equal("6360491", card.GetAnyValue("iin"));
            Assert.Equal("5-10 in.", card.Height.ToString());
            AssertDates(card);
        }

        [Fact]
        public void RejectsMalformedHeaders()
        {
            Assert.Null(CommonParser.Parse(Uniformed("PDF418301", "01", "DOE JOHN M", "20")));
            Assert.Null(CommonParser.Parse(Uniformed("PDF417201", "01", "DOE JOHN M", "20")));
            Assert.Null(CommonParser.Parse("03" + Civilian.Substring(2)));
        }
    }
}
