using System;
using SELVARIA;
using Xunit;

namespace DLPLibCE.Tests
{
    public class MagneticStripeTests
    {
        // AAMVA DL/ID 2000 tracks: 1 = state, city ^ name ^ address ^; 2 = IIN, number = expiry YYMM, birth CCYYMMDD; 3 = postal, class, sex, ...
        const string T1 = "CAANYTOWN^DOE$JOHN$Q^123 MAIN ST^";
        const string T2 = ";6360141234567=281219790512=?";
        const string T3 = "0094101      C               M510180BRNBLU";
        const string Ar1 = "%ARLITTLE ROCK^DOE$JOHN$Q^123 MAIN ST^?";
        const string Ar2 = ";0636021123456789=281219790512=";
        const string Ar3 = "0072201      D               M510180BRNBLU?";
        const string Name = "CAANYTOWN^DOE$JOHN$Q^123 MAIN ST";
        const string Number = ";6360141234567281219790512=";
        const string ArNumber = ";636021123456789281219790512=";

        static ParserResult Parse(string swipe, string parserId)
        {
            var result = CommonParser.Parse(swipe);
            Assert.NotNull(result);
            Assert.Equal(new Guid(parserId), result.ParserId);
            Assert.Equal(ParserType.AamvaMagneticStripe, result.IdentityCardPresenter.ParserType);
            return result;
        }

        // The parsers that read their tracks with the base's field rules: each its own framing, the same fields.
        [Theory]
        [InlineData("%" + T1 + "?\r\n" + T2 + "\r\n%" + T3 + "?\r\n", "008D85A7-EA17-4AC5-9D0C-96F12557AB5D", "", Name, ";6360141234567", "20281212", "19790512", "")]
        [InlineData("%CAANYTOWN^DOE/JOHN/Q^123 MAIN ST^?" + T2 + "%" + T3 + "?", "225176B4-75D0-4bcf-A374-3B49F02C94D8", Number, "CAANYTOWN^DOE/JOHN/Q^123 MAIN ST", ";6360141234567", "20281212", "19790512", "")]
        [InlineData("%" + T1 + "?" + T2 + "+" + T3 + "?", "A9DBD346-0CF0-4eae-95A2-2222DC807DED", "", Name, ";6360141234567", "20281212", "19790512", "94101")]
        [InlineData("%" + T1 + "?" + T2 + ";" + T3 + "?", "ECD9C723-B41D-4CB7-B09F-F46B9DCC2C5B", "", Name, ";6360141234567", "", "", "94101")]
        [InlineData("%" + T1 + "?;6360141234567=DBA20280131DBB19790512?;" + T3 + "?", "ECD9C723-B41D-4CB7-B09F-F46B9DCC2C5B", "", Name, ";6360141234567", "20280131", "19790512", "94101")]
        [InlineData("%" + T1 + "?;6360141234567=DBA20280131DBB19792505?;" + T3 + "?", "ECD9C723-B41D-4CB7-B09F-F46B9DCC2C5B", "", Name, ";6360141234567", "20280131", "19790525", "94101")]
        [InlineData("\x01" + T1 + "\x1E" + T2 + "\x1C\x0B\x1D" + T3 + "\x1C\x10\x08\"", "40062604-E4AE-40F2-9496-BAF1AEBFA272", Number, Name, ";6360141234567", "20281212", "19790512", "")]
        [InlineData("+" + T3 + "?\n" + T2 + "\n%" + T1 + "?", "D41A226D-F666-445f-BFC0-A0BCEE0841E8", Number, "%" + T1 + "?", ";6360141234567", "20281212", "19790512", "")]
        [InlineData("1" + T1 + "\0" + T2, "4017DE15-34C9-4e00-9D0B-EF8AE629B4D6", Number, "1" + Name, ";6360141234567", "20281212", "19790512", "")]
        [InlineData(Ar1 + "\n" + Ar2 + "?\n%" + Ar3, "A502641B-34A5-46BF-BC71-B55E81450069", ArNumber, Ar1, ";636021123456789", "20281212", "19790512", "")]
        [InlineData(Ar1 + Ar2 + "??" + Ar3, "63D25EC2-A3E7-41FE-BACA-809FC2FF36C9", ArNumber, Ar1, ";636021123456789", "20281212", "19790512", "")]
        [InlineData(T2, "8838BE87-228A-40C3-A537-47F78549E794", "", "", ";6360141234567", "20281212", "19790512", "")]
        [InlineData(";6360141234567=287719792505=?", "8838BE87-228A-40C3-A537-47F78549E794", "", "", ";6360141234567", "99991231", "19790525", "")]
        public void ReadsTheTracksOfItsFraming(string swipe, string parserId, string licence, string name, string iin, string expires, string born, string postal)
        {
            var card = Parse(swipe, parserId).IdentityCardPresenter;

            Assert.Equal(licence, card.LicenseNumber.ToString());
            Assert.Equal(name, card.FullName.ToString());
            Assert.Equal(iin, card.ParsedFields[AamvaFields.IIN]);
            Assert.Equal(expires, card.ExpirationDate.ToString());
            Assert.Equal(born, card.Birthdate.ToString());
            Assert.Equal(postal, card.PostalCode.ToString());
        }

