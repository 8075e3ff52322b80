/*
 * Localizes one tk2dTextMesh. The key is split on '|', and each part is looked up in the shared
 * index using the current Language as the array position. Missing or empty entries fall back to
 * the raw part. Setting language broadcasts changeLanguage only on a real change, and every
 * Translator re-renders. With maxHeight set, the text then shrinks until it fits.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Translator : MonoBehaviour {
	
	[SerializeField] private string key;
	
	private tk2dTextMesh textField;
	
	/// <summary>
	/// Filled by TranslatorIndex.Awake. Each value holds one slot per Language.
	/// </summary>
	public static Dictionary<string, string[]> index = new Dictionary<string, string[]>();

	private static Language _language = Language.english;
	public static Language language {
		get {return _language;}
		set {
			if(_language != value){
				_language = value;
				Master.caller.Call("changeLanguage");
				}
		}
	}
	
	public int maxHeight;
	
	private Vector3 startingFontSize;
	
	private Vector3 initialFontSize;
	
	private tk2dFontData startingFont;
	
	private void Awake(){
		textField = GetComponent<tk2dTextMesh>();
		// initialFontSize is kept as the reset point, while startingFontSize is the base each
		// re-render starts from.
		initialFontSize = startingFontSize = textField.scale;
		startingFont = textField.font;
	}
	
	private void Start(){
		
		if(string.IsNullOrEmpty(key)){
			// With no key set, the text first shown becomes the key.
			key = textField.text;
		}
		
		Master.caller.Listen("changeLanguage", onChangeLanguage0);
		
		onChangeLanguage();
	}
	
	private void OnDestroy(){
		Master.caller.CancelListen("changeLanguage", onChangeLanguage0);
	}
	
	private void onChangeLanguage0(){
		// Resets the base to the initial size, so shrinking done for a previous language does not
		// carry over.
		startingFontSize = initialFontSize;
		textField.scale = initialFontSize;
		
		onChangeLanguage();
	}
	
	private void onChangeLanguage(){
		
		
		string[] keyCollection = key.Split('|');
		string stringToPut = string.Empty;
		textField.translating = true;
		// With key "hello|!", where "hello" has a translation "bonjour" and "!" is not indexed,
		// the text becomes "bonjour!".
		for(int i=0;i<keyCollection.Length;i++){
			
			bool found = false;
			string part = keyCollection[i];
			string[] lang;
			if(index.TryGetValue(part, out lang)){
				
				if(lang.Length > (int)_language && !string.IsNullOrEmpty(lang[(int)_language])){
					stringToPut+= index[part][(int)_language];
					found = true;
				}
			}
			if(!found)	stringToPut += part;
		}
		
		textField.text = stringToPut;
		textField.scale = startingFontSize;
		textField.font = TranslatorIndex.GetFont(startingFont);
		textField.Commit();
		if(maxHeight > 0){
			// Each pass shrinks the scale by 10% until the half-height fits. A maxHeight of 0 or
			// less disables this.
			while(textField.renderer.bounds.extents.y > maxHeight){
				Vector3 scale = textField.scale;
				scale *= 0.9f;
				textField.scale = scale;
				textField.Commit();
			}
		}
		textField.translating = false;
	}
	
	public void translate(){
		if(Application.isPlaying){
			key = textField.text;
			onChangeLanguage();
		}
	}
	
	internal void resize(){
		textField.translating = true;
		
		// Takes the current scale as the new base, so later language changes start from it.
		startingFontSize = textField.scale;
		textField.Commit();
		if(maxHeight > 0){
			while(textField.renderer.bounds.extents.y > maxHeight){
				Vector3 scale = textField.scale;
				scale *= 0.9f;
				textField.scale = scale;
				textField.Commit();
			}
		}
		textField.translating = false;
	}
}
