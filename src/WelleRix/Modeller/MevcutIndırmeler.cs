using System.Collections.Generic;

namespace WelleRix.Modeller
{
    /// <summary>
    /// Names of the downloads under way; each download removes its name when it ends.
    /// </summary>
    public static class MevcutIndırmeler
    {
        public static List<string> Aktifler = new List<string>();
    }
}
