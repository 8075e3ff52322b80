/*
 * Parses the assigned XML at Awake into Translator.index. Each child of the document's last node
 * is an entry keyed by its first attribute. Each of that entry's children carries a locale in its
 * first attribute, which is mapped to a Language name and stored at that enum's position.
 * Languages an entry lacks stay null, and Translator then falls back to the raw key. GetFont swaps
 * fonts only for Chinese, using the static copy of the alternates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class TranslatorIndex : MonoBehaviour {
	
	public TextAsset xml;
	
	public FontReplacement[] alternates;
	
	private static FontReplacement[] _alternates;
	
	private Dictionary<string, string> localeToLanguage = new Dictionary<string, string>();
	
	private void Awake(){
		localeToLanguage.Add("en-US", "english");
		localeToLanguage.Add("fr-FR", "french");
		localeToLanguage.Add("de-DE", "german");
		localeToLanguage.Add("es-ES", "spanish");
		localeToLanguage.Add("it-IT", "italian");
		localeToLanguage.Add("pt-BR", "portuguese");
		localeToLanguage.Add("zh-rCN", "chinese");
		
		XmlDocument xmlDoc = new XmlDocument();
		// External DTDs and entities are not resolved while loading.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (xml.text);
		XmlNodeList xnl = xmlDoc.LastChild.ChildNodes;
		
		foreach (XmlNode xn in xnl){
			// Seven slots, one for each mapped locale. Each parsed Language value must be below 7.
			string[] value = new string[7];
			
			foreach (XmlNode child in xn.ChildNodes) {
				string lang = child.Attributes[0].InnerText;
				
				if(localeToLanguage.ContainsKey(lang)){
					value[(int)Enum.Parse(typeof(Language), localeToLanguage[lang])] = child.InnerText;
				} else {
					Debug.LogError(string.Format("Key={0} is missing for language", lang));
				}
				
			}
				
			// The indexer overwrites, so a repeated key keeps its last entry.
			Translator.index[xn.Attributes[0].InnerText] = value;
		}
		_alternates = alternates;
	}
	
	public static tk2dFontData GetFont(tk2dFontData original){
		switch(Translator.language){
			case Language.chinese:
				return GetAlternateFor(original);
		}
		
		return original;
	}
	
	public static tk2dFontData GetAlternateFor(tk2dFontData original){
		foreach(FontReplacement fontRep in _alternates){
			if(original == fontRep.original){
				return fontRep.replacement;
			}
		}
		// With no matching pair, the original font is kept and a warning is logged.
		Debug.LogWarning("Replacement not found for font " + original.name);
		return original;
	}
	
	[Serializable]
	public class FontReplacement{
		public tk2dFontData original;
		public tk2dFontData replacement;
	}
}
