/*
 * Reads and writes the global DevExpress look-and-feel style and skin as settings under a
 * configurable registry key, which defaults to TorraNor\Common. The static helpers build a
 * default-key instance on each call, and the explicit interface members forward to the same public
 * methods. Both load and save catch any exception, log it and return false instead of throwing.
 */
using System;
using System.Reflection;
using log4net;
using TorraNor.Utilities.DevEx.LookAndFeel;
using TorraNor.Utilities.Logging;
using TorraNor.Utilities.Registry;

namespace TorraNor.Utilities.DevEx
{
	/// <summary>
	/// Load and save LookAndFeel preferences to registry.
	/// </summary>
    [Obsolete("LookAndFeel now saved to configuration file. See frmMain.SetCustomFormSettingsFromConfig().")]
	public class alvevanDXRegistryRepository : ImpnDXLookAndFeelRepoitory
	{
        #region Static methods
        /// <summary>
		/// Load Registry Data.
		/// </summary>
		public static bool LoadLookAndFeel()
		{
			var repo = new alvevanDXRegistryRepository();
			return repo.LoadLookAndFeelFromRepository();
		}

		/// <summary>
		/// Save Registry Data.
		/// </summary>
		public static bool SaveLookAndFeel()
		{
			var repo = new alvevanDXRegistryRepository();
			return repo.SaveLookAndFeelToRepository();
		}

		#endregion

		#region Fields
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

		private string _registryKey = "";

		#region ctor
        /// <summary>
		/// Constructor
		/// </summary>
		public alvevanDXRegistryRepository() : this(@"TorraNor\Common") { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="registryKey">The registry key.</param>
		public alvevanDXRegistryRepository(string registryKey) 
		{ 
			_registryKey = registryKey; 
		}
		#endregion

		#region ImpnDXLookAndFeelRepoitory
        
        /// <summary>
		/// Loads the data from the registry.
		/// </summary>
		public bool LoadLookAndFeelFromRepository() 
		{
			try
			{
				// Style is applied before Skin. When the stored style is Skins, the Style setter
				// switches to the skin already active, and the next line then replaces it with the
				// stored skin name. Each value falls back to the GetSettingLM value under the
				// LookAndFeel subkey, which itself has a literal default.
				alvevanDXLookAndFeel.Style = TorraNor.Utilities.Registry.alvevanRegistry.GetSetting(_registryKey, "LookAndFeel", "Style",
					TorraNor.Utilities.Registry.alvevanRegistry.GetSettingLM(_registryKey + @"\LookAndFeel", "Style", "Office 2003").ToString());
				alvevanDXLookAndFeel.Skin = TorraNor.Utilities.Registry.alvevanRegistry.GetSetting(_registryKey, "LookAndFeel", "Skin",
					TorraNor.Utilities.Registry.alvevanRegistry.GetSettingLM(_registryKey + @"\LookAndFeel", "Skin", "Money Twins").ToString());

				return true;
			}
			catch(Exception ex)
			{
                // A failure on the Skin line leaves the Style already applied, and the caller only
                // sees false.
                logger.Error(ex.Message, alvevanLogMsgType.Error, ex);
				return false;
			}
		}

		/// <summary>
		/// Saves the data to the registry.
		/// </summary>
		public bool SaveLookAndFeelToRepository() 
		{
			try
			{
				// Both values are read back from the live look and feel, so a save captures
				// whatever is active at that moment.
				TorraNor.Utilities.Registry.alvevanRegistry.SaveSetting(_registryKey, "LookAndFeel", "Style", alvevanDXLookAndFeel.Style);
				TorraNor.Utilities.Registry.alvevanRegistry.SaveSetting(_registryKey, "LookAndFeel", "Skin", alvevanDXLookAndFeel.Skin);

				return true;
			}
			catch(Exception ex)
			{
                logger.Error(ex.Message, alvevanLogMsgType.Error, ex);
				return false;
			}
		}	
		#endregion
		#region Explicit ImpnDXLookAndFeelRepoitory
        bool ImpnDXLookAndFeelRepoitory.LoadFromRepository() { return LoadLookAndFeelFromRepository(); }

		bool ImpnDXLookAndFeelRepoitory.SaveToRepository() { return SaveLookAndFeelToRepository(); }
		#endregion
	}
}
