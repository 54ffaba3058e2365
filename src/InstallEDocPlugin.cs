#region Using
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using eDocPluginPdfSecurity.Properties;
using Interop.eDocPort;
#endregion

namespace eDocPluginPdfSecurity
{
	#region InstallEDocPlugin
	/// <summary>
	/// Installs the eDocPro plugin.
	/// </summary>
	public class InstallEDocPlugin
	{
		/// <summary>
		/// Both flags and uiLevel steer AddPlugin; uiLevel 2 always behaves as silent, and
		/// forceAddPlugin decides whether anything is added to the chains.
		/// </summary>
		public bool silentPlugin = false;
		public int uiLevel = 5;
		public bool forceAddPlugin = false;
		#region InstallEDocPlugin
		/// <summary>
		/// Initializes an instance of the <see cref="InstallEDocPlugin"/> class.
		/// </summary>
		public InstallEDocPlugin()
		{
		}
		#endregion

		#region InstallEDocPlugin
		/// <summary>
		/// Initializes an instance of the <see cref="InstallEDocPlugin"/> class.
		/// </summary>
		/// <param name="uiLevel">The UI level.</param>
		/// <param name="silentPlugin">if set to <c>true</c> [silent plugin].</param>
		/// <param name="forceAddPlugin">if set to <c>true</c> [force add plugin].</param>
		public InstallEDocPlugin(int uiLevel, bool silentPlugin, bool forceAddPlugin)
		{
			this.silentPlugin = silentPlugin;
			this.uiLevel = uiLevel;
			this.forceAddPlugin = forceAddPlugin;
		}
		#endregion // InstallEDocPlugin

		#region AddINIs
		/// <summary>
		/// Adds the ini files.
		/// </summary>
		private void AddINIs()
		{
			// Each printer gets its own ini file. A failure on one printer is swallowed, so the
			// remaining printers still get their file.
			foreach (string prnName in MyUtils.printerNames)
			{
				List<string> iniData = new List<string>();
				string iniPath = MyUtils.GetIniPath(MyUtils.ePort, prnName);
				iniData.Add("[Params]");
				iniData.Add("Description=" + "Set security for PDF files");
				iniData.Add("Type=exe");
				// The plugin entry points at this executable, so the same program is run for PDF
				// output.
				iniData.Add("Path=" + Application.ExecutablePath);
				iniData.Add("Extensions=PDF");
				iniData.Add("HasUI=yes");
				iniData.Add("PageTimeout=15");
				iniData.Add("Timeout=1000");

				// make sure the directory exists, then create and write the file.
				// if the file exists, it is overwritten - which is exactly what we want.
				try
				{
					Directory.CreateDirectory(Path.GetDirectoryName(iniPath));
					File.WriteAllLines(iniPath, iniData.ToArray());
				}
				catch
				{
				}
			}
		}
		#endregion // AddINIs

		#region AddPluginToChains
		/// <summary>
		/// Adds the plugin to chains.
		/// </summary>
		/// <param name="chains">The chains.</param>
		private void AddPluginToChains(List<PCItem> chains)
		{
			// If no Port exists, nothing is added.
			if (MyUtils.ePort == null)
				return;
			if (chains == null)
				return;
			foreach (PCItem item in chains)
			{
				ChainsManager cm = MyUtils.ePort.GetChainsManager(item.printer);
				if (cm != null)
				{
					cm.ReadSettings();

					// See if the current chain needs the plugin.
					for (int i = 0; i < cm.GetChainsCount(); i++)
					{
						string chainName = cm.GetChainName((short)i);
						// Chain names are matched case-insensitively. Every chain on the printer
						// with that name gets the plugin appended.
						if (chainName.ToLower() == item.chain.ToLower())
						{
							cm.AppendChainPlugin(chainName, Resources.PluginName);
						}
					}

					// Write the settings.
					cm.WriteSettings();
				}
			}
		}
		#endregion // AddPluginToChains

		#region AddPlugin_ToSelectedChains
		/// <summary>
		/// Adds the plugin to printer chains.
		/// </summary>
		/// <param name="showDialog">Shows the dialog form.</param>
		private void AddPlugin_ToSelectedChains(bool showDialog)
		{
			List<PCItem> chains = null;
			if (showDialog)
			{
				using (InstallEDocPlugin_Form dlg = new InstallEDocPlugin_Form())
				{
					// A cancelled dialog adds nothing. chainsToAdd is only filled by the dialog's Add
					// button.
					if (dlg.ShowDialog() != DialogResult.OK)
					{
						return;
					}
				}
			
				chains = MyUtils.chainsToAdd.List;
			}
			else
			{
				// Without the dialog, every chain found without the plugin gets it.
				chains = MyUtils.chainsWithoutPlugin.List;
			}

			if (chains != null)
				AddPluginToChains(chains);
		}
		#endregion AddPlugin_ToSelectedChains

