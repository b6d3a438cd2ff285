// Stand-in for the licence service, which can't be reached from here. It is compiled into the
// main program and refuses every key, so nothing passes the licence check.
namespace App
{
    public static class LicenseService
    {
        /// <summary>
        /// Asks the service about a key. Returns whether the key is accepted; answer is the
        /// service's status text or its reason for refusing.
        /// </summary>
        public static bool Check(string key, out string answer)
        {
            answer = "The licence service refused the key.";
            return false;
        }
    }
}
