namespace enfggx3ynB5xbFmU9F
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Runtime.InteropServices;
  using System.Text;
  using System.Threading;
  using Ar;
  using LicenseGuard = enfggx3ynB5xbFmU9F.eEDJnT6xrAlUZGffbf;

  [DesignTimeVisible(false)]
  internal partial class eEDJnT6xrAlUZGffbf
  {
    private const int CheckValue = 1718264361;
    private const double IntToDoubleScale = 4.656612873077393e-10;
    private const double UIntToDoubleScale = 2.3283064365386963e-10;
    private const uint SeedY = 842502087u;
    private const uint SeedZ = 3579807591u;
    private const uint SeedW = 273326509u;

    private uint x;
    private uint y;
    private uint z;
    private uint w;
    private uint bitBuffer;
    internal static object SyncRoot;
    internal static object SecondarySyncRoot;
    private static SortedList primaryCache;
    private static SortedList secondaryCache;
    private static bool stateFlag;
    private static bool started;
    internal static byte[] DeviceData;
    internal static byte[] CipherKey;
    internal static byte[] CipherIV;
    internal static string StatusText;
    private static string cachedValue;
    private static int halDeviceType;
    private static int accessMode;
    private static int transferMethod;
    private static int getDeviceIdIoctl;
    internal static string PrimaryEntry;
    internal static string SecondaryEntry;

    static eEDJnT6xrAlUZGffbf()
    {
      DeviceData = new byte[0];
      StatusText = "";
      cachedValue = null;
      halDeviceType = 257;
      accessMode = 0;
      transferMethod = 0;
      getDeviceIdIoctl = 84 | halDeviceType << 16 | accessMode << 14 | transferMethod;
      CipherKey = new byte[32];
      CipherIV = new byte[16];
      PrimaryEntry = "";
      SecondaryEntry = "";
      SyncRoot = new object();
      SecondarySyncRoot = new object();
      primaryCache = new SortedList();
      secondaryCache = new SortedList();
      stateFlag = false;
      started = false;
    }

    [DllImport("coredll.dll", EntryPoint = "KernelIoControl")]
    private static extern bool KernelIoControl(int p0, IntPtr p1, int p2, byte[] p3, int p4, ref int p5);

    [DllImport("coredll.dll", EntryPoint = "EnableWindow")]
    internal static extern bool EnableWindow(IntPtr p0, bool p1);

    [DllImport("coredll.dll", EntryPoint = "GetDeviceUniqueID")]
    private static extern int GetDeviceUniqueID([In, Out] byte[] p0, int p1, int p2, [In, Out] byte[] p3, out uint p4);

    private static void RunValidation()
    {
      new LicenseGuard().eCBbpq7DwD((object) null, typeof (LicenseGuard), (object) true, true, false, false, false, "", "", (Array) null, false, false, false);
    }

    private static int GetCheckValue()
    {
      return CheckValue;
    }

    private static void OnAsyncCompleted(IAsyncResult e)
    {
      a2.LmM();
    }

    internal static void EnsureStarted()
    {
      if (!LicenseGuard.started)
      {
        LicenseGuard.started = true;
        lock (LicenseGuard.SyncRoot)
        {
          new LicenseGuard().eCBbpq7DwD((object) null, typeof (LicenseGuard), (object) true, true, false, false, false, "", "", (Array) null, false, false, false);
          a2.LmM();
        }
      }
    }

    internal static string HashToHex(string text)
    {
      if (text == null || text.Length == 0)
        return string.Empty;
      byte[] bytes = Encoding.Default.GetBytes(text);
      return BitConverter.ToString(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.e2GlpMmoB(bytes)).Replace(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(8150), "");
    }

    internal void SetSeed(int seed)
    {
      this.x = (uint) seed;
      this.y = SeedY;
      this.z = SeedZ;
      this.w = SeedW;
    }

    internal int NextInt()
    {
      uint t = this.x ^ this.x << 11;
      this.x = this.y;
      this.y = this.z;
      this.z = this.w;
      this.w = this.w ^ this.w >> 19 ^ (t ^ t >> 8);
      uint result = this.w & 2147483647u;
      if (result == 2147483647u)
        return this.NextInt();
      return (int) result;
    }

    internal int Next(int maxValue)
    {
      if (maxValue < 0)
        throw new Exception(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(21306) + maxValue.ToString() + eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(21332));
      uint t = this.x ^ this.x << 11;
      this.x = this.y;
      this.y = this.z;
      this.z = this.w;
      return (int) (IntToDoubleScale * (int.MaxValue & (int) (this.w = this.w ^ this.w >> 19 ^ (t ^ t >> 8))) * maxValue);
    }

    internal int NextInRange(int minValue, int maxValue)
    {
      int result = this.NextRange(minValue, maxValue);
      if (result < minValue || result > maxValue)
        return maxValue;
      return result;
    }

    private int NextRange(int minValue, int maxValue)
    {
      if (minValue > maxValue)
        throw new Exception(eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(21384));
      uint t = this.x ^ this.x << 11;
      this.x = this.y;
      this.y = this.z;
      this.z = this.w;
      int range = maxValue - minValue;
      if (range < 0)
        return minValue + (int) (UIntToDoubleScale * (this.w = this.w ^ this.w >> 19 ^ (t ^ t >> 8)) * ((long) maxValue - (long) minValue));
      return minValue + (int) (IntToDoubleScale * (int.MaxValue & (int) (this.w = this.w ^ this.w >> 19 ^ (t ^ t >> 8))) * range);
    }

    internal double NextDouble()
    {
      uint t = this.x ^ this.x << 11;
      this.x = this.y;
      this.y = this.z;
      this.z = this.w;
      return IntToDoubleScale * (int.MaxValue & (int) (this.w = this.w ^ this.w >> 19 ^ (t ^ t >> 8)));
    }

    internal void NextBytes(byte[] buffer)
    {
      uint x = this.x;
      uint y = this.y;
      uint z = this.z;
      uint w = this.w;
      int index = 0;
      uint t;
      int limit = buffer.Length - 3;
      while (index < limit)
      {
        t = x ^ x << 11;
        x = y;
        y = z;
        z = w;
        w = w ^ w >> 19 ^ (t ^ t >> 8);
        buffer[index++] = (byte) w;
        buffer[index++] = (byte) (w >> 8);
        buffer[index++] = (byte) (w >> 16);
        buffer[index++] = (byte) (w >> 24);
      }
      if (index < buffer.Length)
      {
        t = x ^ x << 11;
        x = y;
        y = z;
        z = w;
        w = w ^ w >> 19 ^ (t ^ t >> 8);
        buffer[index++] = (byte) w;
        if (index < buffer.Length)
        {
          buffer[index++] = (byte) (w >> 8);
          if (index < buffer.Length)
          {
            buffer[index++] = (byte) (w >> 16);
            if (index < buffer.Length)
              buffer[index] = (byte) (w >> 24);
          }
        }
      }
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    internal uint NextUInt()
    {
      uint t = this.x ^ this.x << 11;
      this.x = this.y;
      this.y = this.z;
      this.z = this.w;
      return this.w = this.w ^ this.w >> 19 ^ (t ^ t >> 8);
    }

    internal int NextNonNegative()
    {
      uint t = this.x ^ this.x << 11;
      this.x = this.y;
      this.y = this.z;
      this.z = this.w;
      return int.MaxValue & (int) (this.w = this.w ^ this.w >> 19 ^ (t ^ t >> 8));
    }

    internal bool NextBool()
    {
      if (this.Mrq == 1u)
      {
        uint t = this.x ^ this.x << 11;
        this.x = this.y;
        this.y = this.z;
        this.z = this.w;
        this.bitBuffer = this.w = this.w ^ this.w >> 19 ^ (t ^ t >> 8);
        this.Mrq = 2147483648u;
        return (this.bitBuffer & this.Mrq) == 0u;
      }
      return (this.bitBuffer & (this.Mrq = this.Mrq >> 1)) == 0u;
    }

    private static bool BytesEqual(byte[] first, byte[] second, int firstOffset, int secondOffset, int count)
    {
      if (firstOffset + count > first.Length || secondOffset + count > second.Length)
        return false;
      for (int index = 0; index < count; ++index)
      {
        if (first[firstOffset + index] != second[secondOffset + index])
          return false;
      }
      return true;
    }

    private static void NotifyPrimaryFailure(LicenseGuard.iV info)
    {
      if (info.oJn)
      {
        string message = info.GJJ;
        if (info.UU4)
        {
          LicenseGuard.A6.qJv = new System.Threading.Timer(new TimerCallback(new LicenseGuard.A6().hJZ), (object) null, 90000, 30000);
          try
          {
            Process currentProcess = Process.GetCurrentProcess();
            LicenseGuard.EnableWindow(currentProcess.MainWindowHandle, false);
          }
          catch
          {
          }
        }
        LicenseGuard.ShowMessage(message);
      }
      if (!info.UU4)
        return;
      try
      {
        LicenseGuard.eZ7btlbKMS(LicenseGuard.ew8bY13RSj(), 1);
      }
      catch
      {
      }
    }

    private static void NotifySecondaryFailure(LicenseGuard.iV info)
    {
      if (info.XJa)
      {
        string message = info.uJi;
        if (info.UU4)
        {
          LicenseGuard.A6.qJv = new System.Threading.Timer(new TimerCallback(new LicenseGuard.A6().hJZ), (object) null, 90000, 30000);
          try
          {
            Process currentProcess = Process.GetCurrentProcess();
            LicenseGuard.EnableWindow(currentProcess.MainWindowHandle, false);
          }
          catch
          {
          }
        }
        LicenseGuard.ShowMessage(message);
      }
      if (!info.UU4)
        return;
      try
      {
        LicenseGuard.eZ7btlbKMS(LicenseGuard.ew8bY13RSj(), 1);
      }
      catch
      {
      }
    }

    private static bool MatchesDeviceCode(int allowedMismatches, LicenseGuard.iV info)
    {
      string candidate = LicenseGuard.eKqbTnbQs5(info.sUc, info.aUM, info.VUF, info.wUH, info.BUw, info.rUf);
      if (candidate.Length == 29)
      {
        int mismatches = LicenseGuard.CountMismatches(info, candidate);
        if (info.eU6 - mismatches < 0)
        {
          candidate = LicenseGuard.eVdb2gFrv7(info.sUc, info.aUM, info.VUF, info.wUH, info.BUw, info.rUf);
          if (candidate.Length == 29)
            mismatches = LicenseGuard.CountMismatches(info, candidate);
          if (info.eU6 - mismatches < 0)
          {
            candidate = LicenseGuard.eJBbgtLvIy(info.sUc, info.aUM, info.VUF, info.wUH, info.BUw, info.rUf);
            if (candidate.Length == 29)
              mismatches = LicenseGuard.CountMismatches(info, candidate);
            if (info.eU6 - mismatches < 0)
            {
              candidate = LicenseGuard.elfbUudbbT();
              if (info.kUL == candidate && candidate != eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(21450))
                mismatches = 0;
            }
          }
        }
        if (allowedMismatches - mismatches < 0)
          return false;
      }
      else
        return false;
      return true;
    }

    private static int CountMismatches(LicenseGuard.iV info, string candidate)
    {
      int mismatches = 0;
      if (info.BUw && info.kUL.Substring(0, 4) != candidate.Substring(0, 4))
        ++mismatches;
      if (info.sUc && info.kUL.Substring(5, 4) != candidate.Substring(5, 4))
        ++mismatches;
      if (info.aUM && info.kUL.Substring(10, 4) != candidate.Substring(10, 4))
        ++mismatches;
      if (info.VUF && info.kUL.Substring(15, 4) != candidate.Substring(15, 4))
        ++mismatches;
      if (info.wUH && info.kUL.Substring(20, 4) != candidate.Substring(20, 4))
        ++mismatches;
      if (info.rUf && info.kUL.Substring(25, 4) != candidate.Substring(25, 4))
        ++mismatches;
      return mismatches;
    }

    internal static void ApplyEntries(ref LicenseGuard.efBmWDHHHxmV6CDpnb target, string value)
    {
      LicenseGuard.e5ubb5Wvlf(ref target, value, LicenseGuard.SecondaryEntry);
      LicenseGuard.e5ubb5Wvlf(ref target, value, LicenseGuard.PrimaryEntry);
    }
  }
}
