using System.Collections.Generic;
using System.Security.Cryptography;

namespace eCWcf2YQx4W78qU84W
{
    // The string heap of the protected assembly: every entry is a 4-byte length and its UTF-16 text, laid one after
    // the other, and callers read an entry by its offset. R(offset, ...) lays a run of entries from that offset; runs
    // may come in any order. Only the entries a caller reads are here; an offset that is not throws.
    internal static class etHPOCsowaidXHdSp8
    {
        private static readonly Dictionary<int, string> heap = new Dictionary<int, string>();

        // The runtime's flag words, by offset: 4 = the heap is ready (JC builds its tables). The others are clear.
        private static readonly HashSet<int> flags = new HashSet<int> { 4 };

        static etHPOCsowaidXHdSp8()
        {
            // SELVARIA.AnsiD20.JC: the four countries, then code and name of each jurisdiction.
            R(238, "United States", "US Territories & Possessions", "Canada", "Mexico",
                "AL", "Alabama", "AK", "Alaska", "AZ", "Arizona", "AR", "Arkansas", "CA", "California",
                "CO", "Colorado", "CT", "Connecticut", "DE", "Delaware", "DC", "District of Columbia",
                "FL", "Florida", "GA", "Georgia", "HI", "Hawaii", "ID", "Idaho", "IL", "Illinois",
                "IN", "Indiana", "IA", "Iowa", "KS", "Kansas", "KY", "Kentucky", "LA", "Louisiana",
                "ME", "Maine", "MD", "Maryland", "MA", "Massachusetts", "MI", "Michigan", "MN", "Minnesota",
                "MS", "Mississippi", "MO", "Missouri", "MT", "Montana", "NE", "Nebraska", "NV", "Nevada",
                "NH", "New Hampshire", "NJ", "New Jersey", "NM", "New Mexico", "NY", "New York",
                "NC", "North Carolina", "ND", "North Dakota", "OH", "Ohio", "OK", "Oklahoma", "OR", "Oregon",
                "PA", "Pennsylvania", "RI", "Rhode Island", "SC", "South Carolina", "SD", "South Dakota",
                "TN", "Tennessee", "TX", "Texas", "UT", "Utah", "VT", "Vermont", "VA", "Virginia",
                "WA", "Washington", "WV", "West Virginia", "WI", "Wisconsin", "WY", "Wyoming",
                "US", "United States Dept. of State",
                "AS", "American Samoa", "FM", "Federated States of Micronesia", "GU", "Guam",
                "MH", "Marshall Islands", "MP", "Northern Mariana Islands", "PW", "Palau", "PR", "Puerto Rico",
                "VI", "Virgin Islands of the U.S.", "WK", "Wake Island",
                "AB", "Alberta", "BC", "British Columbia", "MB", "Manitoba", "NB", "New Brunswick",
                "NF", "Newfoundland and Labrador", "NT", "Northwest Territory", "NS", "Nova Scotia",
                "NU", "Nunavut", "ON", "Ontario", "PE", "Prince Edward Island", "QC", "Quebec",
                "SK", "Saskatchewan", "YT", "Yukon Territory",
                "AG", "Aguascalientes", "BN", "Baja California Norte", "BS", "Baja California Sur",
                "CE", "Campeche", "CH", "Chihuahua", "CI", "Chiapas", "CL", "Colima", "CU", "Coahuila de Zaragoza",
                "DF", "Distrito Federal (CDMX)", "DG", "Durango", "EM", "Estado de Mexico", "GR", "Guerrero",
                "GT", "Guanajuato", "HG", "Hidalgo", "JA", "Jalisco", "MC", "Michoacan de Ocampo",
                "MR", "Morelos", "NA", "Nayarit", "NL", "Nuevo Leon", "OA", "Oaxaca", "PU", "Puebla",
                "QR", "Quintana Roo", "QT", "Queretaro de Arteaga", "SI", "Sinaloa", "SL", "San Luis Potosi",
                "SO", "Sonora", "TA", "Tamaulipas", "TB", "Tabasco", "TL", "Tlaxcala", "VC", "Veracruz-Llave",
                "YU", "Yucatan", "ZA", "Zacatecas");
            // SELVARIA.AamvaPDF417.AamvaPDF417 (ProtectedStrings): the subfile-type key, the subfile types, the separator after them, a parameter name.
            R(4148, "ObjectType");
            R(9564, "DL", "\n", "e");
            // The licence core: the dash of hex digests and GUIDs.
            R(8150, "-");
            // SELVARIA.AamvaPDF417.V01_Aamva630 (StringTable): its format key and name, the file type it reads, the message when
            // another is found; the IIN key.
            R(10212, "NameOfFormat");
            R(10326, "AAMVA DL/ID 2000", "ANSI ", "File type");
            R(4324, "IIN");
            // SELVARIA.HealthCard.HealthCardStripe01_3T: a format-B track 1, %B IIN number ^ NAME/GIVEN ^ expiry YYMM, sex,
            // birth CCYYMMDD, version code, issue YYMMDD ?. Its tracks, patterns, their group names, centuries and date format.
            R(10604, @"^(%.*?\?)(;.*?\?)?(.*)", @"^%B\d{6}(?<num>\d+)", "num", @"\^(?<name>[^^]+)\^");
            R(7226, @"^%?B\d");
            R(172, "LicenseNumber");
            R(7366, "name");
            R(9046, "/", ",");
            R(10802, @"\^[^^]*\^(?<eyy>\d{2})(?<emm>\d{2})[MF12]\d{6}(?<dd>\d{2})");
            R(8412, "year", "mm", "emm");
            R(11060, "eyy", "dd", "20", "19", @"\^[^^]*\^\d{4}(?<sex>[MF12])(?<year>\d{4})(?<mm>\d{2})(?<dd>\d{2})");
            R(11354, "sex", @"\^[^^]*\^\d{4}[MF12]\d{8}[A-Z]{0,2}(?<iyy>\d{2})(?<imm>\d{2})(?<idd>\d{2})");
            R(11704, "iyy", "imm", "idd");
            R(4128, "yyyyMMdd");
            // SELVARIA.MagneticStripe.AamvaStripe017_2T: tracks 1 and 3 (no track 2), track 3 as AAMVA lays it out (version,
            // security, postal code, then class, restrictions, endorsements, sex, ... from position 13). The line feed it drops,
            // its split and group names, track 1's shape, the postal code and the jurisdiction code, track 3 from the class field.
            R(4122, "\n");
            R(10398, @"(?<track1>[^?]+)\?%(?<track3>.+)", "track1", "track3", @"^%\w\w.*\^\w", @"^.{2}(?<code>[0-9A-Z ]{11})", @"^%(\w\w)");
            R(7818, @"^\d\d.{11}(?<gender>.{2,})", "gender");
            R(8560, "code");
        }

