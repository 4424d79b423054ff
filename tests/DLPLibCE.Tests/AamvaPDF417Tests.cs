using System;
using SELVARIA;
using Xunit;

namespace DLPLibCE.Tests
{
    // Each layout as a reader delivers it: header, designators (type, offset, length) and the subfile.
    // "\u001c" in place of "\u001e\r" is a reader that sends FS and drops the CR: NormalizeScan keeps it, so the
    // parsers written for a header with one separator missing see their own layout.
    public class AamvaPDF417Tests
    {
        static string V1(string jc) => "DAQ123456789\nDAAPUBLIC,JOHN,Q\nDABPUBLIC\nDACJOHN\nDADQ\nDAG123 MAIN ST\nDAIRICHMOND\nDAJ" + jc +
            "\nDAK232690000\nDARD\nDBA20260115\nDBB19800115\nDBC1\nDBD20180115\r";

        static string V3(string jc, string cc) => "DAQ123456789\nDCSPUBLIC\nDCTJOHN\nDAG123 MAIN ST\nDAIRICHMOND\nDAJ" + jc +
            "\nDAK232690000\nDBA20260115\nDBB19800115\nDBC1\nDBD20180115\nDCAD\nDCG" + cc + "\r";

        static string V4(string jc, string cc = "USA") => "DAQT64235789\nDCSPUBLIC\nDACJOHN\nDADQ\nDAG123 MAIN ST\nDAIRICHMOND\nDAJ" + jc +
            "\nDAK232690000\nDBA01152026\nDBB01151980\nDBC1\nDBD01152018\nDAU070 IN\nDAYBRO\nDCAD\nDCG" + cc + "\r";

        static IdentityCardPresenter Check(string scan, string guid, string license, string middle, string jc, string iin, string cc,
            FieldValueTrait iinTrait = FieldValueTrait.Encoded)
        {
            var result = CommonParser.Parse(scan);

            Assert.NotNull(result);
            Assert.Equal(new Guid(guid), result.ParserId);
            var card = result.IdentityCardPresenter;
            Assert.Equal(license, card.LicenseNumber.ToString());
            Assert.Equal("JOHN", card.FirstName.ToString());
            Assert.Equal(middle, card.MiddleName.ToString());
            Assert.Equal("PUBLIC", card.LastName.ToString());
            Assert.Equal(new DateTime(1980, 1, 15), card.Birthdate.Value);
            Assert.Equal(new DateTime(2026, 1, 15), card.ExpirationDate.Value);
            Assert.Equal(new DateTime(2018, 1, 15), card.IssueDate.Value);
            Assert.Equal("123 MAIN ST", card.Address1.ToString());
            Assert.Equal("RICHMOND", card.City.ToString());
            Assert.Equal(jc, card.JurisdictionCode.ToString());
            Assert.Equal("232690000", card.PostalCode.ToString());
            Assert.Equal("D", card.VehicleClassCode.ToString());
            Assert.Equal(iin, card.IIN.ToString());
            Assert.Equal(iinTrait, card.IIN.ValueTrait);
            Assert.Equal(cc, card.CountryCode.ToString());
            return card;
        }

        [Theory]
        [InlineData("@\n\u001e\rANSI 6360000101ID00290147ID", "VA", "636000", "18F65553-5CC7-4fc0-A3F1-EEAD2FB9690A", FieldValueTrait.Encoded)] // V01
        [InlineData("@\n\u001e\rANSI6360000101DL00290147DL", "VA", "636000", "A1438884-A988-49AF-BE83-1192170A656F", FieldValueTrait.Encoded)]  // V01_1
        [InlineData("@\n\u001e\rANSI6360000101ID00290147ID", "VA", "636000", "A1438884-A988-49AF-BE83-1192170A656F", FieldValueTrait.Encoded)]  // V01_1, ID card
        [InlineData("@\n\u001cANSI 6360100101DL00290147DL", "FL", "636010", "F30C6B20-FC0A-4dff-B2E5-53B8A0E4435D", FieldValueTrait.Encoded)]   // V01_woRS
        [InlineData("@\n\u001e\rANSI 636012010001DL00310147DL", "ON", "636012", "CFD5A65E-BF67-4990-803F-BF60F1F313B4", FieldValueTrait.Encoded)] // V01_CAN
        [InlineData("@\n\u001e\rANSI 13602101DL00270147DL", "AR", "636021", "73322AF3-15AC-4ED3-9B2B-22B89C875FF4", FieldValueTrait.Inferred)]   // V01_Aamva10_AR
        [InlineData("@\n\u001cAAMVA36000001DL00260147DL", "VA", "636000", "B54100D6-2B35-40c1-9E71-9214958CD695", FieldValueTrait.Encoded)]    // V01_Aamva36
        [InlineData("@\n\u001e\rAAMVA36000001DL00270147DL", "VA", "636000", "A2CCE503-9E92-493d-BDDC-21D8F0FB7C81", FieldValueTrait.Encoded)]  // V01_Aamva36_1
        [InlineData("@\n\u001e\rANSI 63600001DL00260147DL", "NC", "636004", "DB544DF4-FD5E-4c16-856D-1B169414EAEB", FieldValueTrait.Inferred)]  // V01_Aamva36_NC
        public void ParsesAamva2000Layouts(string head, string jc, string iin, string guid, FieldValueTrait iinTrait)
        {
            Check(head + V1(jc), guid, "123456789", "Q", jc, iin, "", iinTrait);
        }

