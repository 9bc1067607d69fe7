/*
 * Runs the building-selection screen. A current index points into parallel tables: names and
 * descriptions in two languages, coin prices, and the building and map sprite arrays set in the
 * inspector. UpdateSelectBuildUI redraws every label, image and button from that index and the
 * info flag. InitSelectBuildUI loads the index from GamePreferences.BuildIndex, the next and
 * previous handlers move it one step, and OnClickSelectBuild writes it back. Unlock state is read
 * from and written to per-building GamePreferences properties. Unlocking with coins deducts the
 * price and refreshes both this screen and UIController, while buying passes the index to
 * InAppController.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers itself as the static Instance in Awake, so other scripts can reach the screen and call
/// InitSelectBuildUI or UpdateSelectBuildUI.
/// </summary>
public class SelectBuildController : MonoBehaviour {

	/// <summary>
	/// The unlock (coins) and buy (in-app) buttons are shown together for a locked building, and
	/// the select button only for an unlocked one; UpdateSelectBuildUI switches all three on each
	/// redraw.
	/// </summary>
	public GameObject unlockBuildButton;
	public GameObject buyBuilldButton;
	public GameObject selectbuildButton;
	public GameObject nextBuildButton;
	public GameObject previousBuildButton;
	/// <summary>
	/// Description panel, active only while isInfo is true.
	/// </summary>
	public GameObject infoBuild;

	/// <summary>
	/// Cleared on every redraw and set only by a failed coin unlock, so the warning stays until the
	/// next UpdateSelectBuildUI call.
	/// </summary>
	public Text purchaseStatusText;
	public Text infoBuildButtonText;
	public Text previousBuildButtonText;
	public Text nextBuildButtonText;
	public Text nameBuildText;
	public Text infoBuildText;
	/// <summary>
	/// Shows the coin price as a bare number, so it is the same in both languages.
	/// </summary>
	public Text unlockButtonText;
	public Text buyButtonText;
	public Text selectButtonText;

	/// <summary>
	/// Both images take their sprite from their array at indexBuild, so buildSprites and mapSprites
	/// need at least eight entries, matching buildNamesENG, or a redraw throws
	/// IndexOutOfRangeException.
	/// </summary>
	public Image buildImage;
	public Image maplImage;
	public Sprite[] buildSprites;
	public Sprite[] mapSprites;

	/// <summary>
	/// Coin price per building index, in the same order as the name and info arrays; building 0
	/// costs nothing.
	/// </summary>
	private int[] buildCoinsPrice = new int[]{ 0, 4000, 4000, 4000, 4000, 4000, 4000, 4000 };

	/// <summary>
	/// Its Length is the building count for the next/previous limits in both languages, so the
	/// Slovak arrays must keep the same length and order.
	/// </summary>
	private string[] buildNamesENG = new string[] {
		"CITY TOWER (TRNAVA)",
		"CITY CASTLE (BANSKÁ BYSTRICA)",
		"BRATISLAVA CASTLE (BRATISLAVA)",
		"TRENČÍN CASTLE (TRENČÍN)",
		"NITRA CASTLE (NITRA)",
		"CO-CATHEDRAL OF ST. NICHOLAS (PREŠOV)",
		"JAKAB´S PALACE (KOŠICE)",
		"ORAVA CASTLE (ORAVSKÝ PODZÁMOK)"
	};

	private string[] buildNamesSK = new string[] {
		"MESTSKÁ VEŽA (TRNAVA)",
		"MESTSKÝ HRAD (BANSKÁ BYSTRICA)",
		"BRATISLAVSKÝ HRAD (BRATISLAVA)",
		"TRENČIANSKY HRAD (TRENČÍN)",
		"NITRIANSKÝ HRAD (NITRA)",
		"DÓM SV. MIKULÁŠA (PREŠOV)",
		"JAKABOV PALÁC (KOŠICE)",
		"ORAVSKÝ HRAD (ORAVSKÝ PODZÁMOK)"
	};

	/// <summary>
	/// Descriptions use rich-text &lt;b&gt; tags and \r\n line breaks, which are shown in
	/// infoBuildText inside the info panel.
	/// </summary>
	private string[] buildInfosENG = new string[] {
		"<b>The City Tower</b> is one of the most important historic monuments of <b>Trnava</b>.\r\n" +
		"The tower's construction began on 28 July 1574. The tower has a square ground plan in the shape of a solid prism with eight floors " +
		"and is 57 metres high. The tower has a scenic gallery which is 29 metres above the ground level.\r\n" +
		"There is a sundial on the south-west side. In the alcove above the entrance is a circular relief as the symbol of Christ.\r\n" +
		"On the top of the tower had originally been a moon with a star emblem. " +
		"This symbol was replaced by a statue of the Virgin Mary approximately between 1739–1742.\r\n" +
		"In 1729 a clockwork mechanism from Franz Langer’s workshop was added to the fifth floor.",
		"The <b>town castle</b> which is a dominance of the central Slovakian metropolis <b>Banská Bystrica</b>, was once formed by several ancient buildings.\r\n" +
		"Its task was to protect the income proceedings of copper and silver mining for the royal treasury.\r\n" +
		"The town castle was built gradually. The parish church was built as the first structure in the 13th century " +
		"and fortifications were added to it in the 15th century. Earth ramparts and palisades were later replaced by tall stone walls " +
		"fortified by bastions and a water dike.\r\nOnly a quarter of the original town walls and three bastions - Farská (Parish), " +
		"Banícka (Mining), and Pisárska (Scriveners) - of the original four have survived.",
		"<b>Bratislava Castle</b>, the landmark overlooking the capital, was built in 9th century. It stands on the hill above the Danube river.\r\n" +
		"The castle stands on an important crossroad of the ancient routes. First traces of the settlement " +
		"on the hill stretch back to the Stone and Bronze Age. The place had strategic geographical importance in the period " +
		"of the Great Moravian Empire. \r\n" +
		"Bratislava Castle's silhouette is created by four wings, each with a corner tower. " +
		"For two centuries the south-west tower housed the Hungarian coronation jewels.\r\n" +
		"The area in front of the castle is called Yard of Honor. It is bordered by two triumphal gates and guard houses " +
		"of the imperial guard.",
		"<b>The Castle of Trenčín</b> built on the top of a steep rock is the dominant of the town <b>Trenčín</b> and the region of Považie.\r\n" +
		"The Castle is along with those of Spiš and Devín one of the biggest in Europe.\r\n" +
		"It was the royal castle from the 11th century. The bulky fortifying system is the result of progressive perfection of an important boundary fort, " +
		"later seat of the county. It had an important role mainly in the time of Turkish attacks. " +
		"It was property of several aristocratic families while Matúš Čák of Trenčín was the best known owner of the Castle. " +
		"As the owners changed, the functions of the castle either altered or multiplied. " +
		"Palaces Ľudovít, Barbora or Zápoľský were gradually added to its basic structure consisting of the robust Matúšova veža tower, " +
		"Mlynská and Jeremiášová towers.",
		"The dominant of the oldest Slovak town <b>Nitra</b> is the <b>Castle of Nitra</b>.\r\n" +
		"It was built in the 11th century on the site of a bulky Slav fort, the seat of the Nitra Princedom and Great Moravian rulers. " +
		"Today it is the seat of the Bishopric of Nitra. \r\n" +
		"It consists of several parts. The core of the Castle is the cathedral with the adjacent Bishops residence. " +
		"The oldest surviving part of the Cathedral is the Romanesque church of St Emeram from the 11th or 12th century.\r\n" +
		"Its outer fortifications with the oldest parts from the Romanesque period are especially interesting.",
		"The dominant of <b>Prešov</b> is the parish <b>Church of St Nicholas</b> from the mid-14th century with a tall tower " +
		"reconstructed in Gothic style. The construction of the Gothic church was finished in 1515.\r\n" +
		"Despite of repeated modifications and fire in 1788 many Gothic elements have been preserved in its architecture: " +
		"domes, windows and portals. The Gothic and Baroque styles alternate on the main altar of " +
		"St Nicholas from 1696.\r\nStatues of angels from the beginning of the 16th century made in the workshop of " +
		"Master Pavol of Levoča are Gothic.",
		"Breathtaking <b>Jakab´s palace</b> located in <b>Košice</b> city park was built at the end of the 19th century " +
		"by a significant architect Arpad Jakab from Košice as his private residence.\r\n" +
		"Interesting is that he used the parts of the construction of the Cathedral of St Elizabeth " +
		"that had been discarded in its reconstruction. \r\nAfter the liberation of Košice by the Red Army in 1945 " +
		"it was the residence of the Czechoslovak president Edvard Beneš.",
		"One of the most beautiful and largest castles in Slovakia, in the northern <b>Orava region</b>, <b>Orava Castle</b> " +
		"is situated on a high rock above the Orava river.\r\n" +
		"It was built in the place of former fortified fortress. Orava Castle was owned by many aristocrats, county heads and noblemen, " +
		"protecting important road to Poland and serving as an administrative and military centre for the region.\r\n" +
		"It consists of several buildings copying the shape of the castle rock. In 1556, the ckastle fell into the hands of the Thurzos' " +
		"who were the authors of the most extensive reconstruction of the castle's history.\r\n" +
		"The Orava castle acquired its present form in 1611."
	};

	private string[] buildInfosSK = new string[] {
		"<b>Mestská veža v Trnave</b> je jednou z najdôležitejších renesančných pamiatok mesta.\r\n" +
		"Výstavba veže začala 28 Júla 1574. Má štvorcový pôdorys v tvare masívneho hranola s ôsmimi nadzemnými podlažiami " +
		"a celkovou výšku 57 metrov. Vyhliadková ochodza je vo výške asi 29 metrov.\r\n" +
		"Juhovýchodna strana obsahuje slnečné hodiny. Na výklenku nad vchodom je kruhový reliéf so symbolikou Krista.\r\n" +
		"Na vrchole veže bol pôvodne mesiac s hviezdou. " +
		"Tento symbol vystriedala socha Panny Márie niekedy medzi rokmi 1739–1742.\r\n" +
		"V roku 1729 umiestnili na piate poschodie hodinový stroj z dielne Franza Langera.",
		"Niekoľko starobylých budov v <b>Banskej Bystrici</b> kedysi tvorilo <b>mestský hrad</b>, ktorý dominuje metropole stredného Slovenska.\r\n" +
		"Jeho úlohou bolo chrániť výnosy z ťažby medi a striebra pre kráľovskú pokladnicu. \r\n" +
		"Mestský hrad vznikal postupne. Ako prvý začali v 13. storočí stavať farský kostol, okolo ktorého v 15. storočí vyrástlo opevnenie. " +
		"Prvotné zemné valy a palisády neskôr nahradili vysoké kamenné múry posilnené baštami a umelou vodnou priekopou. \r\n" +
		"Z pôvodných hradieb sa zachovala asi štvrtina a zo štyroch bášt stoja tri: Farská, Banícka a Pisárska bašta.",
		"<b>Bratislavský hrad</b>, pamiatka s výhľadom na hlavné mesto, bol postavený v 9. storočí. Ako odveký symbol mesta sa týči na kopci nad Dunajom.\r\n" +
		"Hrad stojí na dôležitej križovatke starých ciest. Prvé stopy osídlenia na kopci sa tiahnu do doby kamennej a bronzovej. " +
		"Toto miesto malo strategický územný význam v období Veľkomoravskej ríše.\r\n" +
		"Siluetu Bratislavského hradu tvoria štyri krídla, každé s rohovou vežou. " +
		"Po dve storočia juhozápadná veža (Korunná veža) hostila maďarské korunovačné klenoty.\r\n" +
		"Priestor pred hradom sa nazýva čestné nádvorie. To je ohraničené dvoma víťaznými bránami a strážnymi domami cisárskej stráže.",
		"Dominantou mesta <b>Trenčín</b> a celého Považia je <b>Trenčiansky hrad</b> postavený na strmom brale.\r\n" +
		"Spolu so Spišským hradom a s hradom Devín je jedným z najrozsiahlejších v Európe.\r\n" +
		"Od 11. storočia bol kráľovským hradom. Mohutný systém jeho opevnenia je výsledkom postupného zdokonaľovania dôležitej pohraničnej pevnosti " +
		"a neskôr župného sídla. Trenčín s hradom zohral dôležitú úlohu predovšetkým v období tureckých vpádov.\r\n" +
		"Postupne bol majetkom viacerých významných šľachtických rodín. Najznámejším majiteľom bol Matúš Čák Trenčiansky.\r\n" +
		"So zmenami jeho majiteľov sa znásobovali obranné a obytné funkcie hradu. K základnej robustnej Matúšovej veži pribúdali ďalšie " +
		"objekty - Mlynská a Jeremiášova veža, Ľudovítov, Barborin a Zápoľského palác.",
		"Ústrednou dominantou najstaršieho slovenského mesta <b>Nitra</b> je <b>Nitriansky hrad</b>. \r\n" +
		"Bol postavený na mieste mohutného slovanského hradiska, sídla nitrianskych kniežat a veľkomoravských panovníkov. " +
		"Dnes je sídlom nitrianskeho biskupstva.\r\n" +
		"Postavili ho v 11. storočí. Tvorí ho niekoľko stavebných celkov. " +
		"Jeho jadrom je katedrála s priľahlou biskupskou rezidenciou. Najstaršou zachovanou časťou katedrály je románsky Kostol sv. Emeráma, " +
		"ktorého vznik sa datuje do 11. až 12. storočia.\r\n" +
		"Zaujme aj jeho vonkajšie opevnenie, ktorého najstaršie časti pochádzajú z románskeho a gotického obdobia.",
		"Ústrednou dominantou <b>Prešova</b> je monumentálny farský <b>Kostol sv. Mikuláša</b> z polovice 14. storočia s vysokou regotizovanou vežou. " +
		"Stavbu gotického chrámu s tromi loďami ukončili v roku 1515.\r\n" +
		"Napriek viacerým stavebným úpravám a veľkému požiaru z roku 1788 sa v jeho architektúre zachovalo veľa pôvodných gotických " +
		"prvkov, napríklad sieťové klenby, okná a portály. Na hlavnom oltári sv. Mikuláša z roku 1696 sa harmonicky uplatňuje gotika a barok. \r\n" +
		"Gotické sú plastiky anjelov zo začiatku 16. storočia pochádzajúce z dielne Majstra Pavla z Levoče.",
		"Strhujúci <b>Jakabov palác</b> nachádzajúci sa pri mestskom parku v <b>Košiciach</b>, si dal koncom 19. storočia postaviť " +
		"významný košický architekt Arpád Jakab ako svoju súkromnú rezidenciu.\r\n" +
		"Zaujímavosťou je, že pri stavbe použil časti Dómu sv. Alžbety, ktoré boli vyradené pri jeho rekonštrukcii.\r\n" +
		"Po oslobodení Košíc Červenou armádou v roku 1945 sídlil istý čas v paláci prezident Československej republiky Edvard Beneš.",
		"Jeden z najkrajších a najväčších hradov na Slovensku, v severnom regióne <b>Orava</b>. <b>Oravský hrad</b> sa týči na vysokej skale nad riekou Orava.\r\n" +
		"Bol postavený na mieste bývalej pevnosti. Oravský hrad vlastnilo mnoho aristokratov a šľachticov. " +
		"Slúžil na ochranu dôležitej cesty do Poľska a ako administratívne a vojenské regionálne centrum.\r\n" +
		"Hrad tvorí komplex budov sledujúcich tvar hradnej skaly. V roku 1556 sa hrad dostal do rúk Thurzovcom, " +
		"ktorí uskutočnili jeho najrozsiahlejšiu prestavbu.\r\n" +
		"V roku 1611 dostal Oravský hrad svoju dnešnú podobu."
	};

	/// <summary>
	/// The building currently shown; the next/previous guards keep it within 0 to
	/// buildNamesENG.Length - 1 once it starts in that range.
	/// </summary>
	private int indexBuild;
	/// <summary>
	/// Whether the description panel is open; set to false on init and on each step to another
	/// building.
	/// </summary>
	private bool isInfo;

	public static SelectBuildController Instance{
		get;
		set;
	}

	private void Awake(){
		Instance = this;
	}

	private void Start(){
		Init ();
	}

	/// <summary>
	/// Maps an index to its own GamePreferences property, where 1 means unlocked. Any other stored
	/// value counts as locked, and so does an index outside 0..7, because unlocked then keeps its
	/// starting 0.
	/// </summary>
	private bool IsBuildUnlocked(int index){
		int unlocked = 0;
		switch(index){
		case 0:
			unlocked = GamePreferences.Instance.Build0;
			break;
		case 1:
			unlocked = GamePreferences.Instance.Build1;
			break;
		case 2:
			unlocked = GamePreferences.Instance.Build2;
			break;
		case 3:
			unlocked = GamePreferences.Instance.Build3;
			break;
		case 4:
			unlocked = GamePreferences.Instance.Build4;
			break;
		case 5:
			unlocked = GamePreferences.Instance.Build5;
			break;
		case 6:
			unlocked = GamePreferences.Instance.Build6;
			break;
		case 7:
			unlocked = GamePreferences.Instance.Build7;
			break;
		}
		return unlocked == 1 ? true : false;
	}

	void Init(){
		InitSelectBuildUI ();
	}

	public void InitSelectBuildUI(){
		// Starts on the saved building index and with the info panel closed.
		indexBuild = GamePreferences.Instance.BuildIndex;
		isInfo = false;
		UpdateSelectBuildUI ();
	}

	/// <summary>
	/// Redraws the whole screen from indexBuild and isInfo. Localised labels are set only for
	/// Language 0 (English) and 1 (Slovak); for any other value those labels keep their previous
	/// text, while the images, the price and the buttons are still updated.
	/// </summary>
	public void UpdateSelectBuildUI(){
		infoBuild.SetActive (isInfo);
		if (GamePreferences.Instance.Language == 0) {
			infoBuildButtonText.text = isInfo ? "CANCEL" : "INFO";
			// At the last building the label is blank; for example, indexBuild 7 gives 7 < 7
			// false, and the check further down also hides the button.
			nextBuildButtonText.text = indexBuild < buildNamesENG.Length - 1 ? "NEXT" : string.Empty;
			previousBuildButtonText.text = indexBuild > 0 ? "PREVIOUS" : string.Empty;
			buyButtonText.text = "BUY";
			selectButtonText.text = "SELECT";
			nameBuildText.text = buildNamesENG [indexBuild];
			infoBuildText.text = buildInfosENG [indexBuild];
		} else if (GamePreferences.Instance.Language == 1) {
			infoBuildButtonText.text = isInfo ? "ZRUŠIŤ" : "INFO";
			// Uses the English array length as well, which is valid only while both languages list
			// the same number of buildings.
			nextBuildButtonText.text = indexBuild < buildNamesENG.Length - 1 ? "NASLEDUJÚCA" : string.Empty;
			previousBuildButtonText.text = indexBuild > 0 ? "PREDCHÁDZAJÚCA" : string.Empty;
			buyButtonText.text = "KÚPIŤ";
			selectButtonText.text = "VYBRAŤ";
			nameBuildText.text = buildNamesSK [indexBuild];
			infoBuildText.text = buildInfosSK [indexBuild];
		}
		nextBuildButton.SetActive (indexBuild < buildNamesENG.Length - 1 ? true : false);
		previousBuildButton.SetActive(indexBuild > 0 ? true : false);
		// Concatenating with an empty string turns the int price into text, for example 4000
		// becomes "4000".
		unlockButtonText.text = string.Empty + buildCoinsPrice [indexBuild];
		// Clears any "not enough coins" message left from an earlier failed unlock.
		purchaseStatusText.text = string.Empty;
		buildImage.sprite = buildSprites [indexBuild];
		maplImage.sprite = mapSprites [indexBuild];

		// Exactly one group is visible: the select button for an unlocked building, or the unlock
		// and buy pair for a locked one.
		if (IsBuildUnlocked (indexBuild)) {
			selectbuildButton.SetActive (true);
			unlockBuildButton.SetActive (false);
			buyBuilldButton.SetActive (false);
		} else {
			selectbuildButton.SetActive (false);
			unlockBuildButton.SetActive (true);
			buyBuilldButton.SetActive (true);
		}
	}

	/// <summary>
	/// Toggles the description panel; the redraw switches the button label between INFO and CANCEL,
	/// or their Slovak text.
	/// </summary>
	public void OnClickInfoBuild(){
		isInfo = !isInfo;
		UpdateSelectBuildUI ();
	}

	/// <summary>
	/// Compares the coin balance with the current building's price. On success it sets that
	/// building's flag, plays sound 7, deducts the price and refreshes both UIs, so the screen now
	/// shows the select button. For example, 5000 coins at index 3 sets Build3 to 1 and leaves 1000
	/// coins; 3999 coins changes nothing but plays sound 8 and shows the warning.
	/// </summary>
	public void OnClickUnlockBuild(){
		if (GamePreferences.Instance.Coins >= buildCoinsPrice [indexBuild]) {
			switch(indexBuild){
			case 1:
				GamePreferences.Instance.Build1 = 1;
				break;
			case 2:
				GamePreferences.Instance.Build2 = 1;
				break;
			case 3:
				GamePreferences.Instance.Build3 = 1;
				break;
			case 4:
				GamePreferences.Instance.Build4 = 1;
				break;
			case 5:
				GamePreferences.Instance.Build5 = 1;
				break;
			case 6:
				GamePreferences.Instance.Build6 = 1;
				break;
			case 7:
				GamePreferences.Instance.Build7 = 1;
				break;
			}

			Music.Instance.PlaySound (7);
			// The price is deducted before either UI refresh, so both redraws read the new
			// balance.
			GamePreferences.Instance.Coins -= buildCoinsPrice [indexBuild];
			UIController.Instance.UpdateUI ();
			UpdateSelectBuildUI ();
		} else {
			Music.Instance.PlaySound (8);
			// Only Language 0 gets English here; any other value gets the Slovak message, unlike
			// UpdateSelectBuildUI, which handles only 0 and 1.
			purchaseStatusText.text = GamePreferences.Instance.Language == 0 ? "NOT ENOUGH COINS!" : "NEMÁŠ DOSTATOK MINCÍ!";
		}
	}

	/// <summary>
	/// Passes the current index to the in-app purchase flow; this screen is not redrawn here.
	/// </summary>
	public void OnClickBuyBuild(){		
		InAppController.Instance.BuyBuilding (indexBuild);
	}

	/// <summary>
	/// Saves the shown building as the chosen one and sets FirstGame to 1, both before
	/// InitGame(false) runs. It then sets the game status, clears GameOver and refreshes the main
	/// UI; the tutorial flag decides the status, 1 when Tutorial is 1 and 2 otherwise.
	/// </summary>
	public void OnClickSelectBuild(){
		Music.Instance.PlaySound (5);
		GamePreferences.Instance.FirstGame = 1;
		GamePreferences.Instance.BuildIndex = indexBuild;
		GameController.Instance.InitGame(false);
		GameController.Instance.GameStatus = GamePreferences.Instance.Tutorial == 1 ? 1 : 2;
		GameController.Instance.GameOver = false;
		UIController.Instance.UpdateUI ();
	}

	/// <summary>
	/// Closes the info panel and moves forward, stopping at the last index; the screen is redrawn
	/// even when the index cannot grow.
	/// </summary>
	public void OnClickNextBuild(){
		Music.Instance.PlaySound (9);
		isInfo = false;
		if (indexBuild < buildNamesENG.Length - 1) {
			indexBuild++;
		}
		UpdateSelectBuildUI ();
	}

	/// <summary>
	/// Closes the info panel and moves back, stopping at 0; the screen is redrawn even when the
	/// index cannot shrink.
	/// </summary>
	public void OnClickPreviousBuild(){
		Music.Instance.PlaySound (9);
		isInfo = false;
		if (indexBuild > 0) {
			indexBuild--;
		}
		UpdateSelectBuildUI ();
	}
}
