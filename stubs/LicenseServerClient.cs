// Stands in for the licensing runtime's licence-server client (LicenseCore.WebServiceClient, which
// IntelliLock.Licensing.LicenseServer.SendDataToWebService calls). The server cannot be had here, so the client
// always refuses: it keeps the settings it is given, sends nothing and returns no licence.
namespace enfggx3ynB5xbFmU9F
{
    partial class eEDJnT6xrAlUZGffbf
    {
        internal class WebServiceClient
        {
            internal string Settings;

            internal WebServiceClient(string xml)
            {
                Settings = xml;
            }

            internal byte[] Send(byte[] data)
            {
                return null;
            }
        }
    }
}
