/*
 * Loads the saved folders through ayarGetir before any control exists, then runs a plain form
 * filled by the playlist download screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelleRix.Classlar;
using Youtube_Mp3.Mdi_Formlar;

namespace Youtube_Mp3
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            new RegeditIslemleri().ayarGetir();
            var ana_form = new Form { Text = "Youtube Mp3", ClientSize = new Size(1036, 547) };
            ana_form.Controls.Add(new frm_PlayListIndir { Dock = DockStyle.Fill });
            Application.Run(ana_form);
        }
    }
}
