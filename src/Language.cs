/*
 * Holds the game's display text and localized textures as virtual properties, with English as the
 * default. A language subclass overrides only the properties it translates and inherits the rest
 * from here. Callers either read a property directly or pass its name to GetWord, which finds the
 * property by reflection on the runtime type, so a subclass instance returns its own overrides.
 * The texture getters call Resources.Load on each read and keep no cached copy.
 */
using UnityEngine;

public class Language{

	/// <summary>
	/// LanguageChinese does not override this getter, so it loads this same texture. Resources.Load
	/// returns null for a missing asset, and the cast passes that null on.
	/// </summary>
	virtual public Texture Logo {
		get { 
			return (Texture)(Resources.Load("LogoEnglish", typeof(Texture))); 
		}
	}
	virtual public Texture TooBad {
		get { 
			return (Texture)(Resources.Load("TooBadEnglish", typeof(Texture)));
		}
	}
	virtual public Texture Victory {
		get { 
			return (Texture)(Resources.Load("VictoryEnglish", typeof(Texture)));
		}
	}
	virtual public string story { get { return "Play"; } }
	virtual public string loading { get { return "Loading..."; } }
	virtual public string purchase { get { return "Purchase"; } }
	virtual public string purchased { get { return "Purchased"; } }
	virtual public string thanks { get { return "Thank You!"; } }
	virtual public string nowifi { get { return "No Connection"; } }
	virtual public string language{ get { return "English"; } }
	virtual public string pause { get { return "Paused" ; } }
	virtual public string enter { get { return "Enter"; } }
	virtual public string back { get { return "Return"; } }
	virtual public string bonus { get { return "Bonus"; } }
	virtual public string gallery { get  { return "Gallery"; } }
	virtual public string select { get { return "Select"; } }
	virtual public string move { get  { return "Move Block"; } }

	virtual public string resume {
		get  { 
			return "Resume";
		} 
	}
	virtual public string exit { get  { return "Exit"; } }
	virtual public string lobbyexit { get { return "Exit to Lobby"; } }
	virtual public string locked { get { return "Locked"; } }

	virtual public string one {  get { return "One"; } }
	virtual public string two { get { return "Two"; } }
	virtual public string three {  get { return "Three"; } } 



	/// <summary>
	/// The key is lowercased before lookup and GetProperty matches case-sensitively, so
	/// GetWord("Story") and GetWord("story") both return story, while capitalized properties such
	/// as Logo can never be reached. A key that names no public property, such as "level30", yields
	/// an empty string; a null key throws at ToLower.
	/// </summary>
	public string GetWord(string str) {
		System.Reflection.PropertyInfo prop = GetType().GetProperty(str.ToLower());
		
		if (prop != null) 
			return prop.GetValue(this,null).ToString();
		
		return string.Empty;
	}

	virtual public string worldone {
		get { 
			return "Woods of Wisdom";
		}
	}
	virtual public string worldtwo {
		get { 
			return "Titan Temple";
		}
	}
	virtual public string worldthree {
		get { 
			return "Vanilla Valley";
		}
	}
	/// <summary>
	/// Level keys run from level10 to level29 without gaps, and GetWord reaches each one by that
	/// exact name.
	/// </summary>
	virtual public string level10 {
		get { 
			return "Forest Entrance";
		}
	}
	virtual public string level11 {
		get { 
			return "White Oak Trees";
		}
	}
	virtual public string level12 {
		get { 
			return "Moonlight Forest";
		}
	}
	virtual public string level13 {
		get { 
			return "Troubling Trees";
		}
	}
	virtual public string level14 {
		get { 
			return "Dark Tower";
		}
	}
	virtual public string level15 {
		get { 
			return "Acid Rain";
		}
	}
	virtual public string level16 {
		get { 
			return "The Lost Lake";
		}
	}
	virtual public string level17 {
		get { 
			return "The Shadow Forest";
		}
	}
	virtual public string level18 {
		get { 
			return "The Climb";
		}
	}
	virtual public string level19 {
		get { 
			return "Dark Roots";
		}
	}
	virtual public string level20 {
		get { 
			return "Zeus Temple";
		}
	}
	virtual public string level21 {
		get { 
			return "Dark Domes";
		}
	}
	virtual public string level22 {
		get { 
			return "Helium Temple";
		}
	}
	virtual public string level23 {
		get { 
			return "Fallen Fortress";
		}
	}
	virtual public string level24 {
		get { 
			return "Power Pantheon";
		}
	}
	virtual public string level25 {
		get { 
			return "Ruins of Light";
		}
	}
	virtual public string level26 {
		get { 
			return "Temple Tower";
		}
	}
	virtual public string level27 {
		get { 
			return "Covert Cavern";
		}
	}
	virtual public string level28 {
		get { 
			return "Chapel Flood";
		}
	}
	virtual public string level29 {
		get { 
			return "Shadow Chase";
		}
	}

	
}
