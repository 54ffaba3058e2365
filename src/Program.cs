#region Using
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using eDocPluginPdfSecurity.Properties;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;
#endregion

namespace eDocPluginPdfSecurity
{
	#region Program
	/// <summary>
	/// The start: installs or uninstalls the plugin, shows its settings, or secures the PDF file
	/// the printer made.
	/// </summary>
	static class Program
	{
		#region debugProg
		/// <summary>
		/// Writes one trace line.
		/// </summary>
		/// <param name="text">The text.</param>
		public static void debugProg(string text)
		{
			Trace.WriteLine("eDocPluginPdfSecurity: " + text);
		}
		#endregion // debugProg

		#region Main
		/// <summary>
		/// /install [/uilevel:N] [/silent] [/force], /uninstall, /config "printer", or at print
		/// time "printer" "file.pdf".
		/// </summary>
		/// <param name="args">The command line.</param>
		/// <returns>0 when the job was done, else 1.</returns>
		[STAThread]
		internal static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			string mode = args.Length > 0 ? args[0].ToLower() : "";
			if (mode == "/install")
			{
				int uiLevel = 5;
				bool silent = false;
				bool force = false;
				foreach (string arg in args)
				{
					string a = arg.ToLower();
					int level;
					if (a.StartsWith("/uilevel:") && int.TryParse(a.Substring(9), out level))
						uiLevel = level;
					else if (a == "/silent")
						silent = true;
					else if (a == "/force")
						force = true;
				}
				MyUtils.LoadCommon(true, "");
				new InstallEDocPlugin(uiLevel, silent, force).InstallPlugin();
				return MyUtils.printerNames.Count > 0 ? 0 : 1;
			}
			if (mode == "/uninstall")
			{
				MyUtils.LoadCommon(true, "");
				new InstallEDocPlugin().UninstallPlugin();
				return MyUtils.printerNames.Count > 0 ? 0 : 1;
			}

			bool config = mode == "/config";
			int first = config ? 1 : 0;
			string printer = args.Length > first ? args[first] : "";
			string file = args.Length > first + 1 ? args[first + 1] : "";
			if (printer.Trim().Length == 0)
			{
				MessageBox.Show(new ForeWnd(), Resources.CannotDetect, Resources.pluginTitle);
				return 1;
			}

			MyUtils.argPrinter = printer;
			MyUtils.argPrinterAlt = MyUtils.GetPrinterAltName(printer);
			MyUtils.LoadCommon(false, printer);
			if (MyUtils.printerNames.Count == 0)
			{
				MessageBox.Show(new ForeWnd(), string.Format(Resources.InvalidEDocDriver, printer), Resources.pluginTitle);
				return 1;
			}
			MyUtils.profilesFolder = MyUtils.ProfilesFolder(printer);
			if (MyUtils.profilesFolder == "")
				return 1;
			MyUtils.xmlFiles.GetXMLFilesFromFolder(MyUtils.profilesFolder);

			if (config)
			{
				FConfig dlg = new FConfig();
				return dlg.ShowDialog() == DialogResult.OK ? 0 : 1;
			}
			if (MyUtils.xmlFiles.bAllowSelectProfile || MyUtils.xmlFiles.bShowSecPane)
			{
				FConfig dlg = new FConfig();
				dlg.isConfig = false;
				if (dlg.ShowDialog() != DialogResult.OK)
					return 1;
			}
			return SecurePdf(MyUtils.xmlFiles.currentProfile, file);
		}
		#endregion // Main

		#region SecurePdf
		/// <summary>
		/// Writes the profile's passwords and permissions into the PDF file, in place.
		/// </summary>
		/// <param name="profile">The profile.</param>
		/// <param name="file">The PDF file.</param>
		/// <returns>0 when the file is secured or needs nothing, 1 when it can't be.</returns>
		internal static int SecurePdf(XMLProfile profile, string file)
		{
			if (profile == null || (!profile.EnableOpenPassword && !profile.EnablePermPassword))
				return 0;
			try
			{
				using (PdfDocument document = PdfReader.Open(new MemoryStream(File.ReadAllBytes(file)), PdfDocumentOpenMode.Modify))
				{
					PdfSecuritySettings security = document.SecuritySettings;
					if (profile.EnableOpenPassword)
						security.UserPassword = profile.OpenPassword;
					if (profile.EnablePermPassword)
					{
						int changes = profile.ChangesAllowed;
						security.OwnerPassword = profile.PermissionsPassword;
						security.PermitPrint = profile.PrintingAllowed >= 1;
						security.PermitFullQualityPrint = profile.PrintingAllowed >= 2;
						security.PermitAssembleDocument = changes == 1 || changes == 4;
						security.PermitFormsFill = changes >= 2;
						security.PermitAnnotations = changes >= 3;
						security.PermitModifyDocument = changes == 4;
						// AllowCopyForAccessibility has no setting here: PDFsharp always sets the
						// accessibility bit, which PDF 2.0 has readers take as set.
						security.PermitExtractContent = profile.AllowFullCopy;
					}
					document.Save(file);
				}
				return 0;
			}
			catch (Exception ex)
			{
				MessageBox.Show(new ForeWnd(), ex.Message, Resources.pluginTitle);
				return 1;
			}
		}
		#endregion // SecurePdf
	}
	#endregion // Program
}
