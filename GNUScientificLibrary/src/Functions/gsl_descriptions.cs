/*
 * Loads a key-to-text table from a JSON resource embedded in the assembly, choosing the file by
 * the three-letter language code in the saved application settings. It falls back to the ENG file,
 * then to an empty table. get returns a key's text, or the cached "no_description" text for
 * unknown keys.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TinyJson;
using SMath.Manager;

namespace GNUScientificLibrary.Functions {
    public class gsl_descriptions {
        private static string _no_description;
        /// <summary>
        /// Filled once by the static initializer, before the class is first used.
        /// </summary>
        private static Dictionary<string, string> items = _initializer();
        private static Dictionary<string,string> _initializer(){
            string name = null;
            System.IO.Stream s = null;
            string currentLanguage = "ENG";
            var result = new Dictionary<string,string>();
            SessionOptions settings = null;
            new AppSettings();
            AppSettings.Load(out settings);
            var assembly = Assembly.GetExecutingAssembly();
            var res = assembly.GetManifestResourceNames();
            currentLanguage = settings.Lang3Letter;
            // For example, a Lang3Letter of "DEU" gives "descriptions.DEU.json"; if no such
            // resource exists, the ENG file below is tried.
            name = string.Format("descriptions.{0}.json", currentLanguage);
            if (res.Contains(name))
            {
                s = assembly.GetManifestResourceStream(name);
                if (s == null)
                    return new Dictionary<string, string>();
                using var sReader = new StreamReader(s);
                var json = sReader.ReadToEnd();
                result = JSONParser.FromJson<Dictionary<string, string>>(json);
                return result;
            }

            name = "descriptions.ENG.json";
            if (res.Contains(name))
            {
                s = assembly.GetManifestResourceStream(name);
                if(s == null)
                    return new Dictionary<string, string>();
                using var sReader = new StreamReader(s);
                var json = sReader.ReadToEnd();
                result = JSONParser.FromJson<Dictionary<string, string>>(json);
                return result;
            }
            return new Dictionary<string, string>();
        }

        public static string get(string key)
        {
            if (_no_description == null)
            {
                // Cached on the first call and never recomputed, so if the table was still empty
                // at this point the fallback stays "" even after the reload below succeeds.
                _no_description = items.ContainsKey("no_description") ? items["no_description"] : "";
            }
            // While the table is empty, every call retries the full settings and resource load.
            if (items.Count == 0)
                items = _initializer();
            string tResult = "";
            if (items.ContainsKey(key)){
                tResult = items[key];
            }else{
                tResult = _no_description;
            }
            return tResult;
        }
    }
}
