using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

//This class is used as a singleton for storing the selected language, 
//	and get the tables according to the localization language and text key in that table
public class LocalizationManager : ScriptableObject
{
	public SystemLanguage defaultLanguage = SystemLanguage.English;
	public string PathOnResources = "Localization/";
	public string TextFileName = "texts";
	public string TextFileSplitter = ",";

	private static int currentLanguageIndex;
	private static Hashtable textTable;
	private static string currentLanguage = null;
	private static LocalizationManager m_instance;
	private static Dictionary<string, int> cp = null;
	
	//Event thrown when we force language load
	public delegate void LanguageChangedHandler();
	public event LanguageChangedHandler onLanguageChanged;
	
	//This class will work as a singleton
	public static LocalizationManager getInstance()
	{
		if(m_instance == null)
		{
			m_instance = ScriptableObject.CreateInstance<LocalizationManager>();
			m_instance.LoadLanguage(Application.systemLanguage.ToString().ToLower());
		}
		return m_instance;
	}
	
	//Load the specified language into memory
	public bool LoadLanguage(SystemLanguage language)
	{
		bool loadresult = false;
		string newLanguage = Enum.GetName(typeof(SystemLanguage), language);

		//Not load language if is currently loaded
		if(currentLanguage != newLanguage || !hasLanguageLoaded())
		{
			currentLanguage = newLanguage;

			/*
			 * Load localized text file from resources
			 */
			string filePath = this.PathOnResources + this.TextFileName;
			TextAsset textAsset = (TextAsset)Resources.Load(filePath, typeof(TextAsset));
			if(textAsset == null)
			{
				Debug.LogError("LocalizationManager.LoadLanguage("+currentLanguage+"): "+filePath+" file not found");
				return loadresult;
			}
			
			#if UNITY_EDITOR
			Debug.Log("LocalizationManager.LoadLanguage("+currentLanguage+"): '"+filePath+"'");
			#endif
			
			/*
			 * Parsing localized text file
			 */
			if(textTable == null)
				textTable = new Hashtable();
			
			textTable.Clear();
			StringReader reader = new StringReader(textAsset.text);
			string line;
			bool isLanguageFound = false;
			
			//The first line get the languages to parse
			if((line = reader.ReadLine()) != null)
			{
				string[] lineSplits = line.Split(TextFileSplitter.ToCharArray());
				currentLanguageIndex = 0;
				for(int i=0; i<lineSplits.Length; i++)
				{
					//Check if language exist in localization file
					if(lineSplits[i] == currentLanguage.ToUpper())
					{
						isLanguageFound = true;
						break;
					}
					currentLanguageIndex++;
				}
			}
			
			if(isLanguageFound)
			{
				//Read all keys to load the language into the class
				while(true)
				{
					string lineRead = reader.ReadLine();
					if(lineRead != null)
					{
						//First, we replace the commas when we found two quotes (from : "one quotes", "and the other")
						lineRead = replaceCommasWhenQuotes(lineRead);
						//Then, we split with the comma character the two parts of a line
						string[] lineSplits = lineRead.Split(TextFileSplitter.ToCharArray());
						//And finaly, fotr each part we replace the escaped chars
						for (int i = 0; i < lineSplits.Length; i++) 
						{
							lineSplits[i] = cleanSafeChars(lineSplits[i]);
							lineSplits[i] = cleanQuotes(lineSplits[i]);
						}
						
						string key = lineSplits[0];
						if(!String.IsNullOrEmpty(key))
						{
							if(textTable.ContainsKey(key))
							{
								Debug.LogError("LocalizationManager.LoadLanguage("+newLanguage+"): Duplicated key '"+key+"' on language: "+currentLanguage.ToUpper());
								continue;					
							}
							
							//If exists in this line the value for our language we put this value with the key
							if(lineSplits.Length>currentLanguageIndex)
							{
								string value = lineSplits[currentLanguageIndex];
								textTable.Add(key, value);
							}
							else
								Debug.LogError(lineSplits[0] + " key in " + textAsset.name + " has empty value in the selected language" + currentLanguage);
						}
					}
					//We stop when the file is totally read
					else
					{
						loadresult = true;
						break;
					}
				}
				if(onLanguageChanged != null)
					onLanguageChanged();
			}
			reader.Close();
			textAsset = null;
			return loadresult;
		}
		return loadresult;
	}
	
	
	//Language displays are encoded into .csv files. 
	//Each language is a label, ej: English
	//JP is for japanise
	//Each system language is separed with a comman and contains a tag at first columns identifying first the name of the key
	//and after each language value;
	public bool LoadLanguage(string _language)
	{
		return LoadLanguage(ToSystemLanguage(_language));
	}
	
