#region Using
using System;
using System.IO;
using System.Collections.Generic;
using System.Management;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Windows.Forms;
using Interop.eDocPort;
using eDocPluginPdfSecurity.Properties;
#endregion

namespace eDocPluginPdfSecurity
{
	#region MyUtils
	/// <summary>
	/// Class for keeping any globals handy
	/// </summary>
	internal class MyUtils
	{
		#region MyUtils
		/// <summary>
		/// Initializes an instance of the <see cref="MyUtils"/> class.
		/// </summary>
		public MyUtils()
		{
		}
		#endregion

		#region Globally handy
		/// <summary>
		/// Globals shared by the installer, the dialog and the plugin run.
		/// </summary>
		public static char[] splitChars = { ';' };

		public static string defaultProfileName = "<Default>";
		/// <summary>
		/// GetSafeProfilePathName strips these characters from profile names.
		/// </summary>
		public static char[] invalidProfileChars = Path.GetInvalidFileNameChars();
		public static string argPrinter = "";
		public static string argPrinterAlt = "";

		// The registry path for saving coordinates.
		public static string regPath = @"SOFTWARE\May Computer\eDocPrintPro\eDocPdfSecurity";

		//Common Programs folder		
		public static string profilesFolder = "";

		// whether to show profiles
		public static bool showProfiles = true;		
		public static string language = "";

		#endregion // Globally handy

		#region Things for the plugin
		public static XMLFiles xmlFiles = new XMLFiles();
		/// <summary>
		/// Created lazily by LoadCommon or UninstallPlugin. Null means the COM port object could
		/// not be created.
		/// </summary>
		public static Port ePort = null;

		/// <summary>
		/// Filled by LoadCommon. The chain lists depend on these names, and nothing here clears
		/// them.
		/// </summary>
		public static List<string> printerNames = new List<string>();
		public static PCList chainsToAdd = new PCList();
		public static PCList chainsWithPlugin = new PCList();
		public static PCList chainsWithoutPlugin = new PCList();
		#endregion // Things for the plugin

		#region GetGalviVel
		/// <summary>
		/// Gets the may computer.
		/// </summary>
		/// <returns></returns>
		public static string GetGalviVel()
		{
			string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
			// The trailing backslash is trimmed so the appended folder has exactly one separator.
			path = path.TrimEnd('\\');
			path += @"\MAYComputer";
			return path;
		}
		#endregion

		#region LoadCommon
		/// <summary>
		/// Load commonly used items and/or find information.
		/// </summary>
		/// <param name="forInstall">if set to <c>true</c> loads information for install.</param>
		/// <param name="cmdLinePrinter">The command line printer name.</param>
		public static void LoadCommon(bool forInstall, string cmdLinePrinter)
		{
			if (ePort == null)
			{
				try
				{
					// If COM creation fails, the exception is swallowed and every list stays
					// empty.
					ePort = new Port();
				}
				catch
				{
				}
			}
			if (ePort == null)
			{
				return;
			}
			if (forInstall)
			{
				// Printer names must be loaded first, because both chain scans walk printerNames.
				GetEDocPrinterNames(forInstall, cmdLinePrinter);
				GetChainsWithPlugin();
				GetChainsWithoutPlugin();
			}
			else
			{
				GetEDocPrinterNames(forInstall, cmdLinePrinter);
			}
		}
		#endregion // LoadCommon

		#region GetEDocPrinterNames		
		/// <summary>
		/// Gets the e doc printer names.
		/// </summary>
		/// <param name="forInstall">if set to <c>true</c> get the printer names for install purposes.</param>
		/// <param name="cmdLinePrinter">The printer name from command line.</param>
		private static void GetEDocPrinterNames(bool forInstall, string cmdLinePrinter)
		{
			if (ePort == null)
				return;

			short count = ePort.GetPrintersCount();
			if (count == 0)
			{
				return;
			}

			for (short i = 0; i < count; i++)
			{
				// Printer indices are 1-based, so 0..count-1 is shifted by one.
				string prnName = ePort.GetPrinterNameFromIndex((short)(i + 1));
				if (forInstall)
				{
					bool isEDocPrintPro = IsEDocPrintPro(prnName);
					if (isEDocPrintPro)
					{
						printerNames.Add(prnName);
					}
				}
				else
				{					
					// Just get out of the loop.
					if (cmdLinePrinter.Trim().ToLower() == prnName.ToLower())
					{
						printerNames.Add(prnName);
						break;
					}
				}
			}
		}
		#endregion // GetEDocPrinterNames

