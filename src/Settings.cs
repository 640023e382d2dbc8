/*
 * Holds the current Language for the whole game as static state. The language is picked lazily
 * from the system language on first read, with Chinese and Dutch recognised and the base Language
 * used otherwise.
 */
using UnityEngine;

public class Settings {
	private static Language lang;
	private static Settings instance;	
	public delegate void localise();
	public static event localise localisedObjects;

	public static Language Lang {
		get {
			if (lang == null) {
				FindCorrectLanguage();
			} return lang;
		} set {
			lang = value;		
			// Every assignment, including the first lazy one, raises localisedObjects so
			// subscribers can refresh their text.
			if (localisedObjects != null) {
				localisedObjects();
			}
		}
	}
	
	public static void FindCorrectLanguage () {
		if (Application.systemLanguage == SystemLanguage.Chinese) {
			Lang = new LanguageChinese();
		} else if (Application.systemLanguage == SystemLanguage.Dutch) {
			Lang = new LanguageDutch();
		} else {
			Lang = new Language();			
		}
	}
}
