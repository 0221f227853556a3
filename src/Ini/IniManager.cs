using IniParser;
using IniParser.Model;
using System;
using System.ComponentModel;
using System.IO;
using UnityEngine;

namespace MinionMastersPlusPlus.Ini
{
    public class IniManager
    {

        /// <summary>
        /// Attempts to load the ini file.
        /// </summary>
        /// <returns>A boolean representing if the load was sucessful or not.</returns>
        public bool LoadIni()
        {
            // Create ini
            bool created = false;
            // A missing file is created empty. Even if it is read without error, the method
            // returns false so the caller knows it is working with a fresh file.
            if (!File.Exists(INI_NAME))
            {
                Debug.Log("MMPP [IniManager]: Creating ini file");
                created = true;
                File.Create(INI_NAME).Close();
            }
            // Open ini
            if (iniParser == null)
            {
                Debug.Log("MMPP [IniManager]: Creating ini parser");
                iniParser = new FileIniDataParser();
            }
            // The data is read once. Later calls reuse what is in memory and do not see edits made
            // to the file on disk.
            if (iniData == null)
            {
                Debug.Log("MMPP [IniManager]: Reading ini data");
                try
                {
                    iniData = iniParser.ReadFile(INI_NAME);
                }
                catch (Exception)
                {
                    Debug.Log("MMPP [IniManager]: Unable to read ini data");
                    return false;
                }
            }
            // This returns false on a first run even when the parser and data are ready.
            return !created && iniParser != null && iniData != null;
        }

        /// <summary>
        /// Attempts to save the ini file.
        /// </summary>
        /// <returns>A boolean representing if the save was sucessful or not.</returns>
        public bool SaveIni()
        {
            Debug.Log("MMPP [IniManager]: Saving ini");
            if (iniParser != null && iniData != null)
            {
                Debug.Log("MMPP [IniManager]: Writing data");
                iniParser.WriteFile(INI_NAME, iniData);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads a given key in the ini file.
        /// </summary>
        /// <typeparam name="T">Expected type.</typeparam>
        /// <param name="section">Ini title.</param>
        /// <param name="key">Variable name.</param>
        /// <param name="result">Default, and where the data is stored.</param>
        /// <returns>Boolean depending on if the load was successful. You don't need to check the result but it's good practice to do it to be sure.</returns>
        public bool LoadKey<T>(string section, string key, ref T result)
        {
            if (iniParser == null || iniData == null)
            {
                return false;
            }
            // An empty section or key name is refused, and result keeps its default value.
            if (section.IsNullOrEmpty() || key.IsNullOrEmpty())
            {
                return false;
            }
            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                if (converter != null)
                {
                    // Only NotSupportedException is caught here. Other conversion errors, such as
                    // bad text for a number, reach the caller.
                    result = (T)converter.ConvertFromString(iniData[section][key]);
                    return true;
                }
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets a given key to a type T.
        /// </summary>
        /// <typeparam name="T">Expected type.</typeparam>
        /// <param name="section">Ini title.</param>
        /// <param name="key">Variable name.</param>
        /// <param name="data">Typed data.</param>
        /// <returns>Boolean depending on if the save was successful. Like with the Load function, you don't need to check the result if you don't want to.</returns>
        public bool SaveKey<T>(string section, string key, T data)
        {
            if (iniParser == null || iniData == null)
            {
                return false;
            }
            if (section.IsNullOrEmpty() || key.IsNullOrEmpty())
            {
                return false;
            }
            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                if (converter != null)
                {
                    // The change is held in memory only. It is written to disk when SaveIni is
                    // called.
                    iniData[section][key] = converter.ConvertToString(data);
                    return true;
                }
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
        }

        private FileIniDataParser iniParser;
        private IniData iniData;
        private const string INI_NAME = "mmpp.ini";
    }
}
