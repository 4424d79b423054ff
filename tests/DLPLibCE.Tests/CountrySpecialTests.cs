using System;
using System.Collections.Generic;
using SELVARIA;
using Xunit;

namespace DLPLibCE.Tests
{
    public class CountrySpecialTests
    {
        // One card per country; each goes to its own country's parser, whose CountryCode the presenter shows.
        [Theory]
        [InlineData("MATRICULA CONSULAR M A1234567 CDMXSRE 07151985 JUAN PEREZ",
            "D8116F01-B3D2-463A-B5E1-85EED5B12502", "JUAN", "", "PEREZ", "A1234567", "19850715", null, "MEX")]
        [InlineData("MATRICULA CONSULAR M A1234567 CDMXSRE 07151985 MARIA DE LEON",
            "D8116F01-B3D2-463A-B5E1-85EED5B12502", "MARIA", "", "DE LEON", "A1234567", "19850715", null, "MEX")]
        [InlineData("1 JUAN\n2 CARLOS\n3 PEREZ LOPEZ\nFNAC.07.15.1985\nVENCE.03.14.2030\n000DL-G123456",
            "7F5356D8-0AEB-40FA-AD73-9916337A21B1", "JUAN", "CARLOS", "PEREZ LOPEZ", "G123456", "19850715", "20300314", "GTM")]
        [InlineData("PUERTO RICO\nPDL7654321 CLASE 3\nEXP : DEC 30/12\nNOMB:JUAN,APEL:DEL PUEBLO\nDL#7654321 NOMB:JUAN APEL:RIVERA\nFNAC:01/02/1985\nFNAC:01/02/1985\nSEXO:M",
            "3514F605-395C-47AB-AC79-ABAB67E3DB0D", "JUAN", "DEL PUEBLO", "RIVERA", "7654321", "", "DECLLL30", "PRI")]
        // A reader that ends its lines with CR alone: the parsers read the normalised scan.
        [InlineData("1 JUAN\r2 CARLOS\r3 PEREZ LOPEZ\rFNAC.07.15.1985\rVENCE.03.14.2030\r000DL-G123456\r",
            "7F5356D8-0AEB-40FA-AD73-9916337A21B1", "JUAN", "CARLOS", "PEREZ LOPEZ", "G123456", "19850715", "20300314", "GTM")]
        [InlineData("PUERTO RICO\rPDL7654321 CLASE 3\rEXP : DEC 30/12\rNOMB:JUAN,APEL:DEL PUEBLO\rDL#7654321 NOMB:JUAN APEL:RIVERA\rFNAC:01/02/1985\rFNAC:01/02/1985\rSEXO:M\r",
            "3514F605-395C-47AB-AC79-ABAB67E3DB0D", "JUAN", "DEL PUEBLO", "RIVERA", "7654321", "", "DECLLL30", "PRI")]
        public void ParsesACountryCard(string text, string parserId, string first, string middle, string last,
            string licence, string birth, string expires, string country)
        {
            var result = CommonParser.Parse(text);

            Assert.NotNull(result);
            var card = result.IdentityCardPresenter;
            Assert.Equal(new Guid(parserId), result.ParserId);
            Assert.Equal(ParserType.CountrySpecial, card.ParserType);
            Assert.Equal(first, card.FirstName.ToString());
            Assert.Equal(middle, card.MiddleName.ToString());
            Assert.Equal(last, card.LastName.ToString());
            Assert.Equal(licence, card.LicenseNumber.ToString());
            Assert.Equal(birth, card.Birthdate.ToString());
            Assert.Equal(expires, card.ParsedFields.GetValueOrDefault("ExpirationDate"));
            Assert.Equal(country, card.CountryCode.ToString());
        }
    }
}
