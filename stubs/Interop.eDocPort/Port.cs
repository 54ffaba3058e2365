// Stand-in for the printer driver's COM API (Interop.eDocPort) on machines without the driver.
// The printers are the subfolders of the folder that the environment variable EDOCPORT_HOME
// names, each named after its printer; a printer's folder is its install folder and holds
// chains.ini, its plug-in chains (README.md shows the file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Interop.eDocPort
{
	public class Port
	{
		private readonly string home;

		public Port()
		{
			home = Environment.GetEnvironmentVariable("EDOCPORT_HOME");
			if (string.IsNullOrEmpty(home) || !Directory.Exists(home))
				throw new COMException("No printer driver is installed: EDOCPORT_HOME names no folder.");
		}

		private List<string> Printers()
		{
			List<string> names = new List<string>();
			foreach (string folder in Directory.GetDirectories(home))
				names.Add(Path.GetFileName(folder));
			names.Sort(StringComparer.OrdinalIgnoreCase);
			return names;
		}

		private string PrinterFolder(string printer)
		{
			foreach (string name in Printers())
				if (string.Equals(name, printer, StringComparison.OrdinalIgnoreCase))
					return Path.Combine(home, name);
			return null;
		}

		public short GetPrintersCount()
		{
			return (short)Printers().Count;
		}

		/// <summary>Printers are counted from 1.</summary>
		public string GetPrinterNameFromIndex(short index)
		{
			return Printers()[index - 1];
		}

		public string GetInstallFolder(string printer)
		{
			return PrinterFolder(printer);
		}

		public ChainsManager GetChainsManager(string printer)
		{
			string folder = PrinterFolder(printer);
			return folder == null ? null : new ChainsManager(folder);
		}

		public PluginsPage GetPluginsPage(string printer)
		{
			string folder = PrinterFolder(printer);
			return folder == null ? null : new PluginsPage(folder);
		}

		public LayoutPage GetLayoutPage(string printer)
		{
			string folder = PrinterFolder(printer);
			return folder == null ? null : new LayoutPage(folder);
		}
	}

	public class ChainsManager
	{
		private readonly string folder;
		private PrinterSettings settings = new PrinterSettings();

		internal ChainsManager(string folder)
		{
			this.folder = folder;
		}

		public void ReadSettings()
		{
			settings = PrinterSettings.Read(folder);
		}

		public void WriteSettings()
		{
			settings.Write(folder);
		}

		public short GetChainsCount()
		{
			return (short)settings.Chains.Count;
		}

		/// <summary>Chains are counted from 0.</summary>
		public string GetChainName(short index)
		{
			return settings.Chains[index].Name;
		}

		public short GetChainPluginsCount(string chain)
		{
			return (short)settings.Find(chain).Plugins.Count;
		}

		public string GetChainPluginName(string chain, short index)
		{
			return settings.Find(chain).Plugins[index];
		}

		public void AppendChainPlugin(string chain, string plugin)
		{
			settings.Find(chain).Plugins.Add(plugin);
		}

		public void CreateChain(string name, string description)
		{
			settings.Chains.Add(new Chain { Name = name, Description = description });
		}

		public string currentChain
		{
			get { return settings.CurrentChain; }
			set { settings.CurrentChain = value; }
		}
	}

	public class PluginsPage
	{
		private readonly string folder;
		private PrinterSettings settings = new PrinterSettings();

		internal PluginsPage(string folder)
		{
			this.folder = folder;
		}

		public void ReadSettings()
		{
			settings = PrinterSettings.Read(folder);
		}

		public void WriteSettings()
		{
			settings.Write(folder);
		}

		public bool pluginsEnabled
		{
			get { return settings.PluginsEnabled; }
			set { settings.PluginsEnabled = value; }
		}
	}

	public class LayoutPage
	{
		private readonly string folder;

		internal LayoutPage(string folder)
		{
			this.folder = folder;
		}

		public string esfFolder { get; set; } = "";

		public void ReadSettings()
		{
			esfFolder = Path.Combine(folder, "esf");
		}
	}

	internal class Chain
	{
		public string Name = "";
		public string Description = "";
		public List<string> Plugins = new List<string>();
	}

	/// <summary>
	/// A printer's chains.ini: PluginsEnabled=yes|no and CurrentChain=name, then one [chain]
	/// section a chain, in order, with Description= and one Plugin= line a plugin, in order.
	/// </summary>
	internal class PrinterSettings
	{
		public bool PluginsEnabled;
		public string CurrentChain = "";
		public List<Chain> Chains = new List<Chain>();

		private static string FilePath(string folder)
		{
			return Path.Combine(folder, "chains.ini");
		}

		public Chain Find(string name)
		{
			foreach (Chain chain in Chains)
				if (string.Equals(chain.Name, name, StringComparison.OrdinalIgnoreCase))
					return chain;
			throw new ArgumentException("No chain named '" + name + "'.");
		}

		public static PrinterSettings Read(string folder)
		{
			PrinterSettings settings = new PrinterSettings();
			if (!File.Exists(FilePath(folder)))
				return settings;
			Chain chain = null;
			foreach (string raw in File.ReadAllLines(FilePath(folder)))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
					continue;
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					chain = new Chain { Name = line.Substring(1, line.Length - 2).Trim() };
					settings.Chains.Add(chain);
					continue;
				}
				int eq = line.IndexOf('=');
				if (eq < 0)
					throw new FormatException(FilePath(folder) + ": not a setting: " + line);
				string key = line.Substring(0, eq).Trim().ToLowerInvariant();
				string value = line.Substring(eq + 1).Trim();
				if (chain == null && key == "pluginsenabled")
					settings.PluginsEnabled = value.ToLowerInvariant() == "yes";
				else if (chain == null && key == "currentchain")
					settings.CurrentChain = value;
				else if (chain != null && key == "description")
					chain.Description = value;
				else if (chain != null && key == "plugin")
					chain.Plugins.Add(value);
				else
					throw new FormatException(FilePath(folder) + ": unknown setting: " + line);
			}
			return settings;
		}

		public void Write(string folder)
		{
			List<string> lines = new List<string>();
			lines.Add("PluginsEnabled=" + (PluginsEnabled ? "yes" : "no"));
			lines.Add("CurrentChain=" + CurrentChain);
			foreach (Chain chain in Chains)
			{
				lines.Add("");
				lines.Add("[" + chain.Name + "]");
				lines.Add("Description=" + chain.Description);
				foreach (string plugin in chain.Plugins)
					lines.Add("Plugin=" + plugin);
			}
			File.WriteAllLines(FilePath(folder), lines);
		}
	}
}
