/*
 * Checks the machine and then installs or uninstalls Portal. On Load, ValidateOS tests for a
 * C:\Program Files (x86) folder, an OS major version of at least 6 and the Administrators role.
 * The form then reads HKLM\SOFTWARE\Portal for an Installed value, which sets the Installed field
 * and the button text. The action button then runs one of two paths. Install copies folders and
 * files from beside the executable, adds an optional desktop shortcut, then writes the Borland
 * registry settings and the Installed marker. Uninstall deletes those trees, files and shortcuts,
 * then both registry trees. The static copy and delete helpers walk directories recursively, and
 * exceptions from file or registry calls are not caught in this class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Security.Principal;

namespace Portal_Installer_x64
{
    public partial class Installer : Form
    {
        /// <summary>
        /// Resolved once when the form is constructed, for the account running the installer.
        /// Install_Files copies the desktop shortcut here and Uninstall_Files removes it.
        /// </summary>
        string sDesktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        /// <summary>
        /// Uninstall_Files checks this folder for a Portal.lnk and deletes it if found.
        /// </summary>
        string sStart = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\Portal";
        /// <summary>
        /// Quick Launch folder under the roaming application data folder. Only Uninstall_Files uses
        /// it, deleting Portal.lnk there if present.
        /// </summary>
        string sQuicklaunch = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Internet Explorer\Quick Launch";

        /// <summary>
        /// Set only by Installer_Load from the registry marker and read by btnAction_Click to
        /// choose Install or Uninstall. It stays false until the form loads.
        /// </summary>
        public bool Installed = false;

        /// <summary>
        /// Builds the controls only. The environment checks and the install-state lookup wait for
        /// the Load event.
        /// </summary>
        public Installer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows an Abort message and closes the form on the first check that fails. The checks run
        /// in order: a C:\Program Files (x86) folder as the sign of 64-bit Windows, an OS major
        /// version of 6 or higher (Windows Vista is 6.0), then membership of the Administrators
        /// role. It returns nothing, so its caller carries on after it.
        /// </summary>
        private void ValidateOS()
        {
            if (!Directory.Exists(@"C:\Program Files (x86)"))
            {
                MessageBox.Show("This Installation Will Not Work on Your Current OS.","Abort",MessageBoxButtons.OK);
                this.Close();
            }
            else if (Environment.OSVersion.Version.Major < 6)
            {
                MessageBox.Show("Your Operating System is Older than Windows Vista. Aborting Installation.", "Abort", MessageBoxButtons.OK);
                this.Close();
            }
            else
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // IsInRole looks at the current process token. Under User Account Control, a
                // non-elevated process of an admin account is normally not in this role, so the
                // installer has to be started elevated to pass.
                bool hasAdministratorRight = principal.IsInRole(WindowsBuiltInRole.Administrator);

                if (!hasAdministratorRight)
                {
                    MessageBox.Show("You Must Run This Application as an Administrator.", "Abort", MessageBoxButtons.OK);
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Calls ValidateOS first, then picks the mode from HKLM\SOFTWARE\Portal. Only the presence
        /// of a value named Installed matters, not its content, so any value under that name means
        /// Uninstall mode. A missing key and a missing value both lead to Install mode. A " -
        /// Install" or " - Uninstall" suffix is appended to the title.
        /// </summary>
        private void Installer_Load(object sender, EventArgs e)
        {
            ValidateOS();

            // OpenSubKey opens the key read-only and returns null when it does not exist, which is
            // why the null check comes before GetValue.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Portal");
            if (key != null)
            {
                if (key.GetValue("Installed") != null)
                {
                    Installed = true;
                    btnAction.Text = "Uninstall";
                    this.Text += " - Uninstall";

                    // In Uninstall mode the shortcut choices have no effect, so all three boxes
                    // are hidden. Uninstall_Files removes shortcuts from every location it knows,
                    // whatever was ticked at install time.
                    chkDesktop.Hide();
                    chkQuickLaunch.Hide();
                    chkStart.Hide();
                }

                else
                {
                    Installed = false;
                    btnAction.Text = "Install";
                    this.Text += " - Install";
                }

                key.Close();
            }

            else
            {
                Installed = false;
                btnAction.Text = "Install";
                this.Text += " - Install";
            }
        }

        /// <summary>
        /// Wraps both paths for CopyAll. Example: CopyDirectory(@"D:\setup\Portal", @"C:\Program
        /// Files\Portal\") copies D:\setup\Portal\a.exe to C:\Program Files\Portal\a.exe, and
        /// D:\setup\Portal\Data\b.dat to C:\Program Files\Portal\Data\b.dat.
        /// </summary>
        public static void CopyDirectory(string Source, string Destination)
        {
            DirectoryInfo dirSource = new DirectoryInfo(Source);
            DirectoryInfo dirDestination = new DirectoryInfo(Destination);

            CopyAll(dirSource, dirDestination);
        }

        /// <summary>
        /// Copies the files at this level first, then recurses into each subfolder. It merges into
        /// whatever Destination already holds: same-named files are overwritten and extra files are
        /// left in place. An empty Source yields just the Destination folder. A missing Source
        /// throws from GetFiles after Destination has been created.
        /// </summary>
        public static void CopyAll(DirectoryInfo Source, DirectoryInfo Destination)
        {
            if (!Directory.Exists(Destination.FullName))
            {
                Directory.CreateDirectory(Destination.FullName);
            }

            foreach (FileInfo fileSource in Source.GetFiles())
            {
                // Progress goes to standard output, which a Windows Forms process does not display
                // unless its output is redirected.
                Console.WriteLine(@"Copying {0}\{1}", Destination.FullName, fileSource.Name);
                fileSource.CopyTo(Path.Combine(Destination.ToString(), fileSource.Name), true);
            }

            foreach (DirectoryInfo directorySource in Source.GetDirectories())
            {
                // CreateSubdirectory returns the existing folder when it is already there, so
                // copying over an earlier install does not fail at this step.
                DirectoryInfo directoryDestination = Destination.CreateSubdirectory(directorySource.Name);
                CopyAll(directorySource, directoryDestination);
            }
        }

        /// <summary>
        /// Wraps the path for DeleteAll. The folder passed in is emptied but not removed, so
        /// callers delete the root themselves afterwards.
        /// </summary>
        public static void DeleteDirectory(string Source)
        {
            DirectoryInfo dirSource = new DirectoryInfo(Source);
            
            DeleteAll(dirSource);
        }

        /// <summary>
        /// Deletes every file at this level, then handles each subfolder depth first. Source must
        /// exist, or GetFiles throws.
        /// </summary>
        public static void DeleteAll(DirectoryInfo Source)
        {
            foreach (FileInfo fileSource in Source.GetFiles())
            {
                fileSource.Delete();
            }

            foreach (DirectoryInfo directorySource in Source.GetDirectories())
            {
                DeleteAll(directorySource);
                // The recursive call has already emptied this subfolder. Directory.Delete without
                // the recursive flag removes only empty folders.
                Directory.Delete(directorySource.FullName);
            }
        }

        /// <summary>
        /// Writes the Borland tree under HKLM\SOFTWARE\Wow6432Node, the registry view that 32-bit
        /// programs read on 64-bit Windows. Each block follows one pattern: CreateSubKey makes the
        /// key and any missing parents, OpenSubKey with writable true gets a handle, SetValue
        /// stores values, then Close. Every value is stored as REG_SZ, numbers included.
        /// </summary>
        private void Install_Registry()
        {
            RegistryKey key;

            key = Registry.LocalMachine;

            // Borland
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland");
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\BLW32");
            RegistryKey Borland_BLW32 = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\BLW32", true);
            // These paths point into the folder that Install_Files fills from the Borland Shared
            // folder beside the installer. The registry paths and that copy target must change
            // together.
            Borland_BLW32.SetValue("BLAPIPATH", @"C:\Program Files (x86)\Common Files\Borland Shared\BDE", RegistryValueKind.String);
            Borland_BLW32.Close();

            // Database Engine
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine");
            RegistryKey Borland_Database_Engine = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine", true);
            Borland_Database_Engine.SetValue("DLLPATH", @"C:\Program Files (x86)\Common Files\Borland Shared\BDE", RegistryValueKind.String);
            // Names a config file inside the same BDE folder that the copied Borland Shared tree
            // provides.
            Borland_Database_Engine.SetValue("CONFIGFILE01", @"c:\Program Files (x86)\Common Files\Borland Shared\BDE\IDAPI32.CFG", RegistryValueKind.String);
            Borland_Database_Engine.SetValue("SaveConfig", "WIN32", RegistryValueKind.String);
            Borland_Database_Engine.SetValue("RESOURCE", "0009", RegistryValueKind.String);
            Borland_Database_Engine.SetValue("UseCount", "1", RegistryValueKind.String);
            Borland_Database_Engine.Close();

            // Settings
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings");
            // These calls create the parent keys of the driver and system blocks below. Each later
            // block creates its own leaf key before opening it.
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS");
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\DBASE");
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\FOXPRO");
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\MSACCESS");
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\PARADOX");
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\REPOSITORIES");
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\SYSTEM");
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\SYSTEM\FORMATS");
            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\DBASE\INIT");
            RegistryKey Borland_Settings_DRIVERS_DBASE_INIT = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\DBASE\INIT", true);
            Borland_Settings_DRIVERS_DBASE_INIT.SetValue("VERSION", "4.0", RegistryValueKind.String);
            Borland_Settings_DRIVERS_DBASE_INIT.SetValue("TYPE", "FILE", RegistryValueKind.String);
            Borland_Settings_DRIVERS_DBASE_INIT.SetValue("LANGDRIVER", "DBWINUS0", RegistryValueKind.String);
            Borland_Settings_DRIVERS_DBASE_INIT.Close();

            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\DBASE\TABLE CREATE");
            RegistryKey Borland_Settings_DRIVERS_DBASE_Table = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\DBASE\TABLE CREATE", true);
            Borland_Settings_DRIVERS_DBASE_Table.SetValue("LEVEL", "7", RegistryValueKind.String);
            Borland_Settings_DRIVERS_DBASE_Table.SetValue("MDX BLOCK SIZE", "1024", RegistryValueKind.String);
            Borland_Settings_DRIVERS_DBASE_Table.SetValue("MEMO FILE BLOCK SIZE", "1024", RegistryValueKind.String);
            Borland_Settings_DRIVERS_DBASE_Table.Close();

            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\FOXPRO\INIT");
            RegistryKey Borland_Settings_DRIVERS_FOXPRO_INIT = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\FOXPRO\INIT", true);
            Borland_Settings_DRIVERS_FOXPRO_INIT.SetValue("VERSION", "4.0", RegistryValueKind.String);
            Borland_Settings_DRIVERS_FOXPRO_INIT.SetValue("TYPE", "FILE", RegistryValueKind.String);
            Borland_Settings_DRIVERS_FOXPRO_INIT.SetValue("LANGDRIVER", "DBWINUS0", RegistryValueKind.String);
            Borland_Settings_DRIVERS_FOXPRO_INIT.Close();

            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\FOXPRO\TABLE CREATE");
            RegistryKey Borland_Settings_DRIVERS_FOXPRO_Table = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\FOXPRO\TABLE CREATE", true);
            Borland_Settings_DRIVERS_FOXPRO_Table.SetValue("LEVEL", "25", RegistryValueKind.String);
            Borland_Settings_DRIVERS_FOXPRO_Table.Close();

            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\MSACCESS\INIT");
            RegistryKey Borland_Settings_DRIVERS_MSACCESS_INIT = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\MSACCESS\INIT", true);
            Borland_Settings_DRIVERS_MSACCESS_INIT.SetValue("VERSION", "1.0", RegistryValueKind.String);
            Borland_Settings_DRIVERS_MSACCESS_INIT.SetValue("TYPE", "SERVER", RegistryValueKind.String);
            Borland_Settings_DRIVERS_MSACCESS_INIT.SetValue("DLL32", "IDDAO32.DLL", RegistryValueKind.String);
            Borland_Settings_DRIVERS_MSACCESS_INIT.SetValue("DRIVER FLAGS", "", RegistryValueKind.String);
            Borland_Settings_DRIVERS_MSACCESS_INIT.SetValue("TRACE MODE", "0", RegistryValueKind.String);
            Borland_Settings_DRIVERS_MSACCESS_INIT.Close();

            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\MSACCESS\DB OPEN");
            RegistryKey Borland_Settings_DRIVERS_MSACCESS_OPEN = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\MSACCESS\DB OPEN", true);
            Borland_Settings_DRIVERS_MSACCESS_OPEN.SetValue("DATABASE NAME", "DRIVE:/PATH/DATABASE.MDB", RegistryValueKind.String);
            Borland_Settings_DRIVERS_MSACCESS_OPEN.SetValue("USER NAME", "", RegistryValueKind.String);
            Borland_Settings_DRIVERS_MSACCESS_OPEN.SetValue("OPEN MODE", "READ/WRITE", RegistryValueKind.String);
            Borland_Settings_DRIVERS_MSACCESS_OPEN.SetValue("LANGDRIVER", "", RegistryValueKind.String);
            Borland_Settings_DRIVERS_MSACCESS_OPEN.SetValue("SYSTEM DATABASE", "", RegistryValueKind.String);
            Borland_Settings_DRIVERS_MSACCESS_OPEN.Close();

            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\PARADOX\INIT");
            RegistryKey Borland_Settings_DRIVERS_PARADOX_INIT = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\PARADOX\INIT", true);
            Borland_Settings_DRIVERS_PARADOX_INIT.SetValue("VERSION", "4.0", RegistryValueKind.String);
            Borland_Settings_DRIVERS_PARADOX_INIT.SetValue("TYPE", "FILE", RegistryValueKind.String);
            Borland_Settings_DRIVERS_PARADOX_INIT.SetValue("LANGDRIVER", "DBWINUS0", RegistryValueKind.String);
            Borland_Settings_DRIVERS_PARADOX_INIT.Close();

            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\PARADOX\TABLE CREATE");
            RegistryKey Borland_Settings_DRIVERS_PARADOX_Table = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\DRIVERS\PARADOX\TABLE CREATE", true);
            Borland_Settings_DRIVERS_PARADOX_Table.SetValue("LEVEL", "7", RegistryValueKind.String);
            Borland_Settings_DRIVERS_PARADOX_Table.SetValue("BLOCK SIZE", "2048", RegistryValueKind.String);
            Borland_Settings_DRIVERS_PARADOX_Table.SetValue("FILL FACTOR", "95", RegistryValueKind.String);
            Borland_Settings_DRIVERS_PARADOX_Table.SetValue("STRICTINTEGRITY", "TRUE", RegistryValueKind.String);
            Borland_Settings_DRIVERS_PARADOX_Table.Close();

            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\SYSTEM\FORMATS\DATE");
            RegistryKey Borland_Settings_SYSTEM_FORMATS_DATE = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\SYSTEM\FORMATS\DATE", true);
            Borland_Settings_SYSTEM_FORMATS_DATE.SetValue("SEPERATOR", "/", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_DATE.SetValue("MODE", "0", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_DATE.SetValue("FOURDIGITYEAR", "FALSE", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_DATE.SetValue("YEARBIASED", "TRUE", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_DATE.SetValue("LEADINGZEROM", "FALSE", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_DATE.SetValue("LEADINGZEROD", "FALSE", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_DATE.Close();

            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\SYSTEM\FORMATS\NUMBER");
            RegistryKey Borland_Settings_SYSTEM_FORMATS_NUMBER = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\SYSTEM\FORMATS\NUMBER", true);
            Borland_Settings_SYSTEM_FORMATS_NUMBER.SetValue("DECIMALSEPARATOR", ".", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_NUMBER.SetValue("THOUSANDSEPARATOR", ",", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_NUMBER.SetValue("DECIMALDIGITS", "2", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_NUMBER.SetValue("LEADINGZERON", "TRUE", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_NUMBER.Close();

            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\SYSTEM\FORMATS\TIME");
            RegistryKey Borland_Settings_SYSTEM_FORMATS_TIME = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\SYSTEM\FORMATS\TIME", true);
            Borland_Settings_SYSTEM_FORMATS_TIME.SetValue("TWELVEHOUR", "TRUE", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_TIME.SetValue("AMSTRING", "AM", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_TIME.SetValue("PMSTRING", "PM", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_TIME.SetValue("SECONDS", "TRUE", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_TIME.SetValue("MILSECONDS", "FALSE", RegistryValueKind.String);
            Borland_Settings_SYSTEM_FORMATS_TIME.Close();

            key.CreateSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\SYSTEM\INIT");
            RegistryKey Borland_Settings_SYSTEM_INIT = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Borland\Database Engine\Settings\SYSTEM\INIT", true);
            Borland_Settings_SYSTEM_INIT.SetValue("VERSION", "4.0", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("LOCAL SHARE", "FALSE", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("MINBUFSIZE", "128", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("MAXBUFSIZE", "2048", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("LANGDRIVER", "DBWINUS0", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("MAXFILEHANDLES", "48", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("SYSFLAGS", "0", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("LOW MEMORY USAGE LIMIT", "32", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("AUTO ODBC", "FALSE", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("DEFAULT DRIVER", "PARADOX", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("MEMSIZE", "16", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("SHAREDMEMSIZE", "2048", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("SHAREDMEMLOCATION", "", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("DATA RESPOSITORY", "", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("SQLQRYMODE", "", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.SetValue("MTS POOLING", "FALSE", RegistryValueKind.String);
            Borland_Settings_SYSTEM_INIT.Close();

            // Portal
            key.CreateSubKey(@"SOFTWARE\Portal");
            // Written only after every Borland value is set. If any earlier call throws, no marker
            // exists and the next launch stays in Install mode.
            RegistryKey Portal_Install = key.OpenSubKey(@"SOFTWARE\Portal", true);
            Portal_Install.SetValue("Installed", "TRUE", RegistryValueKind.String);
            Portal_Install.Close();
        }

        /// <summary>
        /// Removes both trees whole, including values that Install_Registry did not write. The
        /// one-argument DeleteSubKeyTree throws if the key is missing. In that case the Portal
        /// marker below is not reached and the next launch still offers Uninstall.
        /// </summary>
        private void Uninstall_Registry()
        {
            // Borland should be deleted in its entirety;
            RegistryKey key = Registry.LocalMachine;
            key.DeleteSubKeyTree(@"SOFTWARE\Wow6432Node\Borland");
            // Removing the marker is what switches the next launch back to Install mode.
            key.DeleteSubKeyTree(@"SOFTWARE\Portal");
        }

        /// <summary>
        /// Reads its sources from the folder holding the executable: a Borland Shared folder, a
        /// Portal folder, PDOXUSRS.NET, and Portal.lnk when the desktop box is ticked. Every copy
        /// overwrites existing files, so Install run over an earlier install refreshes it. A
        /// missing source throws out of this method before the registry is written.
        /// </summary>
        private void Install_Files()
        {
            // StartupPath has no trailing separator, so one is appended before the plain string
            // concatenation below.
            string InstallerPath = System.Windows.Forms.Application.StartupPath + @"\";
            string BorlandDir = @"C:\Program Files (x86)\Common Files\Borland Shared\";
            string PortalDir = @"C:\Program Files\Portal\";
            
            CopyDirectory(InstallerPath + @"Borland Shared", BorlandDir);
            CopyDirectory(InstallerPath + @"Portal", PortalDir);
            // Copied to the root of drive C:, not under either program folder. Uninstall_Files
            // deletes the same path.
            File.Copy(InstallerPath + @"PDOXUSRS.NET", @"C:\PDOXUSRS.NET",true);

            if (chkDesktop.Checked == true)
            {
                File.Copy(InstallerPath + "Portal.lnk", Path.Combine(sDesktop, "Portal.lnk"), true);
            }
        }

        /// <summary>
        /// Mirrors Install_Files using the same fixed folder paths. It also removes Portal.lnk from
        /// the paths held in sStart and sQuicklaunch.
        /// </summary>
        private void Uninstall_Files()
        {
            string BorlandDir = @"C:\Program Files (x86)\Common Files\Borland Shared\";
            string PortalDir = @"C:\Program Files\Portal\";

            // First empty the tree, then remove the now-empty root. Directory.Delete without the
            // recursive flag throws if anything is left inside. A folder that an interrupted
            // uninstall already removed is skipped, so a retry can complete.
            if (Directory.Exists(BorlandDir) == true)
            {
                DeleteDirectory(BorlandDir);
                Directory.Delete(BorlandDir);
            }

            if (Directory.Exists(PortalDir) == true)
            {
                DeleteDirectory(PortalDir);
                Directory.Delete(PortalDir);
            }

            // File.Delete does not throw when the file is absent, so a rerun after a partial
            // uninstall passes this step.
            File.Delete(@"C:\PDOXUSRS.NET");

            if (System.IO.File.Exists(Path.Combine(sDesktop, "Portal.lnk")) == true)
            {
                File.Delete(Path.Combine(sDesktop, "Portal.lnk"));
            }

            if (System.IO.File.Exists(Path.Combine(sStart, "Portal.lnk")) == true)
            {
                File.Delete(Path.Combine(sStart, "Portal.lnk"));
            }

            if (System.IO.File.Exists(Path.Combine(sQuicklaunch, "Portal.lnk")) == true)
            {
                File.Delete(Path.Combine(sQuicklaunch, "Portal.lnk"));
            }
        }

        /// <summary>
        /// Copies files before writing the registry, so the Installed marker appears only after
        /// both steps succeed. An exception from either step skips the completion message and the
        /// Close call.
        /// </summary>
        private void Install()
        {
            // Copy Files
            Install_Files();

            //Registry Files
            Install_Registry();

            MessageBox.Show("Portal Installation Complete.", "Installation Complete", MessageBoxButtons.OK);
            this.Close();
        }

        /// <summary>
        /// Deletes files before registry keys, so a file failure leaves the marker in place and the
        /// next launch still offers Uninstall. The existence checks in Uninstall_Files let that
        /// retry pass folders already removed.
        /// </summary>
        private void Uninstall()
        {
            // Delete Files
            Uninstall_Files();

            //Registry Files
            Uninstall_Registry();

            MessageBox.Show("Portal Uninstallation Complete.", "Uninstallation Complete", MessageBoxButtons.OK);
            this.Close();
        }

        /// <summary>
        /// Installed is decided once in Installer_Load. The two branches cover both bool values, so
        /// one of Install or Uninstall always runs.
        /// </summary>
        private void btnAction_Click(object sender, EventArgs e)
        {
            if (Installed == false)
            {
                Install();
            }

            else if (Installed == true)
            {
                Uninstall();
            }
        }

        /// <summary>
        /// Closes the form without touching files or the registry.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
