/*
 * Drives Program.Main end to end for each mode: install, uninstall, the settings dialog, a
 * print-time run and licence activation. Every test works inside a PrinterHome that is disposed at
 * its end. Dialogs that Main opens are answered by handlers queued beforehand with
 * PrinterHome.WhenShown. The results are then read back through the Interop.eDocPort classes,
 * saved profiles, the registry and the output PDF.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using eDocPluginPdfSecurity.Properties;
using Interop.eDocPort;
using Microsoft.Win32;
using PdfSharp.Pdf.IO;
using Xunit;

namespace eDocPluginPdfSecurity.Tests
{
	/// <summary>
	/// Program.Main's modes, run as the printer or a setup starts them.
	/// </summary>
	public class ProgramTests
	{
		[Fact]
		public void InstallPutsThePluginIntoANewCurrentChain()
		{
			using (PrinterHome home = new PrinterHome())
			{
				string pdf = home.AddPrinter("PDF");
				// A printer on another driver must be left alone: after the install it still has
				// no chains and no ini file.
				string other = home.AddPrinter("Laser", "Generic Laser");

				// No WhenShown handler is registered, so this run must finish without waiting on
				// any dialog.
				Assert.Equal(0, Program.Main(new[] { "/install", "/silent", "/force" }));

				ChainsManager cm = PrinterHome.Chains(pdf);
				// With no chains to begin with, install creates a chain named after the plugin,
				// makes it current, puts only the plugin in it and switches plugins on for the
				// printer.
				Assert.Equal(Resources.PluginName, cm.currentChain);
				Assert.Equal(new[] { Resources.PluginName }, PrinterHome.Plugins(cm, Resources.PluginName));
				// A fresh Port reads the settings back from disk, so this checks what install
				// wrote rather than any object it kept.
				PluginsPage pp = new Port().GetPluginsPage(pdf);
				pp.ReadSettings();
				Assert.True(pp.pluginsEnabled);
				Assert.True(File.Exists(PrinterHome.IniPath(pdf)));
				Assert.Equal(0, PrinterHome.Chains(other).GetChainsCount());
				Assert.False(File.Exists(PrinterHome.IniPath(other)));
			}
		}

		[Fact]
		public void UninstallRemovesTheIniFiles()
		{
			using (PrinterHome home = new PrinterHome())
			{
				string pdf = home.AddPrinter("PDF");
				Program.Main(new[] { "/install", "/silent", "/force" });
				Assert.True(File.Exists(PrinterHome.IniPath(pdf)));

				// printerNames is static and still holds what the install run put in it; clearing
				// it makes the uninstall run start from an empty list.
				MyUtils.printerNames.Clear();
				Assert.Equal(0, Program.Main(new[] { "/uninstall" }));

				Assert.False(File.Exists(PrinterHome.IniPath(pdf)));
			}
		}

		[Fact]
		public void SettingsDialogKeepsAnEditOnOK()
		{
			using (PrinterHome home = new PrinterHome())
			{
				string pdf = home.AddPrinter("PDF");
				// Queued before Main, since the dialog opens inside Main: the handler edits the
				// security control and presses OK.
				PrinterHome.WhenShown<FConfig>(dialog =>
				{
					SecuritySettingsControl security = PrinterHome.Find<SecuritySettingsControl>(dialog, "scSecurity");
					security.EnablePermPassword = true;
					security.PermissionsPassword = "owner";
					security.PrintingAllowed = 2;
					((Button)dialog.AcceptButton).PerformClick();
				});

				Assert.Equal(0, Program.Main(new[] { "/config", pdf }));

				XMLProfile saved = new XMLProfile();
				saved.Name = MyUtils.defaultProfileName;
				Assert.True(saved.LoadXml());
				Assert.True(saved.EnablePermPassword);
				Assert.Equal("owner", saved.PermissionsPassword);
				Assert.Equal(2, saved.PrintingAllowed);
				// OK also records the saved profile as the printer's current one under HKCU, at
				// regPath plus argPrinterAlt.
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(MyUtils.regPath + @"\" + MyUtils.argPrinterAlt))
					Assert.Equal(MyUtils.defaultProfileName, key.GetValue("currentProfile"));

				// A profile that can't be written, its folder gone meanwhile, is reported.
				string title = null;
				PrinterHome.WhenShown<FConfig>(dialog =>
				{
					// Deleting the profiles folder while the dialog is open makes the save on OK
					// fail; the inner handler catches the message box that follows and keeps its
					// title.
					Directory.Delete(MyUtils.profilesFolder, true);
					PrinterHome.WhenShown<Form>(message =>
					{
						title = message.Text;
						message.Close();
					});
					((Button)dialog.AcceptButton).PerformClick();
				});
				MyUtils.printerNames.Clear();
				Program.Main(new[] { "/config", pdf });
				Assert.Equal(Resources.pluginTitle, title);
			}
		}

		[Fact]
		public void PrintTimeRunSecuresThePdf()
		{
			using (PrinterHome home = new PrinterHome())
			{
				string pdf = home.AddPrinter("PDF");
				PrinterHome.OpenProfiles(pdf);
				XMLProfile profile = new XMLProfile();
				profile.Name = MyUtils.defaultProfileName;
				profile.EnableOpenPassword = true;
				profile.OpenPassword = "open";
				profile.EnablePermPassword = true;
				profile.PermissionsPassword = "owner";
				profile.PrintingAllowed = 1;
				profile.ChangesAllowed = 2;
				profile.SaveXML();
				string file = PrinterHome.NewPdf();

				Assert.Equal(0, Program.Main(new[] { pdf, file }));

				// With an open password set, PdfReader must fail to open the file without one; the
				// next line reads it with that password.
				Assert.ThrowsAny<Exception>(() => PdfReader.Open(file, PdfDocumentOpenMode.Import));
				int p = PrinterHome.Permissions(file, "open");
				// Of the seven masked bits, only 4 and 256 may stay set for printing 1 and changes
				// 2 with full copying off.
				Assert.Equal(4 | 256, p & (4 | 8 | 16 | 32 | 256 | 1024 | 2048));
			}
		}

		[Fact]
		public void ActivateStartsTheLicenceManagerBesideTheProgram()
		{
			using (new PrinterHome())
			{
				// LicMan.exe beside the plugin assembly is replaced by a shell script that only
				// creates a fresh temp file, so the test can see that Activate started it; chmod
				// makes it executable, which needs a Unix-like system.
				string licMan = Path.Combine(Path.GetDirectoryName(typeof(FConfig).Assembly.Location), "LicMan.exe");
				string mark = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
				byte[] original = File.Exists(licMan) ? File.ReadAllBytes(licMan) : null;
				File.WriteAllText(licMan, "#!/bin/sh\ntouch '" + mark + "'\n");
				Process.Start("chmod", "+x '" + licMan + "'").WaitForExit();
				try
				{
					using (FConfig dialog = new FConfig())
					{
						dialog.Show();
						PrinterHome.Find<Button>(dialog, "btActivate").PerformClick();
						// Waits up to 100 polls of 100 ms, about 10 seconds, for the started
						// process to create the mark file.
						for (int i = 0; i < 100 && !File.Exists(mark); i++)
							Thread.Sleep(100);
						dialog.Close();
					}
					Assert.True(File.Exists(mark));
				}
				finally
				{
					// Puts back the licence manager's earlier bytes when there were any, and
					// removes the mark either way.
					if (original != null)
						File.WriteAllBytes(licMan, original);
					File.Delete(mark);
				}
			}
		}
	}
}
