using System.Collections.Generic;
using UnityEngine;

/**
 * @brief Texts of the selected language from Resources/Texts/<language>.txt (KEY=text lines), English where a text is missing
 *
 */
public class parser
{
	static string[] sLanguageFiles = { "", "fi", "en", "fi_sv", "ru", "da", "et", "sv", "no", "pl", "de", "es", "zh", "nl", "ja", "fr" };
	static Dictionary<int, Dictionary<string, string>> Texts = new Dictionary<int, Dictionary<string, string>>();

	static Dictionary<string, string> LanguageTexts(int iLanguage)
	{
		Dictionary<string, string> dTexts;
		if (Texts.TryGetValue(iLanguage, out dTexts))
		{
			return dTexts;
		}
		dTexts = new Dictionary<string, string>();
		TextAsset txtFile = (iLanguage > 0 && iLanguage < sLanguageFiles.Length) ? Resources.Load("Texts/" + sLanguageFiles[iLanguage], typeof(TextAsset)) as TextAsset : null;
		if (null != txtFile)
		{
			foreach (string sLine in txtFile.text.Split('\n'))
			{
				int iPos = sLine.IndexOf('=');
				if (iPos > 0)
				{
					dTexts[sLine.Substring(0, iPos)] = sLine.Substring(iPos + 1).TrimEnd('\r');
				}
			}
		}
		Texts[iLanguage] = dTexts;
		return dTexts;
	}

	public static string Txt(string sKey)
	{
		string sText;
		if (LanguageTexts(globals.iSettingsLanguage).TryGetValue(sKey, out sText) || LanguageTexts(2).TryGetValue(sKey, out sText))
		{
			return sText;
		}
		return sKey;
	}
}
