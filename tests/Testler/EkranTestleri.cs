/*
 * Drives the playlist download screen on one shared UI thread. Each test hosts a new screen in the
 * shared form through Invoke, finds controls by name, and waits with Yardimci.bekle, which keeps
 * handling window messages while it waits. The tests cover the screen's embedded images, listing a
 * playlist and downloading one row as MP3, and the error message for an empty or unknown list.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WelleRix.Modeller;
using Xunit;
using Youtube_Mp3.Mdi_Formlar;

namespace Testler
{
    public class EkranTestleri : KayitTemizleyen
    {
        /// <summary>
        /// One UI thread for all tests: WinForms posts every await's continuation to the thread
        /// that created the first control.
        /// </summary>
        static readonly Form ana_form = ana_formu_baslat();

        static Form ana_formu_baslat()
        {
            Form form = null;
            var hazir = new ManualResetEvent(false);
            // A background thread, so its endless message loop does not keep the test process from
            // exiting.
            var is_parcacigi = new Thread(() =>
            {
                form = new Form();
                form.Shown += (s, e) => hazir.Set();
                Application.Run(form);
            }) { IsBackground = true };
            // WinForms controls need a single-threaded apartment, and it has to be set before
            // Start.
            is_parcacigi.SetApartmentState(ApartmentState.STA);
            is_parcacigi.Start();
            // Waiting for Shown means the form's window handle exists before any test calls
            // Invoke, which needs that handle.
            hazir.WaitOne();
            return form;
        }

        /// <summary>
        /// Runs test on the UI thread, with the screen shown in the main form.
        /// </summary>
        static void ekranda(Action<frm_PlayListIndir, SimpleButton, Control> test)
        {
            // Invoke blocks until the test body has run. The exception is captured rather than let
            // out, so the screen is still disposed, and it is rethrown on the test's own thread
            // with its original stack trace.
            ExceptionDispatchInfo hata = null;
            ana_form.Invoke((Action)(() =>
            {
                using (var ekran = new frm_PlayListIndir { Dock = DockStyle.Fill })
                {
                    ana_form.Controls.Add(ekran);
                    try
                    {
                        test(ekran, (SimpleButton)ekran.Controls.Find("videolari_getir", true)[0], ekran.Controls.Find("scroll_sonuc", true)[0]);
                    }
                    catch (Exception e)
                    {
                        hata = ExceptionDispatchInfo.Capture(e);
                    }
                }
            }));
            hata?.Throw();
        }

        [Fact]
        public void ekran_kaynaklariyla_olusur()
        {
            ekranda((ekran, getir, sonuc) =>
            {
                var grup = (GroupControl)ekran.Controls.Find("kapsayici_grup", true)[0];
                Assert.Equal("Oynatma Listesi İndir", grup.Text);
                Assert.NotEmpty(grup.CaptionImageOptions.SvgImage.Bytes);
                Assert.NotNull(getir.ImageOptions.SvgImage);
            });
        }

        [Fact]
        public void liste_linki_videolari_listeler_ve_satir_mp3_indirir()
        {
            ekranda((ekran, getir, sonuc) =>
            {
                Yardimci.klasorleri_ayarla();
                ekran.Controls.Find("arama_metni", true)[0].Text = "https://www.youtube.com/playlist?list=PLornekListesi";
                getir.PerformClick();
                Yardimci.bekle(() => sonuc.Controls.Count > 0);
                // Sorting by Top compares rows in the order they appear on screen, whatever order
                // they were added to Controls.
                var satirlar = sonuc.Controls.Cast<Control>().OrderBy(s => s.Top);
                Assert.Equal(new[] { "Güzel Şarkı", "İkinci Çalgı" }, satirlar.Select(s => s.Controls.OfType<LabelControl>().Single().Text));

                satirlar.First().Controls.OfType<SimpleButton>().Single().PerformClick();
                Yardimci.bekle(() => !MevcutIndırmeler.Aktifler.Contains("ornekVideo1"));
                Assert.True(File.Exists(Ayarlar.mp3Konum + "\\Güzel Şarkı.mp3"));
            });
        }

        [Fact]
        public void bos_ya_da_bulunmayan_liste_hata_mesaji_gosterir()
        {
            ekranda((ekran, getir, sonuc) =>
            {
                foreach (var link in new[] { "", "https://www.youtube.com/playlist?list=PLyokListe" })
                {
                    Form mesaj = null;
                    // This UI timer checks every 50 ms for an open form titled Hata and closes it,
                    // recording it in mesaj so the wait below can end.
                    var zamanlayici = new System.Windows.Forms.Timer { Interval = 50, Enabled = true };
                    zamanlayici.Tick += (s, e) =>
                    {
                        var kutu = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Hata");
                        if (kutu != null)
                        {
                            mesaj = kutu;
                            kutu.Close();
                        }
                    };
                    ekran.Controls.Find("arama_metni", true)[0].Text = link;
                    getir.PerformClick();
                    Yardimci.bekle(() => mesaj != null);
                    zamanlayici.Dispose();
                    // Neither link may leave any row in the results.
                    Assert.Empty(sonuc.Controls);
                }
            });
        }
    }
}
