/*
 * Checks the pieces Program's modes build on: XMLProfile storage and the profile dialogs, how
 * printers on the PDF driver and their chains are found, each branch of /install, and
 * Program.SecurePdf on its own. Tests that need printers, profiles or the registry work inside a
 * disposed PrinterHome. The print-time tests need only a PDF from PrinterHome.NewPdf, which they
 * delete themselves. Dialogs are driven through handlers queued with PrinterHome.WhenShown before
 * the call that shows them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using eDocPluginPdfSecurity.Properties;
using Interop.eDocPort;
using Microsoft.Win32;
using Xunit;

namespace eDocPluginPdfSecurity.Tests
{
	/// <summary>
	/// The rules and branches that Program's modes rest on.
	/// </summary>
	public class RuleTests
	{
		/// <summary>
		/// Builds an unsaved profile that has only a name; SaveXML, LoadXml and GetXmlPath then
		/// work by that name.
		/// </summary>
		private static XMLProfile Profile(string name)
		{
			XMLProfile profile = new XMLProfile();
			profile.Name = name;
			return profile;
		}

		#region Profiles
		[Fact]
		public void ProfileKeepsEverySettingAndNoPlainPassword()
		{
			using (PrinterHome home = new PrinterHome())
			{
				// In every profile test, OpenProfiles is called for a printer before any profile
				// is saved or listed.
				PrinterHome.OpenProfiles(home.AddPrinter("PDF"));
				XMLProfile profile = Profile("Office");
				profile.EnableOpenPassword = true;
				profile.OpenPassword = "open-secret";
				profile.EnablePermPassword = true;
				profile.PermissionsPassword = "owner-secret";
				profile.PrintingAllowed = 2;
				profile.ChangesAllowed = 3;
				profile.AllowFullCopy = true;
				profile.AllowCopyForAccessibility = true;
				profile.SaveXML();

				XMLProfile loaded = Profile("Office");
				Assert.True(loaded.LoadXml());
				Assert.True(loaded.EnableOpenPassword);
				Assert.Equal("open-secret", loaded.OpenPassword);
				Assert.True(loaded.EnablePermPassword);
				Assert.Equal("owner-secret", loaded.PermissionsPassword);
				Assert.Equal(2, loaded.PrintingAllowed);
				Assert.Equal(3, loaded.ChangesAllowed);
				Assert.True(loaded.AllowFullCopy);
				Assert.True(loaded.AllowCopyForAccessibility);
				// GetXmlPath(true) gives the saved file's path; its raw text must contain neither
				// password as written, although LoadXml gave both back above.
				string text = File.ReadAllText(profile.GetXmlPath(true));
				Assert.DoesNotContain("open-secret", text);
				Assert.DoesNotContain("owner-secret", text);
			}
		}

		[Fact]
		public void ProfilesFolderGetsADefaultProfileAndTheRegistrysCurrentOne()
		{
			using (PrinterHome home = new PrinterHome())
			{
				PrinterHome.OpenProfiles(home.AddPrinter("PDF"));
				// A folder with no saved profile lists a single default profile as current. A
				// non-empty GetXmlPath shows that profile was written to disk, since the path
				// comes back empty once a profile's file is gone (see
				// ProfileIsRenamedThenDeleted).
				MyUtils.xmlFiles.GetXMLFilesFromFolder(MyUtils.profilesFolder);
				Assert.Equal(MyUtils.defaultProfileName, MyUtils.xmlFiles.currentProfile.Name);
				Assert.Single(MyUtils.xmlFiles.profiles);
				Assert.NotEqual("", MyUtils.xmlFiles.currentProfile.GetXmlPath(true));

				Profile("Office").SaveXML();
				// The currentProfile value in the printer's registry key decides which of the
				// listed profiles becomes current.
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MyUtils.regPath + @"\" + MyUtils.argPrinterAlt))
					key.SetValue("currentProfile", "Office");
				// A new XMLFiles reads the folder afresh, which now holds Office and the default.
				XMLFiles files = new XMLFiles();
				files.GetXMLFilesFromFolder(MyUtils.profilesFolder);
				Assert.Equal(2, files.profiles.Count);
				Assert.Equal("Office", files.currentProfile.Name);
			}
		}

		[Fact]
		public void NewProfileNameMustBeGivenAndFree()
		{
			using (PrinterHome home = new PrinterHome())
			{
				PrinterHome.OpenProfiles(home.AddPrinter("PDF"));
				Profile("Office").SaveXML();
				using (SaveProfile dialog = new SaveProfile())
				{
					Button ok = (Button)dialog.AcceptButton;
					// Blank names and the name of an existing profile keep OK disabled; the name
					// is trimmed, so " Office 2 " is accepted and read back as "Office 2".
					dialog.ProfileName = "  ";
					Assert.False(ok.Enabled);
					dialog.ProfileName = "Office";
					Assert.False(ok.Enabled);
					dialog.ProfileName = " Office 2 ";
					Assert.True(ok.Enabled);
					Assert.Equal("Office 2", dialog.ProfileName);
				}
			}
		}

		[Fact]
		public void CopiedProfileKeepsTheSourceSettings()
		{
			using (PrinterHome home = new PrinterHome())
			{
				string pdf = home.AddPrinter("PDF");
				PrinterHome.OpenProfiles(pdf);
				// With no other profile saved or made current, the default profile is the one Copy
				// starts from.
				XMLProfile source = Profile(MyUtils.defaultProfileName);
				source.EnableOpenPassword = true;
				source.OpenPassword = "open";
				source.ChangesAllowed = 4;
				source.SaveXML();
				// The SaveProfile handler names the copy and, only after that, queues OK for the
				// settings dialog; the FConfig handler below starts it all by clicking Copy.
				PrinterHome.WhenShown<SaveProfile>(ask =>
				{
					ask.ProfileName = "Copy";
					((Button)ask.AcceptButton).PerformClick();
					PrinterHome.WhenShown<FConfig>(dialog => ((Button)dialog.AcceptButton).PerformClick());
				});
				PrinterHome.WhenShown<FConfig>(dialog => PrinterHome.Find<Button>(dialog, "btCopy").PerformClick());

				Assert.Equal(0, Program.Main(new[] { "/config", pdf }));

				// The copy carries the source's open password and changes setting, read back from
				// its own file.
				XMLProfile copy = Profile("Copy");
				Assert.True(copy.LoadXml());
				Assert.True(copy.EnableOpenPassword);
				Assert.Equal("open", copy.OpenPassword);
				Assert.Equal(4, copy.ChangesAllowed);
			}
		}

		[Fact]
		public void ProfileIsRenamedThenDeleted()
		{
			using (PrinterHome home = new PrinterHome())
			{
				string pdf = home.AddPrinter("PDF");
				PrinterHome.OpenProfiles(pdf);
				Profile(MyUtils.defaultProfileName).SaveXML();
				Profile("Office").SaveXML();
				// Making Office current is what points Rename and Delete at it rather than at the
				// default.
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MyUtils.regPath + @"\" + MyUtils.argPrinterAlt))
					key.SetValue("currentProfile", "Office");
				bool renamed = false;
				PrinterHome.WhenShown<FConfig>(dialog =>
				{
					PrinterHome.WhenShown<SaveProfile>(ask =>
					{
						ask.ProfileName = "Archive";
						((Button)ask.AcceptButton).PerformClick();
					});
					PrinterHome.Find<Button>(dialog, "btRename").PerformClick();
					// Checked between the two actions: after Rename the file exists under Archive
					// and no longer under Office.
					renamed = Profile("Archive").GetXmlPath(true) != "" && Profile("Office").GetXmlPath(true) == "";
					// Answers the delete confirmation with Yes so that Delete goes ahead.
					PrinterHome.WhenShown<Form>(question => question.DialogResult = DialogResult.Yes);
					PrinterHome.Find<Button>(dialog, "btDelete").PerformClick();
					((Button)dialog.AcceptButton).PerformClick();
				});

				Assert.Equal(0, Program.Main(new[] { "/config", pdf }));

				Assert.True(renamed);
				// Archive, the renamed profile, is gone after Delete, while the default profile
				// remains.
				Assert.Equal("", Profile("Archive").GetXmlPath(true));
				Assert.NotEqual("", Profile(MyUtils.defaultProfileName).GetXmlPath(true));
			}
		}

		[Fact]
		public void DialogOpensWhereItWasClosed()
		{
			using (PrinterHome home = new PrinterHome())
			{
				PrinterHome.OpenProfiles(home.AddPrinter("PDF"));
				MyUtils.xmlFiles.GetXMLFilesFromFolder(MyUtils.profilesFolder);
				using (FConfig first = new FConfig())
				{
					first.Show();
					// The position is set after Show, so the position at closing is the one the
					// next dialog must reuse.
					first.Location = new System.Drawing.Point(140, 90);
					first.Close();
				}
				using (FConfig second = new FConfig())
				{
					second.Show();
					// The second dialog must be shown where the first was closed, not at its own
					// starting place.
					Assert.Equal(new System.Drawing.Point(140, 90), second.Location);
					second.Close();
				}
			}
		}
		#endregion // Profiles

		#region Printers and chains
		[Fact]
		public void PdfDriverIsToldByNameEvenWithLikeCharacters()
		{
			using (PrinterHome home = new PrinterHome())
			{
				// An apostrophe in the name of a printer on the PDF driver must not keep that
				// printer out of the list.
				string quoted = home.AddPrinter("Bob's PDF");
				string pattern = home.AddPrinter("Laser [5]_%", "Generic Laser");
				// What "Laser [5]_%" would match if its name were not escaped in the LIKE clause.
				string lookalike = home.AddPrinter("Laser 5x");
				// Neither printer on the other driver may be listed, whether its name holds
				// pattern characters or not.
				string other = home.AddPrinter("Laser", "Generic Laser");

				MyUtils.LoadCommon(true, "");

				Assert.Contains(quoted, MyUtils.printerNames);
				Assert.Contains(lookalike, MyUtils.printerNames);
				Assert.DoesNotContain(pattern, MyUtils.printerNames);
				Assert.DoesNotContain(other, MyUtils.printerNames);
			}
		}

		[Fact]
		public void ChainsAreListedWithAndWithoutThePlugin()
		{
			using (PrinterHome home = new PrinterHome())
			{
				// Office already holds the plugin after Stamp, and Archive holds only Stamp, so
				// each of the two lists below gets exactly one chain.
				string pdf = home.AddPrinter("PDF", PrinterHome.PdfDriver,
					"CurrentChain=Office\n[Office]\nPlugin=Stamp\nPlugin=" + Resources.PluginName + "\n[Archive]\nPlugin=Stamp\n");

				MyUtils.LoadCommon(true, "");

				// Each chain of the printer lands in one of the two lists, depending on whether
				// its plugins include Resources.PluginName.
				Assert.Equal(new[] { "Office" }, MyUtils.chainsWithPlugin.ListPrinter(pdf).Select(item => item.chain));
				Assert.Equal(new[] { "Archive" }, MyUtils.chainsWithoutPlugin.ListPrinter(pdf).Select(item => item.chain));
			}
		}

		[Fact]
		public void InstallBranches()
		{
			using (PrinterHome home = new PrinterHome())
			{
				// Bare has no chains, so an install would have to create one; both runs below must
				// leave it with none.
				string bare = home.AddPrinter("Bare");

				// UI level 2 without /force adds nothing.
				Program.Main(new[] { "/install", "/uilevel:2" });
				Assert.Equal(0, PrinterHome.Chains(bare).GetChainsCount());

				// Without /force, /silent and chains to pick, it only says so.
				MyUtils.printerNames.Clear();
				string title = null;
				// Catches the message shown instead of any change and keeps its title.
				PrinterHome.WhenShown<Form>(message =>
				{
					title = message.Text;
					message.Close();
				});
				Program.Main(new[] { "/install" });
				Assert.Equal(Resources.pluginTitle, title);
				Assert.Equal(0, PrinterHome.Chains(bare).GetChainsCount());
			}

			using (PrinterHome home = new PrinterHome())
			{
				// No current has no CurrentChain line, and its Office already holds Stamp; Current
				// names Archive as its current chain.
				string noCurrent = home.AddPrinter("No current", PrinterHome.PdfDriver, "[Office]\nPlugin=Stamp\n[Archive]\n");
				string current = home.AddPrinter("Current", PrinterHome.PdfDriver, "CurrentChain=Archive\n[Office]\n[Archive]\n");

				// Without /force and /silent the chains lacking the plugin are picked in the dialog.
				PrinterHome.WhenShown<InstallEDocPlugin_Form>(dialog =>
				{
					// Grid columns are printer, chain and a tick. Only Current's Office is ticked,
					// so the pick is followed even though Current's current chain is Archive. No
					// current's chains are left as they were.
					DataGridView grid = PrinterHome.Find<DataGridView>(dialog, "dgvPrintersChains");
					foreach (DataGridViewRow row in grid.Rows)
						row.Cells[2].Value = (string)row.Cells[0].Value == current && (string)row.Cells[1].Value == "Office";
					((Button)dialog.AcceptButton).PerformClick();
				});
				Program.Main(new[] { "/install" });
				ChainsManager picked = PrinterHome.Chains(current);
				Assert.Equal(new[] { Resources.PluginName }, PrinterHome.Plugins(picked, "Office"));
				Assert.Empty(PrinterHome.Plugins(picked, "Archive"));
				Assert.Equal(new[] { "Stamp" }, PrinterHome.Plugins(PrinterHome.Chains(noCurrent), "Office"));
			}

			using (PrinterHome home = new PrinterHome())
			{
				string noCurrent = home.AddPrinter("No current", PrinterHome.PdfDriver, "[Office]\nPlugin=Stamp\n[Archive]\n");
				string current = home.AddPrinter("Current", PrinterHome.PdfDriver, "CurrentChain=Archive\n[Office]\n[Archive]\n");

				// /silent /force: a printer with chains gets it in its current chain, else its first.
				Program.Main(new[] { "/install", "/silent", "/force" });
				// No current had no current chain, so its first chain, Office, gets the plugin
				// after Stamp and becomes current.
				ChainsManager first = PrinterHome.Chains(noCurrent);
				Assert.Equal("Office", first.currentChain);
				Assert.Equal(new[] { "Stamp", Resources.PluginName }, PrinterHome.Plugins(first, "Office"));
				Assert.Empty(PrinterHome.Plugins(first, "Archive"));
				// Current keeps Archive as its current chain and gets the plugin there.
				ChainsManager named = PrinterHome.Chains(current);
				Assert.Equal(new[] { Resources.PluginName }, PrinterHome.Plugins(named, "Archive"));
				Assert.Empty(PrinterHome.Plugins(named, "Office"));
			}
		}
		#endregion // Printers and chains

		#region Print time
		[Theory]
		[InlineData(0, 0, false, 0)]
		[InlineData(2, 4, true, 4 | 8 | 16 | 32 | 256 | 1024 | 2048)]
		public void PermissionsFollowTheProfileAtTheirEnds(int printing, int changes, bool fullCopy, int expected)
		{
			// The two rows are the ends of the ranges: nothing allowed must clear all seven masked
			// bits, while printing 2, changes 4 and full copying must set all of them.
			XMLProfile profile = Profile("Ends");
			profile.EnablePermPassword = true;
			profile.PermissionsPassword = "owner";
			profile.PrintingAllowed = printing;
			profile.ChangesAllowed = changes;
			profile.AllowFullCopy = fullCopy;
			string file = PrinterHome.NewPdf();

			// SecurePdf is called directly, without Main, and its result is read from the same
			// file.
			Assert.Equal(0, Program.SecurePdf(profile, file));

			Assert.Equal(expected, PrinterHome.Permissions(file, "") & (4 | 8 | 16 | 32 | 256 | 1024 | 2048));
			File.Delete(file);
		}

		[Fact]
		public void NoPasswordLeavesTheFileAsItWas()
		{
			XMLProfile profile = Profile("Open");
			// No password is enabled, so even the strictest printing value must leave the bytes
			// untouched, and the call still returns 0.
			profile.PrintingAllowed = 0;
			string file = PrinterHome.NewPdf();
			byte[] before = File.ReadAllBytes(file);

			Assert.Equal(0, Program.SecurePdf(profile, file));

			Assert.Equal(before, File.ReadAllBytes(file));
			File.Delete(file);
		}
		#endregion // Print time
	}
}