		#region GetChainsWithPlugin
		/// <summary>
		/// Gets the chains with the plugin.
		/// </summary>
		private static void GetChainsWithPlugin()
		{
			if (ePort != null)
			{
				// Go through each printer.
				// Get the list of chains and plugins per printer.
				foreach (string prnName in printerNames)
				{
					ChainsManager cm = ePort.GetChainsManager(prnName);
					if (cm != null)
					{
						cm.ReadSettings();
						for (int i = 0; i < cm.GetChainsCount(); i++)
						{
							string chainName = cm.GetChainName((short) i);
							for (short j = 0; j < cm.GetChainPluginsCount(chainName); j++)
							{
								string pluginName = cm.GetChainPluginName(chainName, j);
								// One entry is added per matching plugin in a chain.
								if (pluginName.ToLower() == Resources.PluginName.ToLower())
								{
									PCItem item = new PCItem();
									item.printer = prnName;
									item.chain = chainName;
									chainsWithPlugin.Add(item);
								}
							}
						}
					}
				}
			}
		}
		#endregion // GetChainsWithPlugin

		#region GetChainsWithoutPlugin
		/// <summary>
		/// Gets the chains without the plugin.
		/// </summary>
		private static void GetChainsWithoutPlugin()
		{
			if (ePort != null)
			{
				// Go through each printer.
				// Get the list of chains and plugins per printer.
				foreach (string prnName in printerNames)
				{
					ChainsManager cm = ePort.GetChainsManager(prnName);
					if (cm != null)
					{
						cm.ReadSettings();
						for (int i = 0; i < cm.GetChainsCount(); i++)
						{
							// Assume this chain does not have plugin.
							bool withoutPlugin = true;
							string chainName = cm.GetChainName((short)i);
							for (short j = 0; j < cm.GetChainPluginsCount(chainName); j++)
							{
								string pluginName = cm.GetChainPluginName(chainName, j);
								// Plugin names are compared case-insensitively.
								if (pluginName.ToLower() == Resources.PluginName.ToLower())
								{
									withoutPlugin = false;
								}
							}
							if (withoutPlugin)
							{
								chainsWithoutPlugin.Add(prnName, chainName);
							}
						}
					}
				}
			}
		}
		#endregion // GetChainsWithoutPlugin

		#region GetIniPath
		/// <summary>
		/// Gets the ini path.
		/// </summary>
		/// <param name="ePort">The e port.</param>
		/// <param name="prnName">Name of the PRN.</param>
		/// <returns></returns>
		public static string GetIniPath(Port ePort, string prnName)
		{
			string iniPath = ePort.GetInstallFolder(prnName);
			// Example: "C:\X\" becomes "C:\X\Plugins\PdfSecurity.ini".
			iniPath = iniPath.TrimEnd(new char[] { '\\' });		// chop any ending backslash
			return iniPath + @"\Plugins\PdfSecurity.ini";
		}
		#endregion // GetIniPath

