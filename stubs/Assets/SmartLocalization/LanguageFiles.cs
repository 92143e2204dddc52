// Replacement for Smart Localization's editor side, which in Unity manages the language files. Here
// it names where the language files that ship with the game are found: one plain text file per
// language, Languages/<code>.txt next to the running program, lines KEY=Text.
using System;
using System.IO;

namespace SmartLocalization.Editor {
	internal static class LanguageFiles {
		/// <summary>
		/// The path of the file for languageCode, e.g. Languages/en.txt under the program's folder.
		/// </summary>
		internal static string PathOf (string languageCode) {
			return Path.Combine(AppContext.BaseDirectory, "Languages", languageCode + ".txt");
		}
	}
}
