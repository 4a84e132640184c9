// Stand-in for SmartLocalization's LanguageManager (not served here): loads the texts of a language from the game's
// Localization folder ("key=text" lines), the root (Korean) file where a language has none, and raises
// OnChangeLanguage.
using System.IO;
using System.Collections.Generic;

namespace SmartLocalization
{
    public class LanguageManager
    {
        public Dictionary<string, string> RawTextDatabase = new Dictionary<string, string>();
        public string CurrentlyLoadedLanguage;
        public event System.Action<LanguageManager> OnChangeLanguage;

        public void ChangeLanguage(string language)
        {
            string folder = Path.Combine(System.AppContext.BaseDirectory, "Localization");
            string file = Path.Combine(folder, language + ".txt");
            RawTextDatabase.Clear();
            foreach (string line in File.ReadAllLines(File.Exists(file) ? file : Path.Combine(folder, "root.txt")))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    RawTextDatabase[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
            CurrentlyLoadedLanguage = language;
            if (OnChangeLanguage != null)
            {
                OnChangeLanguage(this);
            }
        }
    }
}
