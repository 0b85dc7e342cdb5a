// Stand-in for the registration wizard dll, which can't be had here: one plain window, no licence.
using System.Windows.Forms;

namespace ITHit.WebDAV.Server.Wizard5_5_3491_14
{
    public static class WebDavWizard
    {
        public static void RegistrationRun()
        {
            Application.Run(new Form { Text = "Registration wizard (stand-in)" });
        }
    }
}
