// Replacement for Smart Localization's LanguageManager: the singleton that loads one language and
// gives its texts by key. The texts come from the plain language files that ship with the game
// (see SmartLocalization.Editor.LanguageFiles); English ("en") is loaded when the manager is made,
// without raising OnChangeLanguage, and stays until another is chosen.
using System.Collections.Generic;
using System.IO;
using System.Text;
using SmartLocalization.Editor;
using UnityEngine;

namespace SmartLocalization {
	/// <summary>
	/// Holds the texts of the current language. Instance makes its own GameObject when none exists.
	/// </summary>
	public class LanguageManager : MonoBehaviour {
		private const string DefaultLanguage = "en";

		private static LanguageManager instance;
		private static bool dontDestroyOnLoad;

		private string loadedLanguage;
		private Dictionary<string, string> textValues;

		/// <summary>
		/// Raised each time a language has been loaded.
		/// </summary>
		public event ChangeLanguageEventHandler OnChangeLanguage;

		/// <summary>
		/// The code of the language loaded now.
		/// </summary>
		public string LoadedLanguage {
			get { return loadedLanguage; }
		}

		public static LanguageManager Instance {
			get {
				if (instance == null) {
					GameObject go = new GameObject("LanguageManager");
					instance = go.AddComponent<LanguageManager>();
					if (dontDestroyOnLoad) {
						DontDestroyOnLoad(go);
					}
				}
				return instance;
			}
		}

		/// <summary>
		/// Keeps the manager across scene loads, the one that exists now and any made later.
		/// </summary>
		public static void SetDontDestroyOnLoad () {
			dontDestroyOnLoad = true;
			if (instance != null) {
				DontDestroyOnLoad(instance.gameObject);
			}
		}

		private void Awake () {
			// A second manager (one placed in a scene that is loaded again) gives way to the first.
			if (instance != null && instance != this) {
				Destroy(gameObject);
				return;
			}
			instance = this;
			if (dontDestroyOnLoad) {
				DontDestroyOnLoad(gameObject);
			}
			textValues = ReadLanguageFile(LanguageFiles.PathOf(DefaultLanguage));
			loadedLanguage = DefaultLanguage;
		}

		/// <summary>
		/// Loads the texts of languageCode (e.g. "en", "sv", "zh-CHS"). A code with no language file
		/// is refused with an error and the current language stays.
		/// </summary>
		public void ChangeLanguage (string languageCode) {
			string path = LanguageFiles.PathOf(languageCode);
			if (!File.Exists(path)) {
				Debug.LogError("LanguageManager: the language " + languageCode + " is not available (no file " + path + ")");
				return;
			}
			textValues = ReadLanguageFile(path);
			loadedLanguage = languageCode;
			if (OnChangeLanguage != null) {
				OnChangeLanguage(this);
			}
		}

		/// <summary>
		/// The text for key in the current language, or null (with an error) for an unknown key.
		/// </summary>
		public string GetTextValue (string key) {
			string value;
			if (textValues.TryGetValue(key, out value)) {
				return value;
			}
			Debug.LogError("LanguageManager: invalid key " + key + " for language " + loadedLanguage);
			return null;
		}

		/// <summary>
		/// Reads lines KEY=Text: the key is what stands before the first '=', the text all after it.
		/// Lines with no key before an '=' are skipped.
		/// </summary>
		private static Dictionary<string, string> ReadLanguageFile (string path) {
			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
				int separator = line.IndexOf('=');
				if (separator <= 0) {
					continue;
				}
				values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
			}
			return values;
		}
	}
}
