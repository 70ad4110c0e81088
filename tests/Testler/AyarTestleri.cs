/*
 * Checks the registry-backed folder settings. With the program's key deleted, ayarGetir falls back
 * to folders under the program's start folder and writes them into the key. Values stored by
 * ayarGuncelle come back through ayarGetir, and ayarKontrol turns false once a stored folder is
 * deleted.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using WelleRix.Classlar;
using WelleRix.Modeller;
using Xunit;

namespace Testler
{
    public class AyarTestleri : KayitTemizleyen
    {
        [Fact]
        public void ayarGetir_anahtar_yoksa_program_klasorundeki_varsayilanlari_yazar()
        {
            Registry.CurrentUser.DeleteSubKeyTree(anahtar, false);

            new RegeditIslemleri().ayarGetir();

            Assert.Equal(Application.StartupPath + "\\Videolarım", Ayarlar.videoKonum);
            Assert.Equal(Application.StartupPath + "\\Müziklerim", Ayarlar.mp3Konum);
            Assert.Equal(Application.StartupPath + "\\İşlemler", Ayarlar.islemKonum);
            Assert.Equal(Ayarlar.islemKonum, Registry.CurrentUser.OpenSubKey(anahtar).GetValue("islemkonum"));
            Assert.True(RegeditIslemleri.ayarKontrol());
        }

        [Fact]
        public void ayarGuncelle_klasorleri_olusturur_saklar_ve_ayarKontrol_eksik_klasoru_bulur()
        {
            Yardimci.klasorleri_ayarla();
            Assert.EndsWith("\\Müziklerim", Ayarlar.mp3Konum);
            Assert.True(RegeditIslemleri.ayarKontrol());

            string video = Ayarlar.videoKonum;
            // Clearing the field first proves that ayarGetir read the value back from the
            // registry, not from what ayarGuncelle left in memory.
            Ayarlar.videoKonum = null;
            new RegeditIslemleri().ayarGetir();
            Assert.Equal(video, Ayarlar.videoKonum);

            Directory.Delete(Ayarlar.mp3Konum);
            Assert.False(RegeditIslemleri.ayarKontrol());
        }
    }
}
