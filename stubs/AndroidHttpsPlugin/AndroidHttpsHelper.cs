// Stand-in for the Android HTTPS plugin: adding a pinned certificate only matters on Android, so
// here it does nothing.
public static class AndroidHttpsHelper
{
    public static void AddCertificate(string pem)
    {
    }
}
