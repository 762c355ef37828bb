// Stand-in for the registration key check of the licensing service that the product is sold
// through. That service can't be had here, so this check always refuses: no key passes it.
using System;

namespace ColorfulDiskCleanDeskTop
{
    public static class Register
    {
        public static bool IsValid(String name, String key, String code)
        {
            return false;
        }
    }
}
