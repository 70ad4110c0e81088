namespace WelleRix.Modeller
{
    /// <summary>
    /// The three folders in use, filled from the registry by RegeditIslemleri.
    /// </summary>
    public static class Ayarlar
    {
        public static string videoKonum;
        public static string mp3Konum;
        public static string islemKonum;
    }
}