        [Theory]
        [InlineData("@\n\u001e\rANSI 636000020001DL00310132DL", "9789CF01-DAEC-4eba-8D97-FEE4E225D7F3")] // V02
        [InlineData("@\n\u001e\rANSI 6360000201DL00290132DL", "EA020F9F-31D9-464E-8F4D-2E74DB7DBFF1")]   // V02_woJC
        public void ParsesAamva2003Layouts(string head, string guid)
        {
            Check(head + V3("VA", "USA"), guid, "123456789", "", "VA", "636000", "USA");
        }

        [Theory]
        [InlineData("@\n\u001e\rANSI 636000030001DL00310132DL", "VA", "USA", "636000", "9AA37419-E3E2-478e-81F6-C326313306ED")]  // V03
        [InlineData("@\n\u001cANSI 636000030001DL00310132DL", "VA", "USA", "636000", "68AF4F18-CF9A-435b-B480-1A9151B2A350")]    // V03_woRS
        [InlineData("@\n\u001e\rANSI 636000030001DL00310132DL", "SL", "MEX", "636000", "CFC1C045-47A4-4D2C-B675-9B100695CE1A")]  // V03_SL
        [InlineData("@\n\u001e\rANSI 604432030001030027", "AB", "CAN", "604432", "AEA4F8EB-F4D8-412C-9366-77A7205A6CD9")]        // V03_AB
        [InlineData("@\n\u001e\rANSI604432030001DL0026", "AB", "CAN", "604432", "DDDEDF56-48CD-4A1E-A8DA-22E0B5CE34D1")]         // V03_2_AB
        [InlineData("@\n\u001e\rANSI 6044320102DL00390132ZA01710007DL", "AB", "CAN", "604432", "AEC348D1-8A75-4318-9B9F-98A50263FB85")] // V01_AB
        [InlineData("@\n\u001e\r\nANSI 6044320102DL00390132ZA01710007DL", "AB", "CAN", "604432", "AEC348D1-8A75-4318-9B9F-98A50263FB85")] // V01_AB, CR LF
        public void ParsesAamva2005Layouts(string head, string jc, string cc, string iin, string guid)
        {
            Check(head + V3(jc, cc), guid, "123456789", "", jc, iin, cc);
        }

        [Theory]
        [InlineData("@\n\u001cANSI 636000040001DL00310144DL", "VA", "636000", "97AA10FA-318C-425D-B59F-54423A2C1BF9")]   // V04_1
        [InlineData("@\n\u001cANSI 636012040001DL00310144DL", "ON", "636012", "97AA10FA-318C-425D-B59F-54423A2C1BF9", "CAN")] // V04_1, Ontario
        [InlineData("@\n\u001e\rANSI 636000050001DL00310144DL", "VA", "636000", "50939890-9F36-4DB0-BE4B-1450CA39C04A")] // V05_Generic
        [InlineData("@\n\u001e\rANSI 6360050001DL00290144DL", "SC", "636005", "C9D3E112-9B11-4E8A-92A7-EE54B3ACF421")]   // V05_SA
        [InlineData("@\n\u001e\rANSI 636000060001DL00310144DL", "VA", "636000", "76AEE826-FC11-4A1F-9247-1127F9C26932")] // V06
        [InlineData("@\n\u001e\rANSI 636000070001DL00310144DL", "VA", "636000", "EECEF276-100D-40AD-8E91-BC3CEF1DCCE8")] // V08
        [InlineData("@\n\u001e\rANSI 6360000801DL00290144DL", "VA", "636000", "4B1047F3-D32E-414B-A84C-9AC929E27A22")]   // V08_2_ND
        [InlineData("@\n\u001cANSI 636000080001DL00310144DL", "VA", "636000", "35D2E324-FE70-4536-BEA0-106B394F5060")]   // V08_1
        public void ParsesAamva2009To2013Layouts(string head, string jc, string iin, string guid, string cc = "USA")
        {
            Assert.Equal("070 IN", Check(head + V4(jc, cc), guid, "T64235789", "Q", jc, iin, cc).Height.ToString());
        }

        // The 2009 card (V04_1) carries no restriction, endorsement or document discriminator, the 2005 card (V03) no eye
        // colour or height either: the parser names those mandatory elements.
        [Theory]
        [InlineData("@\n\u001cANSI 636000040001DL00310144DL", 4, "DCB DCD DCF")]
        [InlineData("@\n\u001e\rANSI 636000030001DL00310132DL", 3, "DCB DCD DAY DAU DCF")]
        public void ListsTheMandatoryElementsACardLacks(string head, int version, string lacks)
        {
            Assert.Equal(lacks, string.Join(" ", CommonParser.Parse(head + (version == 4 ? V4("VA") : V3("VA", "USA"))).FailedFields));
        }

        // V03_1_AB's layout (one byte before the subfile) is also read by V03: the Alberta parser takes an Alberta card
        // and loses a card of another jurisdiction, even one of its own country. The reader sends CR LF.
        [Theory]
        [InlineData("AB", "CAN", "53E0AE70-2EBE-4864-ACDB-30655AC14686")]
        [InlineData("ON", "CAN", "9AA37419-E3E2-478e-81F6-C326313306ED")]
        [InlineData("VA", "USA", "9AA37419-E3E2-478e-81F6-C326313306ED")]
        public void JurisdictionAndCountryPickTheWinner(string jc, string cc, string guid)
        {
            Check(("@\n\u001e\rANSI 604432030001DL003101320DL" + V3(jc, cc)).Replace("\r", "\r\n"), guid, "123456789", "", jc, "604432", cc);
        }
    }
}
