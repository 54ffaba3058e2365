using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Interop.eDocPort;
using Microsoft.Win32;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

// The program keeps its state in statics (MyUtils), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace eDocPluginPdfSecurity.Tests
{
	/// <summary>
	/// A temporary EDOCPORT_HOME with its printers, and the program's globals set back as at
	/// start.
	/// </summary>
	internal sealed class PrinterHome : IDisposable
	{
		public const string PdfDriver = "eDocPrintPro";
		public readonly string Root = Path.Combine(Path.GetTempPath(), "edocport-" + Guid.NewGuid().ToString("N"));
		private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
		private static readonly System.Collections.Generic.List<Timer> timers = new System.Collections.Generic.List<Timer>();

		public PrinterHome()
		{
			Directory.CreateDirectory(Root);
			Environment.SetEnvironmentVariable("EDOCPORT_HOME", Root);
			MyUtils.ePort = null;
			MyUtils.printerNames.Clear();
			MyUtils.chainsToAdd = new PCList();
			MyUtils.chainsWithPlugin = new PCList();
			MyUtils.chainsWithoutPlugin = new PCList();
			MyUtils.xmlFiles = new XMLFiles();
			MyUtils.argPrinter = "";
			MyUtils.argPrinterAlt = "";
			MyUtils.profilesFolder = "";
		}

		/// <summary>Adds a printer; its name gets a tag of this home, so the registry keys stay apart.</summary>
		public string AddPrinter(string name, string driver = PdfDriver, string chainsIni = null)
		{
			string printer = name + " " + tag;
			string folder = Path.Combine(Root, printer);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "driver.txt"), driver);
			if (chainsIni != null)
				File.WriteAllText(Path.Combine(folder, "chains.ini"), chainsIni);
			return printer;
		}

		/// <summary>Reads a printer's chains back through the driver's API.</summary>
		public static ChainsManager Chains(string printer)
		{
			ChainsManager cm = new Port().GetChainsManager(printer);
			cm.ReadSettings();
			return cm;
		}

		public static string[] Plugins(ChainsManager cm, string chain)
		{
			return Enumerable.Range(0, cm.GetChainPluginsCount(chain)).Select(i => cm.GetChainPluginName(chain, (short)i)).ToArray();
		}

		public static string IniPath(string printer)
		{
			return MyUtils.GetIniPath(new Port(), printer);
		}

		/// <summary>What Main does before it shows the dialog or secures a file.</summary>
		public static void OpenProfiles(string printer)
		{
			MyUtils.argPrinter = printer;
			MyUtils.argPrinterAlt = MyUtils.GetPrinterAltName(printer);
			MyUtils.profilesFolder = MyUtils.ProfilesFolder(printer);
		}

		public static string NewPdf()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
			PdfDocument document = new PdfDocument();
			document.AddPage();
			document.Save(file);
			return file;
		}

		/// <summary>The /P flags of a file opened with the open password.</summary>
		public static int Permissions(string file, string password)
		{
			using (PdfDocument document = PdfReader.Open(file, password, PdfDocumentOpenMode.Import))
				return document.SecurityHandler.Elements.GetInteger("/P");
		}

		/// <summary>Acts on the last opened form of type T once a modal loop shows it.</summary>
		public static void WhenShown<T>(Action<T> act) where T : Form
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				T form = Application.OpenForms.OfType<T>().LastOrDefault();
				if (form == null)
					return;
				timer.Stop();
				timer.Dispose();
				act(form);
			};
			timer.Start();
			timers.Add(timer);
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		public void Dispose()
		{
			// A test that failed before its window showed leaves its timer: it must not act on the next test's.
			foreach (Timer timer in timers)
				timer.Dispose();
			timers.Clear();
			Environment.SetEnvironmentVariable("EDOCPORT_HOME", null);
			foreach (string folder in Directory.GetDirectories(Root))
				Registry.CurrentUser.DeleteSubKeyTree(MyUtils.regPath + @"\" + MyUtils.GetPrinterAltName(Path.GetFileName(folder)), false);
			Directory.Delete(Root, true);
		}
	}
}
