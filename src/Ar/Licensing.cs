using U7;

namespace Ar
{
    internal enum StatusLight
    {
        RED,
        YELLOW,
        GREEN
    }

    // The licence state the evaluation leaves: its status and three status lights.
    internal class LicenseInfo
    {
        internal Licensing.LicensingStatus Status = Licensing.LicensingStatus.NotLicensed;
        internal StatusLight Primary, Secondary, Tertiary;

        internal void SetPrimaryStatus(StatusLight light) { Primary = light; }

        internal void SetSecondaryStatus(StatusLight light) { Secondary = light; }

        internal void SetTertiaryStatus(StatusLight light) { Tertiary = light; }
    }

    internal static class Licensing
    {
        internal enum LicensingStatus
        {
            NotLicensed,
            Invalid,
            Licensed
        }

        internal static LicensingStatus GetLicensingStatus() { return a2.mmp().Status; }
    }

    internal static class MVID
    {
        internal static string GetMachineCode(bool a, bool b, bool c, bool d, bool e, bool f) { return Of.Xm3(a, b, c, d, e, f); }
    }
}