		#region IsEDocPrintPro
		/// <summary>
		/// Determines whether specified PRN is E doc print pro.
		/// </summary>
		/// <param name="prn">The PRN.</param>
		/// <returns>
		///   <c>true</c> if specified PRN is E doc print pro; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsEDocPrintPro(string prn)
		{
			// Escape the printer name so it is matched literally
			// in the LIKE clause
			string printerName = (prn ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");

			// format our query to partial match with the specified printer name
			string query = string.Format("SELECT * from Win32_Printer WHERE Name LIKE '%{0}'", printerName);
			// The leading % matches any printer whose name ends with this one. A match on any of
			// them counts.
			try
			{
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
				{
					if (searcher != null)
					{
						using (ManagementObjectCollection coll = searcher.Get())
						{
							if (coll != null)
							{
								// if we got a collection, walk the collection
								// there will be one ManagementObject per matching printer
								foreach (ManagementObject printer in coll)
								{
									using (printer)
									{
										// walk the properties for the current printer
										foreach (PropertyData pd in printer.Properties)
										{
											// if the current property is the DriverName
											if (pd.Name == "DriverName")
											{
												// check the value of the DriverName property
												if (pd.Value.ToString() == "eDocPrintPro")
												{
													return true;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch
			{
			}
			// A WMI error or an absent driver both give false.
			return false;
		}
		#endregion // IsEDocPrintPro

		#region GetPrinterAltName
		///<summary>
		/// Returns a printer name that is ok to use as a file/folder name.
		///</summary>
		///<param name="printerName"> A printer name.</param >
		///<returns> A File-Able printer name.</returns>
		public static string GetPrinterAltName(string printerName)
		{
			string prnName = printerName;
			char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

			// if any of those chars are embedded in our path, must squeeze out the chars
			int indexBadChar = printerName.LastIndexOfAny(invalidFileNameChars);
			// Every invalid file-name character becomes '_'. Example: "Office\Laser" gives
			// "Office_Laser".
			if (indexBadChar >= 0)
			{
				foreach (char ch in invalidFileNameChars)
				{
					prnName = prnName.Replace(ch, '_');
				}
			}
			return prnName;
		}
		#endregion // GetPrinterAltName

		#region ProfilesFolder
		/// <summary>
		/// Calculate a path for where the profiles are suppose to be.
		/// </summary>
		/// <param name="printer">The printer.</param>
		/// <returns>ProfilesFolder.</returns>
		public static string ProfilesFolder(string printer)
		{
			string path = "";
			Port ePort = null;
			try
			{
				ePort = new Port();
			}
			catch (Exception)
			{
			}
			// Returns "" when Port can't be created, the printer has no layout page or its
			// folders can't be made.
			if (ePort == null)
			{
				MessageBox.Show(new ForeWnd(), Resources.InvalidEDocDriver, Resources.pluginTitle);
				return "";
			}

			// Initialize the ePort component.
			try
			{
				ePort = new Port();
				if (ePort == null)
				{
					return "";
				}

				LayoutPage lp = ePort.GetLayoutPage(printer);
				if (lp == null)
				{
					return "";
				}

				lp.ReadSettings();
				// The folders esfFolder\eDocPdfSecurity\<printer> are created one level at a time
				// when missing.
				path = lp.esfFolder + @"\eDocPdfSecurity";
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
				path = path + @"\" + printer;
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}				
			}
			catch (Exception ex)
			{
				MessageBox.Show(new ForeWnd(), ex.Message, Resources.pluginTitle);
				path = "";
			}
			return path;
		}
		#endregion // ProfilesFolder

		#region GetSafeProfilePathName
		/// <summary>
		/// Return a profile name that are safe for an ini file name.
		/// </summary>
		/// <param name="profileName">Name of the profile.</param>
		/// <returns></returns>
		public static string GetSafeProfilePathName(string profileName)
		{
			string safeProfilePath = profileName;
			foreach (char ch in invalidProfileChars)
			{
				// Invalid file-name characters are removed, not replaced. Example: "<Default>" gives
				// "Default", and "a/b" gives "ab", so the file stays in the profiles folder.
				safeProfilePath = safeProfilePath.Replace(ch.ToString(), "");
			}
			return safeProfilePath;
		}
		#endregion GetSafeProfilePathName

		#region GetRegCoords
		/// <summary>
		/// Gets the registry coordinates.
		/// </summary>
		/// <param name="coordName">Name of the coordinate.</param>
		/// <param name="left">The left.</param>
		/// <param name="top">The top.</param>
		public static void GetRegCoords(string coordName, ref int left, ref int top)
		{
			string path = regPath + @"\" + argPrinterAlt + @"\Coords";
			try
			{
				// If the key is missing, left and top keep the caller's values; a missing value
				// reads as 0.
				using (RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path))
				{
					if (regkey != null)
					{
						// A value stored as a non-integer makes the cast throw. The exception is
						// swallowed.
						left = (int)regkey.GetValue("pos-" + coordName + "-X", 0);
						top = (int)regkey.GetValue("pos-" + coordName + "-Y", 0);
						regkey.Close();
					}
				}
			}
			catch
			{
			}
			// make sure we didn't read nonsense values
			if (left < 0)
				left = 0;
			// Negative stored coordinates are clamped to 0.
			if (top < 0)
				top = 0;
		}
		#endregion GetRegCoords

		#region SaveRegCoords
		/// <summary>
		/// Saves the registry coordinates.
		/// </summary>
		/// <param name="coordName">Name of the coordinate.</param>
		/// <param name="left">The left.</param>
		/// <param name="top">The top.</param>
		public static void SaveRegCoords(string coordName, int left, int top)
		{
			string path = regPath + @"\" + argPrinterAlt + @"\Coords";
			try
			{
				using (RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path))
				{
					if (regkey != null)
					{
						// The value names must match the ones GetRegCoords reads.
						regkey.SetValue("pos-" + coordName + "-X", left);
						regkey.SetValue("pos-" + coordName + "-Y", top);
						regkey.Close();
					}
				}
			}
			catch
			{
			}
		}
		#endregion SaveRegCoords
	}
	#endregion MyUtils
}
