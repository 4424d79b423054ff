using System;
using SELVARIA;
using Xunit;

namespace DLPLibCE.Tests
{
    public class HealthCardTests
    {
        static readonly Guid HealthStripe = new Guid("388C5B41-3587-49DA-AFE3-FC24B2EBBDFB");

        // Format-B track 1: %B IIN number ^ NAME/GIVEN ^ expiry YYMM, sex, birth CCYYMMDD, version code, issue YYMMDD ?; then track 2.
        static string Swipe(string expiry = "2801", string issue = "230115", string birth = "19800115", string name = "DOE/JOHN A") =>
            "%B6360121234567890^" + name + "^" + expiry + "M" + birth + "AB" + issue + "?;6360121234567890=" + expiry + "?";

        [Fact]
        public void ParsesAHealthCardSwipe()
        {
            var result = HealthCardParser.Parse(Swipe());

            Assert.NotNull(result);
            var card = result.IdentityCardPresenter;
            Assert.Equal(HealthStripe, result.ParserId);
            Assert.Equal("Health Card", result.Specification);
            Assert.Equal("Health Card", card.Specification.ToString());
            Assert.Equal(HealthStripe, card.ParserGuid.Value);
            Assert.Equal("1234567890", card.LicenseNumber.ToString());
            Assert.Equal("DOE,JOHN A", card.FullName.ToString());
            Assert.Equal("M", card.Gender.ToString());
            Assert.Equal(new DateTime(1980, 1, 15), card.Birthdate.Value);
            Assert.Equal("636012", card.IIN.ToString());
            Assert.Equal(new DateTime(2028, 1, 15), card.ExpirationDate.Value);
            Assert.Equal(new DateTime(2023, 1, 15), card.IssueDate.Value);
            Assert.Equal("DLAMINI,THANDO", HealthCardParser.Parse(Swipe(name: "DLAMINI/THANDO")).IdentityCardPresenter.FullName.ToString());
        }

        [Fact]
        public void ParseCardOnlyCopiesThePresenter()
        {
            var card = HealthCardParser.ParseCardOnly(Swipe());

            Assert.Equal("1234567890", card.LicenseNumber);
            Assert.Equal("DOE,JOHN A", card.FullName);
            Assert.Equal("M", card.Gender);
            Assert.Equal(new DateTime(1980, 1, 15), card.Birthdate);
            Assert.Equal("636012", card.IIN);
            Assert.Equal(new DateTime(2028, 1, 15), card.ExpirationDate);
            Assert.Equal(new DateTime(2023, 1, 15), card.IssueDate);
        }

        [Fact]
        public void RejectsEmptyAndForeignSwipes()
        {
            Assert.Throws<ArgumentNullException>(() => HealthCardParser.Parse(""));
            Assert.Null(HealthCardParser.Parse("%CAANYTOWN^DOE$JOHN$Q^123 MAIN ST^?;6360141234567=281219790512=?"));
        }

        [Fact]
        public void CommonParserPicksTheHealthParser()
        {
            var result = CommonParser.Parse(Swipe());

            Assert.NotNull(result);
            Assert.Equal(HealthStripe, result.ParserId);
            Assert.Equal(ParserType.HealthCard, result.IdentityCardPresenter.ParserType);
            Assert.Equal("1234567890", result.IdentityCardPresenter.LicenseNumber.ToString());
        }

        // Two-digit years above 30 are 19xx, others 20xx; the card expires on the birthday, clamped to the month's length.
        [Theory]
        [InlineData("2801", "990115", "19800115", "20280115", "19990115")]
        [InlineData("3102", "300115", "19800131", "19310228", "20300115")]
        public void ReadsCenturiesAndTheBirthdayExpiry(string expiry, string issue, string birth, string expires, string issued)
        {
            var card = HealthCardParser.Parse(Swipe(expiry, issue, birth)).IdentityCardPresenter;

            Assert.Equal(DateTime.ParseExact(expires, "yyyyMMdd", null), card.ExpirationDate.Value);
            Assert.Equal(DateTime.ParseExact(issued, "yyyyMMdd", null), card.IssueDate.Value);
        }
    }
}
