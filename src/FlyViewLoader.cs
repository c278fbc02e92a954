/*
 * Injects the add-in's scripts into a loaded Internet Explorer page. Load skips pages with a short
 * extension other than .aspx and loads Config. It stops if the marker script is already present,
 * and injects only when a page script declares _spPageContextInfo or L_Menu_BaseUrl and ieEnabled
 * is set. InjectScripts appends the marker, then each manifest jsfiles item, then the add-in
 * script with its image and config tokens filled in. File text comes through OpenFileStream, from
 * a disk folder or embedded resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mshtml;
using System.Xml.Linq;
using System.Reflection;
using System.IO;

namespace AlteLix.FlyView
{
    public class FlyViewLoader
    {
        public Config config = new Config();

        public FlyViewLoader()
        {
            try
            {
            }
            catch
            {
            }
        }

        public void Load(HTMLDocument doc)
        {
            Log.Print("Enter Load()");
            try
            {
                string path = doc.location.pathname;
                Log.Print("path=" + path);

                // GetExtension keeps the dot, so within 5 characters only ".aspx" passes:
                // "/a/b.js" returns, while "/a/b.aspx", "/a/" (no extension) and "/a/b.backup" (7
                // characters) continue.
                string extension = System.IO.Path.GetExtension(path);
                if (!string.IsNullOrEmpty(extension) && extension.Length <= 5)
                {
                    if (!extension.ToLower().EndsWith(".aspx"))
                    {
                        return;
                    }
                }
                
                Log.Print("***Loading config...");
                config.Load();
                config.Validate();

                // check if already injected?
                var scripts = doc.getElementsByTagName("script");
                // Marker text inside any existing script means an earlier Load already injected
                // into this document, so the page is left as it is.
                foreach (IHTMLElement el in scripts)
                {
                    string outerHtml = el.outerHTML;
                    int index = outerHtml.IndexOf(m_markerScript);
                    if (index > 0)
                    {
                        return;
                    }
                }

                // check if this is a sharepoint page. 
                foreach (IHTMLElement el in scripts)
                {
                    string outerHtml = el.outerHTML;
                    int index = outerHtml.IndexOf("var _spPageContextInfo");
                    int index2 = outerHtml.IndexOf("var L_Menu_BaseUrl");
                    // The first script with either declaration decides; break keeps injection to
                    // one pass even if several scripts match.
                    if (index > 0 || index2 > 0)
                    {
                        if (!config.ieEnabled)
                        {
                            return;
                        }

                        InjectScripts(doc);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step are logged and not rethrown, leaving whatever was
                // already injected in the page.
                Log.Print(string.Format("ERROR: {0}\n{1}\n\n", ex.Message, ex.StackTrace));
            }
        }

        private void InjectScripts(HTMLDocument doc)
        {
            Log.Print("***Start injection...");

            // The marker goes in first so a later Load on the same document finds it even if a
            // following script fails.
            AddScript(doc, null, m_markerScript);

            Log.Print("***Injecting JS...");
       
            foreach (XElement item in config.m_manifest.Element("jsfiles").Elements("item"))
            {
                AddScript(doc, item.Value, null);
            }

            Log.Print("***Loading Addin...");
            string addin = GetAddinFile();

            Log.Print("***Injecting Addin...");
            AddScript(doc, null, addin);

            Log.Print("***DONE");
        }

        /// <summary>
        /// Splits on "{{type:" and keeps each piece up to the first "}}", skipping part 0, the text
        /// before any token. For "x{{config:a}}y{{config:b}}" the parts are "x", "a}}y", "b}}",
        /// giving "a" and "b"; an unclosed token yields the rest of the text.
        /// </summary>
        public static string[] GetTokens(string text, string tokenType)
        {
            List<string> sl = new List<string>();
            string[] parts = text.Split(new string[] { "{{" + tokenType + ":" }, System.StringSplitOptions.None);
            for (int i = 1; i < parts.Length; i++)
            {
                string[] p = parts[i].Split(new string[] { "}}" }, 2, StringSplitOptions.None);
                sl.Add(p[0]);
            }

            return sl.ToArray();
        }

        /// <summary>
        /// Rebuilds the exact token text GetTokens parsed, so ("a", "config") gives "{{config:a}}"
        /// for Replace to target.
        /// </summary>
        public static string CreateToken(string name, string tokenType)
        {
            return "{{" + tokenType + ":" + name + "}}";
        }

        public string GetAddinFile()
        {
            string addin = GetResourceTextFile(config.m_manifest.Element("addin").Value);

            // Image tokens are resolved before config tokens, so text inserted from settings is
            // never scanned for image tokens.
            string[] imageTokens = GetTokens(addin, "image");
            foreach (var image in imageTokens)
            {
                addin = ReplaceImage(addin, image);
            }

            // replace config tokens
            string[] configTokens = GetTokens(addin, "config");
            foreach (var configToken in configTokens)
            {
                string value = "";
                // A token with no matching setting is replaced by an empty string.
                if (config.m_values.ContainsKey(configToken))
                {
                    value = config.m_values[configToken];
                    if (value == null) value = "";
                    // Backslashes, quotes and line breaks are escaped so the value can sit inside a
                    // JavaScript string literal.
                    value = value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n").Trim();
                }
                // Replace swaps every occurrence, so a token listed twice is fully handled on its
                // first pass.
                addin = addin.Replace(CreateToken(configToken, "config"), value);
            }

            return addin;
        }

        private string MultiLineToJSString(string s)
        {
            s = s.Replace("\n", "\\n").Replace("\r", "\\r").Replace("\"", "");
            return s;
        }

        private void AddScript(HTMLDocument doc, string src, string js)
        {
            try
            {
                if (!string.IsNullOrEmpty(src))
                {
                    js = GetResourceTextFile(src);
                }

                IHTMLScriptElement scriptObject = (IHTMLScriptElement)doc.createElement("script");
                scriptObject.text = js;
                // Errors are logged and swallowed here, so InjectScripts moves on to the next
                // script.
                doc.appendChild((IHTMLDOMNode)scriptObject);
            }
            catch(Exception ex)
            {
                Log.Print(string.Format("ERROR: {0}", ex.Message));
            }
        }

        private void AddCss(HTMLDocument doc, string src, string css)
        {
            try
            {
                if (!string.IsNullOrEmpty(src))
                {
                    css = GetResourceTextFile(src);
                }
                
                IHTMLStyleSheet styleSheet;
                IHTMLStyleElement styleElement = (IHTMLStyleElement)doc.createElement("style");
                doc.appendChild((mshtml.IHTMLDOMNode)styleElement);
                (styleElement as IHTMLElement).setAttribute("type", "text/css", 1);
                styleSheet = styleElement.styleSheet;
                styleSheet.cssText = css;
            }
            catch (Exception ex)
            {
                Log.Print(string.Format("ERROR: {0}", ex.Message));
            }
        }

        /// <summary>
        /// ieUseExternalFiles selects the folder named by iePathToExternalFiles; otherwise
        /// GetManifestResourceStream returns null when no such resource exists.
        /// </summary>
        public static Stream OpenFileStream(string fileName, Config config)
        {
            if (config.ieUseExternalFiles)
            {
                return File.OpenRead(Path.Combine(config.iePathToExternalFiles, fileName));
            }
            else
            {
                // Embedded resource names use dots for folders, so "img/a.png" becomes
                // "AlteLix.FlyView.flyview.img.a.png".
                string resourceName = "AlteLix.FlyView.flyview." + fileName.Replace("/", ".");
                var assm = Assembly.GetExecutingAssembly();
                return assm.GetManifestResourceStream(resourceName);
            }
        }

        private string GetResourceTextFile(string fileName)
        {
            using (Stream stream = OpenFileStream(fileName, config))
            {
                using (var tr = new StreamReader(stream))
                {
                    return tr.ReadToEnd();
                }
            }
        }

        private string CreateBase64Image(string imagePath)
        {
            // The MIME subtype is the text after the last dot, lowercased: "img/Logo.PNG" gives
            // "data:image/png;base64,..."; the file is opened with the original path.
            string[] tokens = imagePath.ToLower().Split('.');
            string ext = tokens[tokens.Length - 1];

            using (Stream stream = OpenFileStream(imagePath, config))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    stream.CopyTo(ms);

                    return "data:image/" + ext + ";base64," + Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        private string ReplaceImage(string addin, string imagePath)
        {
            // If reading or encoding the image fails, the token stays in the text unchanged.
            if (addin.Contains(imagePath))
            {
                try
                {
                    string base64Image = CreateBase64Image(imagePath);
                    return addin.Replace(CreateToken(imagePath, "image"), base64Image);
                }
                catch{
                }
            }
            return addin;
        }

        /// <summary>
        /// JavaScript declaration appended to pages, and the text Load searches for to detect an
        /// earlier injection.
        /// </summary>
        private static string m_markerScript = "var AltelixFlyViewForSharePoint=1;";
    }
}
