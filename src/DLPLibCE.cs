using Ar;
using SELVARIA;
using Nautilus;
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using U7;
using CryptoUtil = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8;
using LicenseCore = enfggx3ynB5xbFmU9F.eEDJnT6xrAlUZGffbf;

namespace Ar
{
    [Obfuscation(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
    internal class a2
    {
        private static LicenseInfo cm9;
        internal static bool lmk;
        internal static bool Ams;
        internal static Timer Mmd;
        internal static Timer EmB;

        [Obfuscation(Exclude = true, StripAfterObfuscation = true)]
        internal delegate void cm();

        [Obfuscation(Exclude = true, StripAfterObfuscation = true)]
        internal static event cm umL;

        [Obfuscation(Exclude = true, StripAfterObfuscation = true)]
        public delegate void u4();

        [Obfuscation(Exclude = true, StripAfterObfuscation = true)]
        public static event u4 dmP;

        /// <summary>
        /// If dmP has a handler, raise it now and cancel any pending retry. Otherwise, arm a retry
        /// that polls every 2000 ms until one is attached. A second call while a retry is armed
        /// does not create another timer.
        /// </summary>
        internal static void vmH() {
            // Every path here locks the shared LicenseCore.SyncRoot, so evaluations, event raising
            // and timer ticks are serialized with each other.
            lock (LicenseCore.SyncRoot)
            {
                if (dmP != null)
                {
                    if (EmB != null)
                    {
                        // Change(-1, -1) stops both the due time and the period. The field is then
                        // cleared, so Fmc treats the retry as finished.
                        EmB.Change(-1, -1);
                        EmB = null;
                    }
                    // The handler runs while SyncRoot is held. Monitor locks are reentrant, so a
                    // handler may call back into these methods on the same thread. A blocking
                    // handler stalls every other caller of SyncRoot.
                    dmP();
                }
                else if (EmB == null)
                {
                    EmB = new Timer(Fmc, null, 2000, 2000);
                }
            }
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. Both checks run under the lock, so a tick that
        /// arrives after vmH has already raised dmP finds EmB null and does nothing. The event is
        /// raised at most once per armed timer.
        /// </summary>
        internal static void Fmc(object e) {
            lock (LicenseCore.SyncRoot)
            {
                if (dmP != null && EmB != null)
                {
                    EmB.Change(-1, -1);
                    EmB = null;
                    dmP();
                }
            }
        }

        /// <summary>
        /// Same raise-or-retry pattern as vmH, using umL and Mmd instead of dmP and EmB.
        /// </summary>
        internal static void LmM() {
            // SmW latches true on the first call and is never cleared here.
            if (!SmW)
                SmW = true;

            lock (LicenseCore.SyncRoot)
            {
                if (umL != null)
                {
                    if (Mmd != null)
                    {
                        Mmd.Change(-1, -1);
                        Mmd = null;
                    }
                    umL();
                }
                else if (Mmd == null)
                {
                    Mmd = new Timer(Jmw, null, 2000, 2000);
                }
            }
        }

        /// <summary>
        /// Same once-only guard as Fmc. A tick that arrives after LmM has already cleared Mmd does
        /// nothing.
        /// </summary>
        internal static void Jmw(object e) {
            lock (LicenseCore.SyncRoot)
            {
                if (umL != null && Mmd != null)
                {
                    Mmd.Change(-1, -1);
                    Mmd = null;
                    umL();
                }
            }
        }

        internal static bool SmW;
        /// <summary>
        /// Evaluates only while both lmk and Ams are false. Once either is set, later calls just
        /// return cm9. cm9 is read inside the lock so it cannot be read mid-evaluation.
        /// </summary>
        public static LicenseInfo mmp()
        {
            LicenseInfo result;
            lock (LicenseCore.SyncRoot)
            {
                if (!lmk && !Ams)
                {
                    new LicenseCore().Evaluate(22, typeof(a2), null, true, false, false, false, "", "", null, false, false, false);
                    LmM();
                }
                // cm9 is assigned only in the static constructor, so every call returns that same
                // instance.
                result = cm9;
            }
            return result;
        }

        public static void Omf(string s) {
        }

        public static void zme(byte[] b) { }
        public static byte[] pmZ() {
            return LicenseCore.StoredLicenseData;
        }

        public static void Xmv(string e) {
            lock (LicenseCore.SyncRoot)
            {
                new LicenseCore().Evaluate(22, typeof(Of), null, true, true, false, false, "", e, null, false, false, false);
                LmM();
            }
        }

        public static void omF(byte[] e) {
            lock (LicenseCore.SyncRoot)
            {
                new LicenseCore().Evaluate(22, typeof(Of), null, true, true, false, false, "", "", e, false, false, false);
                LmM();
            }
        }

        /// <summary>
        /// An explicit static constructor makes the type initializer run on first access to a2, not
        /// at some earlier time.
        /// </summary>
        static a2() {
            cm9 = new LicenseInfo();
            lmk = false;
            Ams = false;
            Mmd = null;
            EmB = null;
            SmW = false;
        }
    }
}

namespace U7
{
    [Obfuscation(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
    internal class Of
    {
        internal static string hmO;
        /// <summary>
        /// Shows the message and always returns false.
        /// </summary>
        public static bool pmu() {
            LicenseCore.ShowMessage(CryptoUtil.DecodeString(28880));
            return false;
        }

        /// <summary>
        /// Shows the message and always returns false.
        /// </summary>
        public static bool OmR() {
            LicenseCore.ShowMessage(CryptoUtil.DecodeString(29012));
            return false;
        }

        public static string Umt() {
            string str;
            lock (LicenseCore.SyncRoot)
            {
                // hmO is cleared first so a stale value from an earlier call is never returned. If
                // nothing writes it during Evaluate, the result is "".
                hmO = "";
                new LicenseCore().Evaluate(null, typeof(Of), null, true, false, true, false, "", "", null, false, false, false);
                // These run after Evaluate, so the lights end GREEN whatever Evaluate did to them.
                a2.mmp().SetPrimaryStatus(StatusLight.GREEN);
                a2.mmp().SetSecondaryStatus(StatusLight.GREEN);
                a2.mmp().SetTertiaryStatus(StatusLight.GREEN);
                // Read while still holding the lock so another caller cannot clear or overwrite
                // hmO in between.
                str = hmO;
            }
            return str;
        }

        public static string Xm3(bool blackAndWhiteSignature, bool returnImageDirectoryPath, bool returnExtAA, bool returnISSC, bool returnExtAA75, bool signedDataMode) {
            string str;
            lock (LicenseCore.SyncRoot)
            {
                hmO = "";
                // The six flags are combined by BuildScanOptions and passed in the same string
                // slot that dmD uses for a directory.
                new LicenseCore().Evaluate(null, typeof(Of), null, true, false, true, false, LicenseCore.BuildScanOptions(blackAndWhiteSignature, returnImageDirectoryPath, returnExtAA, returnISSC, returnExtAA75, signedDataMode), "", null, false, false, false);
                a2.mmp().SetPrimaryStatus(StatusLight.GREEN);
                a2.mmp().SetSecondaryStatus(StatusLight.GREEN);
                a2.mmp().SetTertiaryStatus(StatusLight.GREEN);
                str = hmO;
            }
            return str;
        }

        public static bool dmD(string HDirectory)
        {
            bool result;
            lock (LicenseCore.SyncRoot)
            {
                // Returns true only when Evaluate yields a non-null result. The lights change only
                // in that case.
                if (new LicenseCore().Evaluate(null, typeof(Of), null, true, false, false, true, HDirectory, "", null, false, false, false) != null)
                {
                    a2.mmp().SetPrimaryStatus(StatusLight.YELLOW);
                    a2.mmp().SetSecondaryStatus(StatusLight.YELLOW);
                    a2.mmp().SetTertiaryStatus(StatusLight.YELLOW);
                    result = true;
                    return result;
                }
                result = false;
            }
            return result;
        }

        static Of()
        {
            hmO = "";
        }
    }
}

namespace IntelliLock.Licensing
{
    [Obfuscation(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
    internal class DataSignHelper
    {
        internal static byte[] decrypted = new byte[0];
        public static bool VerifySignature(byte[] Data) {
            bool flag;
            lock (LicenseCore.SyncRoot)
            {
                // True only when Evaluate returns non-null.
                if (new LicenseCore().Evaluate(null, typeof(Of), null, true, false, false, false, "", "", Data, false, true, false) != null)
                {
                    flag = true;
                    return flag;
                }
                flag = false;
            }
            return flag;
        }

        public static byte[] DecryptSignedData(byte[] Data) {
            decrypted = new byte[0];
            lock (LicenseCore.SyncRoot)
            {
                new LicenseCore().Evaluate(null, typeof(Of), null, true, false, false, false, "", "", Data, false, false, true);
                // Returned from inside the lock. If nothing filled decrypted during Evaluate, the
                // caller gets an empty array, not null.
                return decrypted;
            }
        }

        public static byte[] EncryptData(byte[] Data) {
            byte[] result = Data;
            using (var engine = CryptoUtil.CreateCipher())
            {
                engine.Mode = System.Security.Cryptography.CipherMode.CBC;
                // Key and IV come from LicenseCore on every call. DecryptData must use the same
                // pair and CBC mode to reverse this.
                var create = engine.CreateEncryptor(LicenseCore.CipherKey, LicenseCore.CipherIV);
                using (var stream = new System.IO.MemoryStream())
                using (var stream2 = new System.Security.Cryptography.CryptoStream(stream, create, System.Security.Cryptography.CryptoStreamMode.Write))
                {
                    stream2.Write(result, 0, result.Length);
                    // FlushFinalBlock writes the last padded block. Without it, ToArray would miss
                    // the tail of the ciphertext.
                    stream2.FlushFinalBlock();
                    result = stream.ToArray();
                    stream.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Any exception maps to null, including a wrong-length or badly padded input and a null
        /// Data. Callers must check for null.
        /// </summary>
        public static byte[] DecryptData(byte[] Data) {
            try
            {
                byte[] array = Data;
                using (var engine = CryptoUtil.CreateCipher())
                {
                    engine.Mode = System.Security.Cryptography.CipherMode.CBC;
                    var create = engine.CreateDecryptor(LicenseCore.CipherKey, LicenseCore.CipherIV);
                    using (var stream = new System.IO.MemoryStream())
                    using (var stream2 = new System.Security.Cryptography.CryptoStream(stream, create, System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        stream2.Write(array, 0, array.Length);
                        // Padding is checked here, so corrupt input usually fails at this call and
                        // ends in the catch.
                        stream2.FlushFinalBlock();
                        byte[] result = stream.ToArray();
                        stream.Close();
                        stream2.Close();
                        return result;
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        public static byte[] GetMasterKeyToken() {
            return CryptoUtil.ComputeToken(GetMasterKeyBytes());
        }
        internal static byte[] GetMasterKeyBytes() {
            // Encoding.Unicode is UTF-16 little-endian, two bytes per character. Changing the
            // encoding changes the bytes, and so the token from GetMasterKeyToken.
            return System.Text.Encoding.Unicode.GetBytes(CryptoUtil.DecodeString(25794));
        }
    }

    [Obfuscation(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
    internal class LicenseServer
    {
        public static byte[] SendDataToWebService(string Xml, byte[] Data) {
            // A new client is built for every call and nothing is cached between sends.
            LicenseCore.WebServiceClient client = new LicenseCore.WebServiceClient(Xml);
            return client.Send(Data);
        }
    }
}

namespace SELVARIA
{
    [Flags]
    public enum FieldValueTrait
    {
        Nothing = 0,
        Encoded = 1,
        /// <summary>
        /// Flags, so Encoded | Inferred = 3 marks a value as both.
        /// </summary>
        Inferred = 2
    }

    public interface ISupportedFields
    {
    }

    public interface IAamvaDriverLicense
    {
        [Address]
        [DataMember]
        IDCardField<string> Address1 { get; }

        [DataMember]
        [Address]
        IDCardField<string> Address2 { get; }

        [DataMember]
        IDCardField<DateTime?> Birthdate { get; }

        [DataMember]
        [Address]
        IDCardField<string> City { get; }

        [DataMember]
        IDCardField<string> ClassificationCode { get; }

        [Address]
        [DataMember]
        IDCardField<string> Country { get; }

        [DataMember]
        IDCardField<string> EndorsementsCode { get; }

        [Document]
        [DataMember]
        IDCardField<DateTime?> ExpirationDate { get; }

        [DataMember]
        IDCardField<string> EyeColor { get; }

        [DataMember]
        [Name]
        IDCardField<string> FirstName { get; }

        [DataMember]
        [Name]
        IDCardField<string> FullName { get; }

        [DataMember]
        IDCardField<string> Gender { get; }

        [DataMember]
        IDCardField<string> HairColor { get; }

        [DataMember]
        IDCardField<string> Height { get; }

        [DataMember]
        IDCardField<string> IIN { get; }

        [Document]
        [DataMember]
        IDCardField<DateTime?> IssueDate { get; }

        [DataMember]
        IDCardField<string> IssuedBy { get; }

        [Address]
        [DataMember]
        IDCardField<string> JurisdictionCode { get; }

        [DataMember]
        [Name]
        IDCardField<string> LastName { get; }

        [Document]
        [DataMember]
        IDCardField<string> LicenseNumber { get; }

        [DataMember]
        [Name]
        IDCardField<string> MiddleName { get; }

        [DataMember]
        [Name]
        IDCardField<string> NamePrefix { get; }

        [DataMember]
        [Name]
        IDCardField<string> NameSuffix { get; }

        [Address]
        [DataMember]
        IDCardField<string> PostalCode { get; }

        [DataMember]
        IDCardField<string> Race { get; }

        [DataMember]
        IDCardField<string> RestrictionCode { get; }

        [DataMember]
        IDCardField<string> WeightKG { get; }

        [DataMember]
        IDCardField<string> WeightLBS { get; }

        [DataMember]
        IDCardField<bool?> Veteran { get; }

        [DataMember]
        IDCardField<bool?> OrganDonor { get; }

        [DataMember]
        IDCardField<bool?> LimitedDurationDocument { get; }

        [DataMember]
        IDCardField<DateTime?> HAZMATExpDate { get; }

        [DataMember]
        IDCardField<DateTime?> CardRevisionDate { get; }

        [DataMember]
        IDCardField<char?> ComplianceType { get; }

        [DataMember]
        IDCardField<string> RestrictionCodeDescription { get; }

        [DataMember]
        IDCardField<string> EndorsementCodeDescription { get; }

        [DataMember]
        IDCardField<string> VehicleClassCodeDescription { get; }

        [DataMember]
        IDCardField<string> VehicleClassCode { get; }
    }

    interface ICommonAccessCard
    {
        [CACAttribute(1, 2, 3)]
        bool IsSponsor { get; }

        [CACAttribute(1, 2, 3)]
        string Name { get; }

        [CACAttribute(1, 2, 3)]
        string Cardholder { get; }

        [CACAttribute(1, 2, 3)]
        string FamilySequenceNumber { get; }

        [CACAttribute(1, 2, 3)]
        string Height { get; }

        [CACAttribute(1, 2, 3)]
        string Weight { get; }

        [CACAttribute(1, 2, 3)]
        string HairColor { get; }

        [CACAttribute(1, 2, 3)]
        string EyeColor { get; }

        [CACAttribute(1, 2, 3)]
        string DateOfBirth { get; }

        [CACAttribute(1, 2, 3)]
        string DirectCareFlag { get; }

        [CACAttribute(1, 2, 3)]
        string CHAMPUSFlag { get; }

        [CACAttribute(1, 2, 3)]
        string CommissaryFlag { get; }

        [CACAttribute(1, 2, 3)]
        string MWRFlag { get; }

        [CACAttribute(1, 2, 3)]
        string ExchangeFlag { get; }

        [CACAttribute(1, 2, 3)]
        string CHAMPUSEffectiveDate { get; }

        [CACAttribute(1, 2, 3)]
        string CHAMPUSExpiration { get; }

        [CACAttribute(1, 2, 3)]
        string FormNumber { get; }

        [CACAttribute(1, 2, 3)]
        string CardIssueDate { get; }

        [CACAttribute(1, 2, 3)]
        string CardExpirationDate { get; }

        [CACAttribute(1, 2, 3)]
        string SecurityCode { get; }

        [CACAttribute(1, 2, 3)]
        string ServiceCode { get; }

        [CACAttribute(1, 2, 3)]
        string Status { get; }

        [CACAttribute(1, 2, 3)]
        string BranchofService { get; }

        [CACAttribute(1, 2, 3)]
        string Rank { get; }

        /// <summary>
        /// Lists only 2 and 3, unlike the other members.
        /// </summary>
        [CACAttribute(2, 3)]
        string PayGrade { get; }

        [CACAttribute(1, 2, 3)]
        string GenevaConventionsCode { get; }

        [CACAttribute(1, 2, 3)]
        string BloodType { get; }
    }

    interface IParser
    {
        ParserResult Parse(string track1, string track2);
    }

    public interface IParserAttribute
    {
        int Priority { get; }
        string Version { get; }
        string Guid { get; }
        ParserType ParserType { get; }
        string CountryCode { get; }
        string JC { get; }
    }

    [Flags]
    public enum ParserType
    {
        Unknown = 0x0,
        AamvaMagneticStripe = 0x1,
        AamvaPDF417 = 0x2,
        HealthCard = 0x4,
        CommonAccessCard = 0x8,
        MRZ = 0x10,
        CountrySpecial = 0x20,
        /// <summary>
        /// 0x1 | 0x2 = 0x3.
        /// </summary>
        Aamva = ParserType.AamvaMagneticStripe | ParserType.AamvaPDF417,
        /// <summary>
        /// 63 is 0x3F, the union of the six single-bit values 0x01 to 0x20. A new flag must be
        /// added here by hand, or All will not include it.
        /// </summary>
        All = 63
    }

    /// <summary>
    /// Inside SELVARIA, an unqualified StringSplitOptions binds to this enum, not
    /// System.StringSplitOptions. Calls to string.Split need the System one named in full.
    /// </summary>
    enum StringSplitOptions
    {
        None,
        RemoveEmptyEntries
    }
}

namespace SELVARIA.AamvaPDF417
{
    [System.Flags]
    enum FieldType
    {
        Alpha = 1,
        Numeric = 2,
        Special = 4,
        /// <summary>
        /// A, N and S are aliases with the same values as Alpha, Numeric and Special, so ToString
        /// may print either name.
        /// </summary>
        A = 1,
        N = 2,
        S = 4,
        /// <summary>
        /// AN = 1 | 2 = 3; ANS = 1 | 2 | 4 = 7.
        /// </summary>
        AN = A | N,
        ANS = A | N | S
    }
}
namespace SELVARIA.aamva_parser
{
    [System.Flags]
    enum ErrorType
    {
        /// <summary>
        /// With Success = 0, HasFlag(ErrorType.Success) is true for every value. Test for success
        /// by equality instead.
        /// </summary>
        Success = 0,
        Error = 1,
    }
}
namespace Nautilus
{
    [System.Runtime.InteropServices.ComVisible(false), System.Runtime.InteropServices.Guid("12D95B51-AEE8-4aa8-9A4A-15DD9E5FA863")]
    public enum DataElementCategory
    {
        DocumentInfo,
        CustomerInfo,
        CustomerAddress,
        CustomerPhysicalDescription
    }

    /// <summary>
    /// COM clients bind to this interface through the fixed Guid and the member order. Reordering,
    /// inserting or removing members breaks clients already built against it.
    /// </summary>
    [System.Runtime.InteropServices.Guid("A9006CA8-B1C4-4e15-BA60-33C780C0830B"), System.Runtime.InteropServices.ComVisible(true)]
    public interface IDriverLicense
    {
        string Address1 { get; }
        string Address2 { get; }
        string Birthdate { get; }
        string CardRevisionDate { get; }
        string City { get; }
        string ClassificationCode { get; }
        string ComplianceType { get; }
        string Country { get; }
        string DocumentType { get; }
        string EndorsementCodeDescription { get; }
        string EndorsementsCode { get; }
        string ExpirationDate { get; }
        string EyeColor { get; }
        string FirstName { get; }
        string FullName { get; }
        string Gender { get; }
        string HairColor { get; }
        string HAZMATExpDate { get; }
        string Height { get; }
        string IIN { get; }
        string IssueDate { get; }
        string IssuedBy { get; }
        string JurisdictionCode { get; }
        string LastName { get; }
        string LicenseNumber { get; }
        string LimitedDurationDocument { get; }
        string MiddleName { get; }
        string NamePrefix { get; }
        string NameSuffix { get; }
        string OrganDonor { get; }
        string PostalCode { get; }
        string Race { get; }
        string RestrictionCode { get; }
        string RestrictionCodeDescription { get; }
        string Specification { get; }
        string VehicleClassCode { get; }
        string VehicleClassCodeDescription { get; }
        string Veteran { get; }
        string WeightKG { get; }
        string WeightLBS { get; }
    }
}
