/*
 * Keeps the add-in's settings in one current-user registry key, described by an XML manifest. Load
 * reads manifest.xml and walks every property element in the manifest's config groups. For each
 * one it stores the registry value, or the manifest's own value as fallback, in m_values by name.
 * It then fills each public property of this class by reflection from the same key, and Save
 * writes both back. GetConfigProperties, Load's loop and Save all need m_manifest, so Load must
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Win32;
using System.Reflection;

namespace AlteLix.FlyView
{
    public class Config
    {
        public const string REGISTRYKEY = "Software\\AlteLix\\FlyView.IEExt.2";

        internal XElement m_manifest = null;

        /// <summary>
        /// Manifest property values keyed by property name; a name repeated across groups keeps the
        /// value loaded last.
        /// </summary>
        internal Dictionary<string, string> m_values = new Dictionary<string,string>();

        /// <summary>
        /// Flattens property elements from every group under the config element, in document order;
        /// m_manifest is null until Load, so calling this earlier throws.
        /// </summary>
        public List<XElement> GetConfigProperties()
        {
            var l = new List<XElement>();

            foreach (XElement xgroup in m_manifest.Element("config").Elements("group")) 
            {
                foreach (XElement xprop in xgroup.Elements("property"))
                {
                    l.Add(xprop);
                }
            }

            return l;
        }

        public bool ieEnabled { get; set; }
        public bool ieUseExternalFiles { get; set; }
        public string iePathToExternalFiles { get; set; }
         
        public void Load()
        {
            // On a freshly constructed Config, ieUseExternalFiles is still false here, so
            // OpenFileStream takes the manifest from embedded resources; the properties loaded
            // below only steer later file reads.
            using (System.IO.Stream stream = FlyViewLoader.OpenFileStream("manifest.xml", this))
            {
                XDocument doc = XDocument.Load(stream);
                m_manifest = doc.Element("manifest");
            }

            foreach (XElement xprop in GetConfigProperties())
            {
                string name = xprop.Element("name").Value;
                string type = xprop.Element("type").Value;
                string value = xprop.Element("value").Value;
                if (type == "multiline")
                {
                    // CRLF, bare CR and bare LF each become CRLF. Doubled CRLFs are then collapsed,
                    // for example "a\r\n\r\nb" becomes "a\r\nb", so runs of blank lines shrink.
                    value = value.Replace("\r\n", "\n").Replace("\r", "\n");
                    value = value.Replace("\n", "\r\n");
                    value = value.Replace("\r\n\r\n", "\r\n");
                    value = value.Replace("\r\n\r\n", "\r\n");
                }
                // A stored registry value wins over the manifest value, which only serves as the
                // default for names never saved.
                m_values[name] = GetSettings(name, value);
            }

            // other settings

            PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (var prop in properties)
            {
                // Public instance properties are matched to registry value names by their exact
                // property name, read with an empty default.
                string sValue = GetSettings(prop.Name, "");

                if (prop.PropertyType == typeof(bool))
                {
                    bool bValue = StringToBool(sValue, false);
                    // Only ieEnabled defaults to true when nothing is stored; other bools fall
                    // back to false, and a stored "0" still turns ieEnabled off.
                    if (sValue == "" && prop.Name == "ieEnabled")
                    {
                        bValue = true;
                    }
                    prop.SetValue(this, bValue, null);
                }
                else if (prop.PropertyType == typeof(int))
                {
                    prop.SetValue(this, StringToInt(sValue, 0), null);
                }
                else
                {
                    prop.SetValue(this, sValue, null);
                }               
            }
        }

        public void Save()
        {
            foreach (XElement xprop in GetConfigProperties())
            {
                string name = xprop.Element("name").Value;
                string type = xprop.Element("type").Value;

                string value = null;
                if (m_values.ContainsKey(name))
                {
                    value = m_values[name];
                }

                SaveSetting(name, value);
            }

            PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (var prop in properties)
            {
                string name = prop.Name;
                var value = prop.GetValue(this, null);

                if (prop.PropertyType == typeof(bool))
                {
                    SaveSetting(name, BoolToString((bool)value));
                }
                else if (prop.PropertyType == typeof(int))
                {
                    SaveSetting(name, IntToString((int)value));
                }
                else
                {
                    SaveSetting(name, (string)value);
                }
            }
        }

        /// <summary>
        /// Returns value if it equals an allowed entry, otherwise the first entry, so
        /// validateList("x", "a", "b") gives "a"; matching is case-sensitive and the list needs at
        /// least one entry or list[0] throws.
        /// </summary>
        public string validateList(string value, params string[] list)
        {
            foreach (string s in list)
            {
                if (value == s)
                {
                    return value;
                }
            }
            return list[0];
        }

        /// <summary>
        /// Clamps into [min, max]: validateInt(15, 0, 10) gives 10 and validateInt(-3, 0, 10) gives
        /// 0.
        /// </summary>
        public int validateInt(int i, int min, int max)
        {
            if (i < min) i = min;
            if (i > max) i = max;
            return i;
        }

        /// <summary>
        /// Splits on CR and LF, trims each line, strips double quotes, drops empty results and ends
        /// each kept line with CRLF, so " a \n\n\"b\"" becomes "a\r\nb\r\n" and blank input becomes
        /// "".
        /// </summary>
        public string validateListOfLines(string list)
        {
            string[] l = list.Split(new string[]{"\n","\r"}, StringSplitOptions.RemoveEmptyEntries);
            string s = "";
            foreach (string item in l)
            {
                string ss = item.Trim();
                ss = ss.Replace("\"", "");
                if (ss.Length > 0)
                {
                    s += ss + "\r\n";
                }
            }
            return s;
        }

        public void Validate()
        {
          
        }

        /// <summary>
        /// A missing key or value, a non-string value (the as cast yields null) or any registry
        /// error all return defValue.
        /// </summary>
        public static string GetSettings(string name, string defValue)
        {
            string retVal = defValue;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRYKEY))
                {
                    if (key != null)
                    {
                        object result = key.GetValue(name);
                        if (result != null)
                        {
                            retVal = result as string;
                        }
                    }
                }
            }
            catch
            {
            }
            if (retVal == null) retVal = defValue;
            return retVal;
        }

        public static void SaveSetting(string name, string value)
        {
            try
            {
                // CreateSubKey opens the key or creates it on first save; values are written as
                // strings and errors are silently dropped.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REGISTRYKEY))
                {
                    if (key != null)
                    {
                        key.SetValue(name, value, RegistryValueKind.String);
                    }
                }
            }
            catch
            {
            }
        }

        public static string BoolToString(bool v)
        {
            return (v ? "1" : "0");
        }

        /// <summary>
        /// Only "1" is true; null or empty gives defValue and any other text, such as "true", gives
        /// false.
        /// </summary>
        public static bool StringToBool(string s, bool defValue)
        {

            if (string.IsNullOrEmpty(s)) return defValue;
            return s == "1";
        }

        public static string IntToString(int v)
        {
            return v.ToString();
        }

        /// <summary>
        /// Returns defValue when TryParse fails, as for "", "abc" or a number beyond the int range.
        /// </summary>
        public static int StringToInt(string s, int defValue)
        {
            int result = 0;
            if (Int32.TryParse(s, out result))
            {
                return result;
            }
            return defValue;

        }

    }
}
