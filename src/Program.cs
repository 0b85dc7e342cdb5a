/*
 * Shows a registration wizard when the first argument is exactly "license", and returns exit code
 * 1 when no argument is given and 0 otherwise. Before the wizard runs, it hooks assembly
 * resolution so the wizard library is loaded from this program's own folder. Any exception thrown
 * during setup or by the wizard is shown in a message box.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using ITHit.WebDAV.Server.Wizard5_5_3491_14;

namespace SetITHitWebDAVServerLicense
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if(args.Length<1)
                return 1;

            // The comparison is ordinal, so any other casing falls through to return 0 without
            // running the wizard.
            if (String.CompareOrdinal(args[0], "license")==0)
            {
                try
                {
                    //This is required to avoid error because we ship ITHhit.WebDAV.Server.Wizard.dll in localized folders.
                   AppDomain.CurrentDomain.AssemblyResolve += currentDomain_AssemblyResolve;

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    RunRegWizard();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                }

                return 0;
            }

            return 0;
        }

        private static Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args.Name.StartsWith("ITHit.WebDAV.Server.Wizard", StringComparison.InvariantCultureIgnoreCase))
            {
                // The wizard dll is looked for beside this program.
                string path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().EscapedCodeBase).LocalPath);
                // Every assembly name with this prefix, whatever its version or culture, is
                // answered with this one file.
                return Assembly.LoadFrom(Path.Combine(path, "ITHit.WebDAV.Server.Wizard.dll"));
            }

            // Returning null leaves all other names to the runtime's normal resolution.
            return null;
        }

        private static void RunRegWizard()
        {
            WebDavWizard.RegistrationRun();
        }
    }
}