        private static void R(int offset, params string[] run)
        {
            foreach (string text in run)
            {
                heap[offset] = text;
                offset += 4 + 2 * text.Length;
            }
        }

        internal static string eS7tS8GM4(int offset) => heap[offset];

        internal static bool eWx3g6sB7(int offset) => flags.Contains(offset);

        internal static byte[] e2GlpMmoB(byte[] data) => MD5.HashData(data);

        internal static SymmetricAlgorithm euSXeFQwG() => Aes.Create();

        internal static string DecodeString(int offset) => eS7tS8GM4(offset);

        internal static SymmetricAlgorithm CreateCipher() => euSXeFQwG();

        internal static byte[] ComputeToken(byte[] data) => e2GlpMmoB(data);
    }
}

namespace eC7UMYxffwgYWLHCJH
{
    internal static class edVKxZeMKiqSgyh97v
    {
        // The obfuscator's per-type start hook; nothing here needs starting.
        internal static void SLV0fFIsptsZtjvFft17() { }
    }
}

namespace SELVARIA
{
    internal static class ProtectedStrings
    {
        internal static string Get(int offset) => eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(offset);
    }

    internal static class StringTable
    {
        internal static string Get(int offset) => eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(offset);

        internal static bool IsSet(int offset) => eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eWx3g6sB7(offset);
    }

    internal static class ModuleInitializer
    {
        internal static void Initialize() => eC7UMYxffwgYWLHCJH.edVKxZeMKiqSgyh97v.SLV0fFIsptsZtjvFft17();
    }

    internal static class InstanceInitializer
    {
        internal static void Initialize() => enfggx3ynB5xbFmU9F.eEDJnT6xrAlUZGffbf.mkLdf8923rwE89zRgl4s();
    }
}
