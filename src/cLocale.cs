using System;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using Debug = DebugUtility.Debug;

public class cLocale : Singleton<cLocale> {

    protected cLocale() {
    }

    private Dictionary <string, string[]> languageDict = new Dictionary<string, string[]>();
    public const int defaultLang = 10;
    public const int defaultLangIndex= 0;
    public string userLanguage;//eg. lang_english
    public int selectedLang;
    public int selectedLangColumn;
    public int selectedLangFontSizeColumn;

    public void Initialize() {
        languageDict = CSVReader.GetLanguagesDictionary("Localization");

        selectedLang = Singleton<cPlayerPrefs>.Instance.Language;

        // Runs before SelectLanguage, so userLanguage comes from the saved preference; ids other
        // than 10, 6 and 14 leave userLanguage unchanged.
        SetServerLanguage();
        SelectLanguage(selectedLang);
    }

    public void SetCurrentLanguage(int currentLang) {

		if (selectedLang == 0) {
			selectedLang = defaultLang;
        }

        // Overwrites any default set above, so selectedLang always ends up equal to currentLang;
        // currentLang must be a valid index into gLocale.LANG_COLUMNS.
        selectedLang = currentLang;
        selectedLangColumn = gLocale.LANG_COLUMNS[selectedLang];
        // Each language uses two adjacent columns: text, then a font scale, e.g. text column 3
        // gives scale column 4.
        selectedLangFontSizeColumn = selectedLangColumn + 1;//we add 1 to get the fontsize column number
    }

    public void SetServerLanguage() {
        //Set user language
        switch (selectedLang) {
            case gLocale.LANG_ENGLISH:
                userLanguage = "lang_english";
                break;
            case gLocale.LANG_CHINESE:
                userLanguage = "lang_chinese";
                break;
            case gLocale.LANG_FRENCH:
                userLanguage = "lang_french";
                break;
            default:
                break;
        }
    }

    public void SelectLanguage(int selectedLang) {
        Singleton<cPlayerPrefs>.Instance.Language = selectedLang;
        // The language id is cast straight to SystemLanguage, so saved ids must use the same
        // numbering as Unity's SystemLanguage for voice lookup to match.
        MasterAudio.DynamicLanguage = (SystemLanguage)selectedLang;
        SetCurrentLanguage(selectedLang);
        SwitchFont(selectedLang);
    }

    public void SetLocalTexture(string key, UITexture textureToLocalise, bool autoAdjustSize = true) {
        // The texture name key is the key plus the language's name, e.g. "KEY_LOGO" with
        // language 6 becomes "KEY_LOGOChinese".
        string imgResource = key + (SystemLanguage)Singleton<cPlayerPrefs>.Instance.Language;
        // A name missing from textureNames throws here before the fallback image is tried.
        Texture tex = Resources.Load(gLocaleImages.textureNames[imgResource]) as Texture;

        if (tex == null) {
            tex = Resources.Load(gLocaleImages.textureNames["KEY_IMG_NOT_FOUND"]) as Texture;
        }

        textureToLocalise.mainTexture = tex;

        if (autoAdjustSize) {
            textureToLocalise.MakePixelPerfect();//to keep the size of the texture proper
        }
    }

    /// <summary>
    /// Always use this function to set between languages.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="lbl">Lbl.</param>
    public void SetLabelString(string key, UILabel lbl) {
        if (lbl == null) {
            Debug.LogError("You have passed label as null to cLocale \n Key: " + key);
            return;
        }

        //if it is not a dash "-"
        if (languageDict[key][selectedLangColumn] != "-") {
            lbl.text = languageDict[key][selectedLangColumn];
        } else {
            lbl.text = languageDict[key][0];
        }

        // A scale of 0 keeps the label's current scale; any other value resets it and then
        // multiplies, so repeated calls do not compound.
        if (float.Parse(languageDict[key][selectedLangFontSizeColumn]) != 0) {
            lbl.transform.localScale = Vector3.one;
            lbl.transform.localScale *= float.Parse(languageDict[key][selectedLangFontSizeColumn]);
        }

    }


    public string GetString(string key){
		try {
			if (languageDict [key] [selectedLangColumn] != "-") {
				return languageDict [key] [selectedLangColumn];
			} else {
				return languageDict [key] [0];
			}
		}
		catch(KeyNotFoundException) {
			Debug.LogError("Could not find key " + key + " in cLocal.GetString(string key)");
			return "Translation not found.";
		}
    }
	
	/// <summary>
	/// Do not use this method for getting static strings. Rather use GetString(string key) & pass in the key to the text you want. 
	/// This method provides support for translation of any text pulled from the server which needs to be dynamically translated. 
	/// </summary>
	/// <returns>The localized dynamic string.</returns>
	/// <param name="multiLingialDictionary">Multi lingial dictionary.</param>
	/// <param name="dynamicString">Dynamic string.</param>
	public string GetLocalizedDynamicString(Dictionary<string, object> multiLingialDictionary, string dynamicString) {
		//we will either pass in a string or a dictionary data structure having a multilingual KVP
		if (dynamicString == null || (multiLingialDictionary == null && selectedLang != defaultLang)) {
			return "no value"; 
		}
		
		//If English, we always return the dynamicString deole the multiLingialdictionary will always return null
		if (selectedLang == defaultLang) {
	    	return dynamicString; 
		}
		
		//For all other languages, we get the multiple language strings as KVPs in as dictionary
        if (selectedLang == gLocale.LANG_CHINESE) {
            // Throws if the dictionary holds no "lang_chinese" entry.
            return  multiLingialDictionary["lang_chinese"].ToString(); 
        }

		// Languages other than the default and Chinese have no dynamic translation.
		return "no value";
	}
	

	public string GetStringWithFormat(string key, Dictionary<string, string> fmtDataDictionary){
		string fmtStr = GetString (key);
		
		foreach (KeyValuePair<string, string> kvp in fmtDataDictionary) {
			// Placeholders are replaced in dictionary order, so a value holding another
			// placeholder may be replaced again.
			fmtStr = fmtStr.Replace(kvp.Key, kvp.Value);
		}
		
		return fmtStr;
	}

	private void SwitchFont (int lang) {
        if (refFont == null) {
            // The reference font is loaded once and then reused; labels bound to it follow its
            // replacement.
            refFont = Resources.Load<UIFont>("Fonts/RefFont");
        }

		switch (lang) {
			case gLocale.LANG_ENGLISH:
				refFont.replacement = Resources.Load<UIFont>("Fonts/English Font");
                refFont.material = Resources.Load<Material>("Fonts/English Font");
                break;
			case gLocale.LANG_CHINESE:
				refFont.replacement = Resources.Load<UIFont>("Fonts/Chinese Font");
                break;
			case gLocale.LANG_FRENCH:
				break;
		} 
	}
	
	private UIFont refFont;

}