        // Parsers that read track 3 by position and the jurisdiction from track 1; the presenter infers IIN and issuer from it.
        [Theory]
        [InlineData("%" + T1 + "?\r\r\n" + T2 + "\r\r\n" + T3 + "?", "3D45BADE-FE3B-4c1e-B6AB-7EEA350B9B20", "1234567", "%" + T1 + "?", "CA", "636014", "20281212", "94101")]
        [InlineData("%ABON12345678901234567/123 MAIN ST^DOE$JOHN^?\x1C;6360121234567=281219790512=?\x1C%00K1A0B1      G2              M510180BRNBLU?",
            "7A9D047E-6169-4268-BDD6-8E5D93957CFE", ";6360121234567281219790512=", "%ABON12345678901234567/123 MAIN ST^DOE$JOHN^?", "ON", "636012", "20281212", "K1A 0B1")]
        [InlineData("%" + T1 + "?\n%" + T3 + "            D12345678901?", "A135477F-75A7-48DC-A9F1-82843CF97FC6", "D12345678901", "%" + Name, "CA", "636014", "", "94101")]
        [InlineData("%" + T1 + "?\n%" + T3 + "            D1234567?", "A135477F-75A7-48DC-A9F1-82843CF97FC6", "D1234567", "%" + Name, "CA", "636014", "", "94101")]
        public void ReadsTrackThreeByPosition(string swipe, string parserId, string licence, string name, string jc, string iin, string expires, string postal)
        {
            var card = Parse(swipe, parserId).IdentityCardPresenter;

            Assert.Equal(licence, card.LicenseNumber.ToString());
            Assert.Equal(name, card.FullName.ToString());
            Assert.Equal("M", card.Gender.ToString());
            Assert.Equal(jc, card.JurisdictionCode.ToString());
            Assert.Equal(iin, card.IIN.ToString());
            Assert.Equal(jc, card.IssuedBy.ToString());
            Assert.Equal(expires, card.ExpirationDate.ToString());
            Assert.Equal(postal, card.PostalCode.ToString());
        }

        // Where two parsers accept one swipe, more fields win (Ohio's own track-1 reading over the 2-track parser), and a parser
        // whose country the presenter shows gains 100 (the Australian parser takes a reversed swipe from the reversed parser).
        [Theory]
        [InlineData("%OHCOLUMBUS^DOE$JOHN$Q^123 MAIN ST^?;6360231234567=281219790512=?", "C6314828-E84B-4DEC-AD3D-59E0242E085F", "OLUMBUS", "OH", "636023", "USA", null)]
        [InlineData("%" + T3 + "?\n" + T2 + "\n%" + T1 + "?", "3A00C27C-D864-4E57-B484-1F9CFA472619", "", "", "", "AUS", "AUS")]
        [InlineData("%1234567^SMITH/JOHN?", "3A00C27C-D864-4E57-B484-1F9CFA472619", "1234567", "", "", "AUS", "AUS")]
        public void PicksTheWinner(string swipe, string parserId, string licence, string jc, string iin, string country, string specification)
        {
            var result = Parse(swipe, parserId);

            var card = result.IdentityCardPresenter;
            Assert.Equal(licence, card.LicenseNumber.ToString());
            Assert.Equal(jc, card.JurisdictionCode.ToString());
            Assert.Equal(iin, card.IIN.ToString());
            Assert.Equal(jc, card.IssuedBy.ToString());
            Assert.Equal(country, card.CountryCode.ToString());
            Assert.Equal(specification, result.Specification);
        }

        // Ohio's own track gives the postal code after the city: five digits, or nine that get their dash.
        [Theory]
        [InlineData("43215", "43215")]
        [InlineData("432151234", "43215-1234")]
        public void ReadsOhiosPostalCode(string code, string postal)
        {
            var card = Parse("%OHCOLUMBUS^DOE$JOHN$Q^COLUMBUS " + code + "^?", "C6314828-E84B-4DEC-AD3D-59E0242E085F").IdentityCardPresenter;

            Assert.Equal(postal, card.PostalCode.ToString());
        }

        // Expiry month 77: never expires; 88: the month after the birth month; 99: the birthday in the expiry year.
        // The base reads them (track 2 alone), and so do AamvaStripe012_3T's own reading (three lines) and Ohio's ($YYMM MMDD in track 1).
        [Theory]
        [InlineData("77", "99991231")]
        [InlineData("88", "20280601")]
        [InlineData("99", "20280512")]
        public void ReadsTheExpiryCodes(string month, string expires)
        {
            string t2 = ";6360141234567=28" + month + "19790512=?";
            var card = Parse(t2, "8838BE87-228A-40C3-A537-47F78549E794").IdentityCardPresenter;
            var lines = Parse("%" + T1 + "?\r\r\n" + t2 + "\r\r\n" + T3 + "?", "3D45BADE-FE3B-4c1e-B6AB-7EEA350B9B20").IdentityCardPresenter;
            var ohio = Parse("%OHCOLUMBUS^DOE$28" + month + "0512^123 MAIN ST^?", "C6314828-E84B-4DEC-AD3D-59E0242E085F").IdentityCardPresenter;

            Assert.Equal(expires, card.ExpirationDate.ToString());
            Assert.Equal(expires, lines.ExpirationDate.ToString());
            Assert.Equal(expires, ohio.ExpirationDate.ToString());
        }
    }
}
