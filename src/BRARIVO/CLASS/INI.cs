using System.IO;
using System.Text;

namespace BRARIVO.CLASS
{
    /// <summary>
    /// Reads values from an INI file, read with Encoding.Default like the project's other text.
    /// </summary>
    class INI
    {
        private readonly string path;

        public INI(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Returns the trimmed value after "key=" in [section], or "" where the section or key is
        /// missing.
        /// </summary>
        public string GetIniValue(string section, string key)
        {
            bool inSection = false;
            foreach (string line in File.ReadAllLines(path, Encoding.Default))
            {
                string text = line.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    inSection = text.Substring(1, text.Length - 2).Trim() == section;
                    continue;
                }
                int eq = text.IndexOf('=');
                if (inSection && eq > 0 && text.Substring(0, eq).Trim() == key)
                {
                    return text.Substring(eq + 1).Trim();
                }
            }
            return "";
        }
    }
}
