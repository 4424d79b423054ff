using System;
using System.Globalization;
using SELVARIA;
using Xunit;

namespace DLPLibCE.Tests
{
    public class MrzTests
    {
        const string Passport = "P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<\nL898902C36UTO7408122F1204159ZE184226B<<<<<10";

        // ICAO 9303 specimens (TD3 passport, TD1 card, here of another nationality, one with compound names, with a short and a long
        // document number, TD2 document, one with a compound surname, with a long and a short document number), an enhanced driver
        // licence. MRTD2 reads TD3 and MRV-A lines as well as MRPassport and MRVisa do (a tie, which those two win).
        [Theory]
        [InlineData(Passport, "ERIKSSON ANNA MARIA", "<UTO L898902C3", "19740812 20120415", "F UTO UTO")]
        [InlineData("P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<\nL898902<<7UTO7408122F1204159ZE184226B<<<<<18", "ERIKSSON ANNA MARIA", "<UTO L898902", "19740812 20120415", "F UTO UTO")]
        [InlineData("I<UTOD231458907<<<<<<<<<<<<<<<\n7408122F1204159XXX<<<<<<<<<<<6\nERIKSSON<<ANNA<MARIA<<<<<<<<<<", "ERIKSSON ANNA MARIA", "I< D23145890", "19740812 20120415", "F UTO XXX")]
        [InlineData("I<NLDIR57D8K396<<<<<<<<<<<<<<<\n7902033F2906117NLD<<<<<<<<<<<2\nDE<VRIES<<ANNE<MARIE<LOUISE<<<", "DE VRIES ANNE MARIE LOUISE", "I< IR57D8K39", "19790203 20290611", "F NLD NLD")]
        [InlineData("I<UTOD23145<<<4ZE184226B<<<<<<\n7408122F1204159UTO<<<<<<<<<<<9\nERIKSSON<<ANNA<MARIA<<<<<<<<<<", "ERIKSSON ANNA MARIA", "I< D23145", "19740812 20120415", "F UTO UTO")]
        [InlineData("I<UTOD23145890<1233<<<<<<<<<<<\n7408122F1204159UTO<<<<<<<<<<<2\nERIKSSON<<ANNA<MARIA<<<<<<<<<<", "ERIKSSON ANNA MARIA", "I< D23145890123", "19740812 20120415", "F UTO UTO")]
        [InlineData("I<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<\r\nD231458907UTO7408122F1204159<<<<<<<6\r\n", "ERIKSSON ANNA MARIA", "I< D23145890", "19740812 20120415", "F UTO UTO")]
        [InlineData("I<AUTVAN<DER<BERG<<JAN<<<<<<<<<<<<<<\nP7204836K7AUT9207259M3001318<<<<<<<6", "VAN DER BERG JAN ", "I< P7204836K", "19920725 20300131", "M AUT AUT")]
        [InlineData("I<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<\nD23145890<UTO7408122F12041591233<<<4", "ERIKSSON ANNA MARIA", "I< D23145890123", "19740812 20120415", "F UTO UTO")]
        [InlineData("I<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<\nD23145<<<4UTO7408122F1204159<<<<<<<2", "ERIKSSON ANNA MARIA", "I< D23145", "19740812 20120415", "F UTO UTO")]
        [InlineData("V<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<\nL898901<<0XXX7408122F1204159<<<<<<<<<<<<<<<<", "ERIKSSON ANNA MARIA", "V< L898901", "19740812 20120415", "F UTO XXX")]
        [InlineData("%DL01123456789USADOE<<\n>850102=300314DAGM\nANSI 6360010402001DOE,JOHN,MICHAEL", "DOE JOHN MICHAEL", "DL01 %DL01123456789", "19850102 20300314", "M USA USA")]
        public void ReadsMachineReadableZones(string mrz, string names, string document, string dates, string sexAndCountry)
        {
            var card = CommonParser.Parse(mrz).IdentityCardPresenter;

            Assert.Equal(ParserType.MRZ, card.ParserType);
            Assert.Equal(names, card.LastName + " " + card.FirstName + " " + card.MiddleName);
            Assert.Equal(document, card.DocumentType + " " + card.LicenseNumber);
            Assert.Equal(dates, string.Format(CultureInfo.InvariantCulture, "{0:yyyyMMdd} {1:yyyyMMdd}", card.Birthdate.Value, card.ExpirationDate.Value));
            Assert.Equal(sexAndCountry, card.Gender + " " + card.CountryCode + " " + card.ParsedFields["Nationality"]);
        }

        [Fact]
        public void MrzParsersRefuseCharactersNoMrzHolds()
        {
            try
            {
                CommonParser.ParserType = ParserType.MRZ;
                Assert.NotNull(CommonParser.Parse(Passport));
                Assert.Null(CommonParser.Parse(Passport.Replace("ANNA", "Anna")));
            }
            finally
            {
                CommonParser.ParserType = ParserType.All;
            }
        }
    }
}
