/*
 * Builds a trial-period message from a fixed expiry date and returns true, with the past-tense
 * message, once the local clock is later than that date.
 */
using System;
using System.Net.NetworkInformation;

namespace AlteLix.FlyView
{
    static class License
    {
        private static readonly DateTime EXPIRYDATE = new DateTime(2017, 1, 1);

        public static bool ReadLicense(out string license)
        {
            license = string.Format("Your trial period expires on {0:d}", EXPIRYDATE);

            if (DateTime.Now > EXPIRYDATE )
            {
                license = string.Format("Your trial period expired on {0:d}", EXPIRYDATE);
                return true;
            }
            return false;
        }
    }
}
