// Stand-in for the maker's licence check in its Util library. The real check is not here, so this one
// refuses every licence.
namespace Util
{
    public static class License
    {
        public static bool IsValidLicense(string app, long? userId, long? license)
        {
            return false;
        }

        public static void WriteLicenseInfoToRegistry(string app, long? userId, long? license)
        {
            Registry.WriteKeyValueToRegistry(app, "UserId", userId.ToString());
            Registry.WriteKeyValueToRegistry(app, "License", license.ToString());
        }
    }
}