		#region AddNewChain_Plugin
		/// <summary>
		/// Adds the new chain with the plugin.
		/// </summary>
		private void AddNewChain_Plugin()
		{
			try
			{
				if (MyUtils.ePort != null)
				{
					foreach (string prn in MyUtils.printerNames)
                    {
						bool turnOnPluginEnabled = false;
						ChainsManager cm = MyUtils.ePort.GetChainsManager(prn);
						if (cm != null)
						{
							cm.ReadSettings();
							// A printer that already has chains only gets the plugin if none of
							// its chains carried it when the lists were built.
							if (cm.GetChainsCount() > 0)
							{ 									
								// Get all the plugins with this printer.
								List<PCItem> plugins = MyUtils.chainsWithPlugin.ListPrinter(prn);
								if (plugins.Count == 0)
								{
									// With no current chain, the first chain is used.
									if (cm.currentChain == "")
										cm.currentChain = cm.GetChainName(0);
									cm.AppendChainPlugin(cm.currentChain, Resources.PluginName);
								}
							}
							else
							{
								// A printer with no chains gets a new chain named after the
								// plugin. That chain becomes current and plugins are switched on
								// below.
								cm.CreateChain(Resources.PluginName, Resources.PluginName);
								cm.AppendChainPlugin(Resources.PluginName, Resources.PluginName);
								cm.currentChain = Resources.PluginName;
								turnOnPluginEnabled = true;
							}
							cm.WriteSettings();
						}

						if (turnOnPluginEnabled)
						{							
							// Enable Plugins.
							PluginsPage pp = MyUtils.ePort.GetPluginsPage(prn);
							if (pp != null)
							{
								pp.ReadSettings();
								pp.pluginsEnabled = true;
								pp.WriteSettings();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception stops the remaining printers and is reported by its message.
				MessageBox.Show(new ForeWnd(), ex.Message);
			}
		}
        #endregion // AddNewChain_Plugin

        #region AddPlugin_UiLevel_Non2
        /// <summary>
        /// Adds the plugin for UI levels other than 2.
        /// </summary>
        private void AddPlugin_UiLevel_Non2()
		{
			if (uiLevel == 2)
				return;

			if (!silentPlugin)
			{
				// When some chains lack the plugin, the user picks them in the dialog. Otherwise a
				// new chain is made only if forced.
				if (MyUtils.chainsWithoutPlugin.List.Count > 0)
				{
					AddPlugin_ToSelectedChains(true);
				}
				else
				{
					if (forceAddPlugin)
					{						
						AddNewChain_Plugin();
						MessageBox.Show(new ForeWnd(), Resources.NewChainWithPlugin, Resources.pluginTitle);
					}
					else
					{
						MessageBox.Show(new ForeWnd(), Resources.NonSilentPluginMsg, Resources.pluginTitle);
					}
				}
			}
			else
			{
				// In silent mode the only action is a forced add, with no messages.
				if (forceAddPlugin)
				{
					AddNewChain_Plugin();
				}
			}
		}
        #endregion // AddPlugin_UiLevel_Non2

        #region AddPlugin_UiLevel_2
        /// <summary>
        /// Adds the plugin for UI level fo 2.
        /// </summary>
        private void AddPlugin_UiLevel_2()
		{
			if (uiLevel != 2)
				return;
			// UI level 2 is always treated as silent. Without forceAddPlugin it adds nothing.
			silentPlugin = true;
			if (!forceAddPlugin)
				return;
			AddNewChain_Plugin();
		}
        #endregion // AddPlugin_UiLevel_2

        #region AddPlugin
        /// <summary>
        /// Adds the plugin.
        /// </summary>
        private void AddPlugin()
		{
			if (uiLevel == 2)
			{
				AddPlugin_UiLevel_2();
			}
			else
			{
				AddPlugin_UiLevel_Non2();
			}
		}
		#endregion // AddPlugin

		#region InstallPlugin
		/// <summary>
		/// Installs the plugin.
		/// </summary>
		public void InstallPlugin()
		{
			// Ini files are written for every printer before the chains are changed, even if the
			// dialog is later cancelled.
			AddINIs();
			AddPlugin();
		}

		#endregion // InstallPlugin

		#region UninstallPlugin
		/// <summary>
		/// Uninstalls the plugin.
		/// </summary>
		public void UninstallPlugin()
		{
			if (MyUtils.ePort == null)
			{
				try
				{
					// Port is created here if LoadCommon did not create it; if creation fails,
					// nothing is removed.
					MyUtils.ePort = new Port();
				}
				catch
				{
				}
			}
			if (MyUtils.ePort == null)
			{
				return;
			}
			// Only the ini files are deleted. Chain entries stay, and delete failures are ignored.
			// printerNames must already be loaded.
			foreach (string prnName in MyUtils.printerNames)
			{
				string iniPath = MyUtils.GetIniPath(MyUtils.ePort, prnName);
				if (File.Exists(iniPath))
				{
					try
					{
						File.Delete(iniPath);
					}
					catch
					{
					}
				}
			}
		}
        #endregion // UninstallPlugin
    }
    #endregion // InstallEDocPlugin
}