	//spanish spa
	//english eng
	public SystemLanguage ToSystemLanguage(string _language)
	{
		_language = _language.ToLower(); //language should be all lower letters
		switch (_language) {
		case "es":
		case "spanish":
			return SystemLanguage.Spanish;
			
		case "en":
		case "english":
			return SystemLanguage.English;
			
		case "fr":
		case "french":
			return SystemLanguage.French;;
			
		case "de":
		case "german":
			return SystemLanguage.German;
			
		case "ch":
		case "chinese":
			return SystemLanguage.Chinese;
			
		case "jp":
		case "japanese":
			return SystemLanguage.Japanese;
			
		case "it":
		case "italian":
			return SystemLanguage.Italian;
			
		default:
			return SystemLanguage.English;
		}
	}
	
	public string NormalizeLanguage(string _language)
	{
		return ToSystemLanguage(_language).ToString();
	}
	
	public bool hasLanguageLoaded()
	{
		if(textTable != null && textTable.Count > 0)
			return true;
		
		return false;
	}
	
	public string getLanguageLoaded()
	{
		return currentLanguage;
	}
	
	//Get text value by key from textTable according to the selected language and de text key in that table
	//	@param key Text key from table
	//	@return Localized text
	public string GetText(string key)
	{
		if(hasLanguageLoaded())
		{
			if(textTable.ContainsKey(key)) 
			{
				string value = (string)textTable[key];
				if (value==String.Empty)
				{
					return key;
				}
				else
				{
					return value;
				}
			} 
			else 
			{
				return key;
			}
		}
		else
			return String.Empty;
	}
	
	//Get text value by key from textTable according to the selected language and de text key in that table
	//	@param key Text key from table
	//	@param tagToReplace Tag to replace in localized text
	//	@param newText New text to your tag
	//	@return Localized text
	public string GetText(string key, string tagToReplace, string newText)
	{
		//Get localized text
		string text = GetText (key);
		
		//Replace desired tag
		if(!String.IsNullOrEmpty(text))
			text = replaceTextTag(text, tagToReplace, newText);
		
		return text;
	}
	
	//Get text value with multiple tags replaced with data
	public string GetText(string key, string[] tagsToReplace, string[] newTexts)
	{
		//Get localized text
		string text = GetText (key);
		
		//Replace desired tag
		if(!String.IsNullOrEmpty(text))
		{
			for (int i = 0; i < tagsToReplace.Length; i++) 
			{
				text = replaceTextTag(text, tagsToReplace[i], newTexts[i]);
			}
		}
		
		return text;
	}
	
	//Get number of lines of a localized text by key
	//	@param key Localized text key
	//	@return Number of lines of a localized text
	public int GetTextLines(string key)
	{
		if(textTable != null)
		{
			if(textTable.ContainsKey(key))
			{
				string text = (string)textTable[key];
				string[] textLines = text.Split("|"[0]);
				return textLines.Length;
			}
			else return 0;
		}
		else return 0;
	}
	
	//Replace a tag in a localized text with the data passed
	//	@param _text Text with tag
	//	@param _tag One only tag
	//	@param _newText New data for tag
	//	@return Text with data in tag
	private string replaceTextTag(string _text, string _tag, string _newText)
	{
		string returnText = _text;
		if(returnText.Contains(_tag))
		{
			returnText = returnText.Replace(_tag, _newText);
		}
		else Debug.LogError("LocalizationManager.replaceTextTag("+_text+", "+_tag+", "+_newText+"): Text not contain tag '"+_tag+"'");
		
		return returnText;
	}
	
	private string replaceCommasWhenQuotes(string _str)
	{
		if(!_str.Contains("\""))
			return _str;
		bool quoted = false;
		for (int i = 0; i < _str.Length; i++) 
		{
			if(_str[i].Equals('"') && !quoted)
				quoted = true;
			else if(_str[i].Equals('"') && quoted)
				quoted = false;
			else if(_str[i].Equals(TextFileSplitter[0]) && quoted)
			{
				_str = ReplaceAt(_str, i, '\u0001');
			}
		}
		return _str;
	}
	
	private string cleanSafeChars(string _str)
	{
		return _str.Replace('\u0001', TextFileSplitter[0]);
	}
	
	private string cleanQuotes(string _str)
	{
		return _str.Replace("\"", String.Empty);
	}
	
	public string ReplaceAt(string input, int index, char newChar)
	{
		StringBuilder strb = new StringBuilder(input);
		strb[index] = newChar;
		return strb.ToString();
	}
}
