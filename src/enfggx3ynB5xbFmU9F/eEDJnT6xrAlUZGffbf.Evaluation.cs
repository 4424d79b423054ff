using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Ar;
using U7;

namespace enfggx3ynB5xbFmU9F
{
    partial class eEDJnT6xrAlUZGffbf
    {
        private static string ed3bWB5SWP;
        private static string egBbz19m70;
        private static string eNVbJTEr7y = "";

        // Neither the vendor's public key nor the settings the protector embedded are in the tree: no key, default settings.
        private static readonly string PublicKeyXml = "";
        private static readonly iV Settings = new iV();

        internal static byte[] StoredLicenseData { get { return DeviceData; } }

        internal static void mkLdf8923rwE89zRgl4s() { EnsureStarted(); }

        internal static string eEhb7BqAJw(string text) { return HashToHex(text); }

        internal static string elfbUudbbT() { return BuildMachineGuid(); }

        internal static void ShowMessage(string message) { Trace.WriteLine(message); }

        internal static string BuildScanOptions(bool a, bool b, bool c, bool d, bool e, bool f)
        {
            return string.Concat(a ? 1 : 0, b ? 1 : 0, c ? 1 : 0, d ? 1 : 0, e ? 1 : 0, f ? 1 : 0);
        }

        internal object Evaluate(object mode, Type caller, object startup, bool active, bool load, bool machineCode, bool matchCode, string code, string path, Array data, bool reserved, bool verify, bool decrypt)
        {
            return eCBbpq7DwD(mode, caller, startup, active, load, machineCode, matchCode, code, path, data, reserved, verify, decrypt);
        }

        // The evaluation. With neither the vendor's key nor the licence format in the tree, no licence can verify,
        // so it never answers "licensed": no licence gives NotLicensed, licence bytes give Invalid. It never throws.
        internal object eCBbpq7DwD(object mode, Type caller, object startup, bool active, bool load, bool machineCode, bool matchCode, string code, string path, Array data, bool reserved, bool verify, bool decrypt)
        {
            lock (SyncRoot)
            {
                try
                {
                    if (machineCode)
                    {
                        bool[] parts = Array.ConvertAll((code.Length == 6 ? code : "111111").ToCharArray(), x => x == '1');
                        return Of.hmO = eKqbTnbQs5(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]);
                    }
                    if (matchCode)
                        return MatchesDeviceCode(0, new iV { kUL = code }) ? (object) true : null;
                    if (verify || decrypt)
                        return Verified(data as byte[]) ? (object) true : null;
                    if (load)
                        DeviceData = data as byte[] ?? (File.Exists(path) ? ReadFileBytes(path) : new byte[0]);
                    a2.lmk = true;
                    a2.mmp().Status = DeviceData.Length == 0 ? Licensing.LicensingStatus.NotLicensed : Licensing.LicensingStatus.Invalid;
                    if (startup != null)
                        NotifyPrimaryFailure(Settings);
                }
                catch (Exception e)
                {
                    ShowMessage(e.Message);
                }
                return null;
            }
        }

        // Signed data: the body, then its signature of the key's size.
        private static bool Verified(byte[] data)
        {
            System.Security.Cryptography.RSA rsa = CreateRsaFromXml(PublicKeyXml);
            int size = rsa.KeySize / 8;
            return data != null && data.Length > size && VerifySignature(rsa, data[..^size], data[^size..]);
        }

        // The machine code: six groups of four hex digits, one per part of the machine, in the order CountMismatches
        // reads them; a part left out gives "0000". The device ID comes from the HAL on Windows CE, elsewhere the
        // machine's name stands for it.
        internal static string eKqbTnbQs5(bool sUc, bool aUM, bool VUF, bool wUH, bool BUw, bool rUf)
        {
            string device;
            try
            {
                byte[] id = new byte[256];
                int size = 0;
                device = KernelIoControl(getDeviceIdIoctl, IntPtr.Zero, 0, id, id.Length, ref size) ? BitConverter.ToString(id, 0, size) : Environment.MachineName;
            }
            catch
            {
                device = Environment.MachineName;
            }
            string[] parts = { device, Environment.ProcessorCount.ToString(), RuntimeInformation.OSArchitecture.ToString(), Environment.OSVersion.VersionString, Environment.SystemPageSize.ToString(), Environment.UserDomainName };
            bool[] used = { BUw, sUc, aUM, VUF, wUH, rUf };
            string result = "";
            for (int i = 0; i < 6; i++)
                result += (i > 0 ? eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(8150) : "") + (used[i] ? HashToHex(parts[i]).Substring(0, 4) : "0000");
            return result;
        }

        // The older generations of the machine code are not in the tree; they read the same parts.
        internal static string eVdb2gFrv7(bool sUc, bool aUM, bool VUF, bool wUH, bool BUw, bool rUf) { return eKqbTnbQs5(sUc, aUM, VUF, wUH, BUw, rUf); }

        internal static string eJBbgtLvIy(bool sUc, bool aUM, bool VUF, bool wUH, bool BUw, bool rUf) { return eKqbTnbQs5(sUc, aUM, VUF, wUH, BUw, rUf); }

        [DllImport("coredll.dll", EntryPoint = "TerminateProcess")]
        private static extern bool eZ7btlbKMS(IntPtr p0, int p1);

        private static IntPtr ew8bY13RSj() { return Process.GetCurrentProcess().Handle; }

        // The licence's settings: the messages to show, whether to lock the application, the parts of the machine
        // code that count, the licensed machine code and how many of its parts may differ.
        internal class iV
        {
            internal bool oJn, UU4, XJa, sUc = true, aUM = true, VUF = true, wUH = true, BUw = true, rUf = true;
            internal string GJJ = "", uJi = "", kUL = "";
            internal int eU6;
        }

        // The locked application's timer: it ends the process again.
        internal class A6
        {
            internal static System.Threading.Timer qJv;

            internal void hJZ(object state)
            {
                try
                {
                    eZ7btlbKMS(ew8bY13RSj(), 1);
                }
                catch
                {
                }
            }
        }

        internal struct efBmWDHHHxmV6CDpnb
        {
        }

        internal static void e5ubb5Wvlf(ref efBmWDHHHxmV6CDpnb target, string value, string entry)
        {
        }
    }
}
