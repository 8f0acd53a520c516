using System;
using System.Collections.Generic;
using DebugUtility;


/// <summary>
/// Port of Ngui Localization + added methods to retrieve languages names and localized strings
/// https://github.com/thinksquirrel/NguiLocalization/blob/master/Scripts/Localization.cs
/// </summary>
public static class CSVReader 
{
	/// <summary>
	/// Language column headers, the header row minus its first cell.
	/// </summary>
	static string[] mLanguages = null;
	static Dictionary<string, string[]> languageDic = new Dictionary<string, string[]>();
	
	/// <summary>
	/// Reloads and refills the shared dictionary on every call; the returned instance is the same
	/// one each time.
	/// </summary>
	public static Dictionary<string, string[]> GetLanguagesDictionary(string fileName) {
		LoadDictionary(fileName);
		return languageDic;	
	}
	
	static void LoadDictionary(string value)
	{
		// Loads the resource with the passed name.
		UnityEngine.TextAsset asset = UnityEngine.Resources.Load(value, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
		LoadCSV(asset);
	}

	/// <summary>
	/// Load the specified CSV file.
	/// </summary>
	static public bool LoadCSV (UnityEngine.TextAsset asset) {
		SNSByteReader reader = new SNSByteReader(asset);
		BetterList<string> newLanguages = reader.ReadCSV();
		
		// A header needs the key column plus at least one language.
		if (newLanguages.size < 2) return false;

		// The first cell is overwritten, so the check below cannot fail.
		newLanguages[0] = "KEY";
		if (!string.Equals(newLanguages[0], "KEY")) {
			Debug.LogError("Invalid localization CSV file. The first value is expected to be 'KEY', followed by language columns.\n" +
							"Instead found '" + newLanguages[0] + "'", asset);
			return false;
		}


		mLanguages = new string[newLanguages.size - 1];
		for (int i = 0; i < mLanguages.Length; ++i) mLanguages[i] = newLanguages[i + 1];
	
		// Cleared before parsing so a reload does not hit duplicate keys.
		languageDic.Clear();
		// Parse the csv file into a dictionary
		while(newLanguages != null) { 
			// The header row itself is added too, under "KEY".
			AddCSV (newLanguages);
			newLanguages = reader.ReadCSV();
		}
		return true;
	}

	static void AddCSV (BetterList<string> values) {
		// Rows with only a key and no translations are skipped.
		if (values.size < 2) return;
		
		var val = new string[values.size - 1];
		for (int i = 1; i < values.size; ++i) val[i - 1] = values[i];
		
		// If this fails, the file was not properly exported as UTF8 without a Latin option.
		try {
			// Add throws on a duplicate key; the first row wins and the later one is only logged.
			languageDic.Add(values[0], val);
		} 
		catch(Exception e) {
			Debug.LogError("Unable to add '" + values[0] + "' to the Localization dictionary.\n" + e.Message);
		}
	}
}
