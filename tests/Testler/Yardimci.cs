using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using WelleRix.Classlar;
using Xunit;

// The tests share Ayarlar, MevcutIndırmeler and the registry key.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Testler
{
    static class Yardimci
    {
        /// <summary>
        /// Stores three new folders under a new temporary folder with ayarGuncelle.
        /// </summary>
        public static void klasorleri_ayarla()
        {
            string kok = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            new RegeditIslemleri().ayarGuncelle(kok + "\\Videolarım", kok + "\\Müziklerim", kok + "\\İşlemler");
        }

        /// <summary>
        /// Handles window messages until kosul holds; fails after a minute.
        /// </summary>
        public static void bekle(Func<bool> kosul)
        {
            var son = DateTime.Now.AddMinutes(1);
            while (!kosul())
            {
                Assert.True(DateTime.Now < son, "zaman aşımı");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }

    /// <summary>
    /// Removes the program's registry key after each test, so the program starts again from its
    /// default folders.
    /// </summary>
    public abstract class KayitTemizleyen : IDisposable
    {
        protected const string anahtar = "Quarevan Youtube İndirici";

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(anahtar, false);
        }
    }
}
