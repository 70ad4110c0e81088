/*
 * Keeps the three folder paths (video, mp3 and work) in the current user's registry and loads them
 * into Ayarlar. When reading fails, defaults under the application folder are written instead.
 * Each write is followed by a fresh read, so Ayarlar ends up holding what the registry holds.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;
using WelleRix.Modeller;

namespace WelleRix.Classlar
{
    public class RegeditIslemleri
    {
        /// <summary>
        /// CreateSubKey opens the key, or makes it when it is absent. The values are applied only
        /// as a set: if, say, mp3konum alone is missing, none is applied and ayarOlustur resets all
        /// three to defaults.
        /// </summary>
        public void ayarGetir()
        {
            try
            {
                object videokonum, mp3konum, islemkonum;
                using (var anahtar = Registry.CurrentUser.CreateSubKey("Quarevan Youtube İndirici"))
                {
                    videokonum = anahtar.GetValue("videokonum");
                    mp3konum = anahtar.GetValue("mp3konum");
                    islemkonum = anahtar.GetValue("islemkonum");
                }

                if (islemkonum != null && mp3konum != null && videokonum != null)
                {
                    Ayarlar.videoKonum = videokonum.ToString();
                    Ayarlar.mp3Konum = mp3konum.ToString();
                    Ayarlar.islemKonum = islemkonum.ToString();
                }
                else
                {
                   this.ayarOlustur();
                }
            }
            catch
            {
                this.ayarOlustur();
            }
        }

        /// <summary>
        /// Makes the Videolarım, Müziklerim and İşlemler folders beside the executable, stores
        /// their paths, then reads them back through ayarGetir.
        /// </summary>
        private void ayarOlustur()
        {
                Directory.CreateDirectory(Application.StartupPath + "\\Videolarım");
                Directory.CreateDirectory(Application.StartupPath + "\\Müziklerim");
                Directory.CreateDirectory(Application.StartupPath + "\\İşlemler");

                using (var anahtar = Registry.CurrentUser.CreateSubKey("Quarevan Youtube İndirici"))
                {
                    anahtar.SetValue("videokonum", Application.StartupPath + "\\Videolarım");
                    anahtar.SetValue("mp3konum", Application.StartupPath + "\\Müziklerim");
                    anahtar.SetValue("islemkonum", Application.StartupPath + "\\İşlemler");
                }

            ayarGetir();
        }

        /// <summary>
        /// Creates the chosen folders before storing them, so ayarKontrol can pass right after. Any
        /// exception raised here reaches the caller.
        /// </summary>
        public void ayarGuncelle(string video,string muzik,string islem)
        {
            Directory.CreateDirectory(video);
            Directory.CreateDirectory(muzik);
            Directory.CreateDirectory(islem);

            using (var anahtar = Registry.CurrentUser.CreateSubKey("Quarevan Youtube İndirici"))
            {
                anahtar.SetValue("videokonum", video);
                anahtar.SetValue("mp3konum", muzik);
                anahtar.SetValue("islemkonum", islem);
            }

            ayarGetir();
        }

        public static Boolean ayarKontrol()
        {
            // Returns true only when all three folders exist at this moment. A null path or a
            // deleted folder gives false.
            if (Directory.Exists(Ayarlar.videoKonum) == true && Directory.Exists(Ayarlar.mp3Konum) == true && Directory.Exists(Ayarlar.islemKonum) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
