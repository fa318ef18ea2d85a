// Stand-in for the vendor's licence server: no server or key scheme is known here, so it
// refuses every name and code.
namespace LicenceServer
{
    public class LicenceCheck
    {
        public static bool IsValid(string name, string code)
        {
            return false;
        }
    }
}
