/// <summary>
/// Supplies the Dutch text for every string property that Language exposes. Each getter returns a
/// fixed literal. Settings.FindCorrectLanguage creates this class when the system language is
/// Dutch. Code that needs menu words, world names or level titles reads them through Settings.Lang,
/// so it gets these strings without knowing the language. The language property returns the English
/// word "Dutch", not a Dutch one.
/// </summary>
public class LanguageDutch : Language {
	public LanguageDutch () {}
	public override string story { get { return "Speel"; } }
	public override string loading { get { return "Laden..."; } }
	public override string purchase { get { return "Kopen"; } }
	public override string purchased { get { return "Gekocht"; } }
	public override string thanks { get { return "Bedankt!"; } }
	public override string nowifi { get { return "Geen Verbinding"; } }
	public override string language { get { return "Dutch"; } }
	public override string pause { get { return "Gepauzeerd"; } }
	public override string enter { get { return "Ingaan"; } }
	public override string back { get { return "Terug"; } }
	public override string bonus { get { return "Bonus"; } }
	public override string gallery { get { return "Gallerij"; } }
	public override string select { get { return "Selecteren"; } }
	public override string move { get { return "Beweeg Block"; } }
	public override string resume { get { return "Verdergaan"; } }
	public override string exit { get { return "Stoppen"; } }
	public override string lobbyexit { get { return "Terug naar de Lobby"; } }
	public override string locked { get { return "Op Slot"; } }
	public override string one { get { return "Een"; } }
	public override string two { get { return "Twee"; } }
	public override string three { get { return "Drie"; } }
	public override string worldone { get { return "Wouden der Wijsheid"; } }
	public override string worldtwo { get { return "Titaan Tempel"; } }
	public override string worldthree { get { return "Vanille Vallei"; } }
	public override string level10 { get { return "Bos Ingang"; } }
	public override string level11 { get { return "Witte Eiken"; } }
	public override string level12 { get { return "Maanlicht Moeras"; } }
	public override string level13 { get { return "Helder Woud"; } }
	public override string level14 { get { return "Donkere Toren"; } }
	public override string level15 { get { return "Zure Regen"; } }
	public override string level16 { get { return "Het Verloren Meer"; } }
	public override string level17 { get { return "Het Schaduw Bos"; } }
	public override string level18 { get { return "De Klim"; } }
	public override string level19 { get { return "Donkere Wortels"; } }
	public override string level20 { get { return "Tempel van Zeus"; } }
	public override string level21 { get { return "Duistere Krypte"; } }
	public override string level22 { get { return "Helium Tempel"; } }
	public override string level23 { get { return "Vervallen Vesting"; } }
	public override string level24 { get { return "Machtig Pantheon"; } }
	public override string level25 { get { return "Ruïnes der Licht"; } }
	public override string level26 { get { return "Tempel Toren"; } }
	public override string level27 { get { return "Verborgen Ruïne"; } }
	public override string level28 { get { return "Kapel Vloed"; } }
	public override string level29 { get { return "Schaduw Achtervolging"; } }
}
