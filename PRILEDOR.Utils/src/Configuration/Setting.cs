/*
 * Reads and writes single entries in the appSettings section of the running executable's config
 * file. SaveConfiguration adds a missing key or overwrites an existing one, saves only the
 * modified sections, and refreshes the cached section so that a following GetConfiguration call
 * sees the new value.
 */
using System;
using System.Linq;
using System.Configuration;


namespace PRILEDOR.Utils.Configuration
{
    public class Setting
    {
        public static string GetConfiguration(string key)
        {
        	try
        	{
                // Returns null when the key is absent.
                return ConfigurationManager.AppSettings[key];
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static void SaveConfiguration(string key, string value)
        {
            try
            {          
                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                
                if (!config.AppSettings.Settings.AllKeys.Contains(key))
                    config.AppSettings.Settings.Add(key, value);

                config.AppSettings.Settings[key].Value = value;

                config.Save(ConfigurationSaveMode.Modified);

                ConfigurationManager.RefreshSection("appSettings");

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
