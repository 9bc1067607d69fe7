/*
 * Holds the true/false statements for the quiz about one chosen landmark. InitQuestionsAboutTowers
 * replaces the list with five statements for one of eight landmarks, in the language selected when
 * it is called. The quiz script reads the list through Instance and checks each press against the
 * stored answer flag.
 */
using System.Collections.Generic;
using UnityEngine;


public class QuestionType
{
    /// <summary>
    /// The text shown to the player, already in the chosen language.
    /// </summary>
    public string question;
    /// <summary>
    /// The expected button value; CheckAnswer compares the player's true or false press with it.
    /// </summary>
    public bool answer;

    public QuestionType(string question, bool answer)
    {
        this.question   = question;
        this.answer     = answer;
    }
}
public class Questions : MonoBehaviour
{
    public static Questions Instance { get; set; }
    /// <summary>
    /// Filled by InitQuestionsAboutTowers and read by index in the quiz. The quiz expects five
    /// entries per set, to match its five answer flags.
    /// </summary>
    public List<QuestionType> questions = new List<QuestionType>();

    private void Awake()
    {
        // Instance is set in Awake so the quiz script can reach the list once the scene has
        // loaded.
        Instance = this;
    }

    // init questions about towers
    public void InitQuestionsAboutTowers(int index)
    {        
        // Cleared first so no statements from the previous set remain. An index outside 0 to 7
        // matches no case and leaves the list empty, which makes the quiz end at once with zero
        // correct answers.
        questions.Clear();  // clear arry of questions
        // Language 0 picks the English text and any other value picks the Slovak text, with the
        // same answer flag in both languages. The language is read when the set is built, so a
        // later change of language leaves the loaded statements as they are until this method runs
        // again.
        switch (index)
        {
            // The second and fifth statements are true and the other three are false. A player who
            // presses true for every statement therefore scores 2 of 5 and fails.
            case 0: // city tower
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The city tower has a circle ground plan" : "Mestská veža má kruhový pôdorys", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The height of the tower is 57 metres" : "Výška veže je 57 metrov", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The Virgin Mary statue was replaced by moon with a star emblem" : "Socha Panny Márie bola nahradená znakom mesiaca s hviezdou", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The city tower does not have a sundial" : "Mestská veža nemá slnečné hodiny", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "On the fifth floor is a clockwork mechanism from Franz Langer’s workshop" : "Na piatom poschodí je hodinový stroj z dielne Franza Langera", true));
            break;


            // The first, third and fourth statements are true. Pressing true for everything scores
            // 3 of 5, and pressing false for everything scores 2 of 5.
            case 1:	// town castle
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Task of the town castle was protect the income proceedings of copper and silver mining for the royal treasury" : "Úlohou mestského hradu bolo chrániť výnosy z ťažby medi a striebra pre kráľovskú pokladnicu", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The castle dominates in the east Slovakian metropolis" : "Dominuje metropole východného Slovenska", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The town castle was built gradually" : "Mestský hrad vznikal postupne", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Only three bastions - Farská (Parish), Banícka (Mining), and Pisárska (Scriveners) - of the original four have survived." : "Zo štyroch bášt stoja tri: Farská, Banícka a Pisárska bašta", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The town castle didn´t have a water dike" : "Mestský hrad neobsahoval vodnú priekopu", false));
            break;

            // Only the second and fourth statements are true. The first statement is worded as a
            // negation and is false, so its correct press is false.
            case 2:	// Bratislava Castle
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Bratislava is not the capital of Slovakia" : "Bratislava nie je hlavné mesto Slovenska", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Bratislava Castle was built in the 9th century" : "Bratislavský hrad bol postavený v 9 storočí", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "It stands on the hill above the Váh river" : "Týči sa na kopci nad riekou Váh", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The place of castle had strategic geographical importance in the period of the Great Moravian Empire." : "Miesto hradu malo strategický územný význam v období Veľkomoravskej ríše", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Bratislava Castle has 4 circle towers" : "Bratislavský Hrad má 4 kruhové veže", false));
            break;

            // The second, third and fifth statements are true, so pressing true throughout scores
            // 3 of 5.
            case 3:	// Trenčín Castle
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The Castle of Trenčín is built on the plain" : "Trenčiansky hrad je postavený na rovine", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "It is one of the biggest in Europe" : "Je jedným z najrozsiahlejších hradov v Európe", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "It was the royal castle from the 11th century" : "Od 11. storočia bol kráľovským hradom", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The castle had an important role mainly in the time of Vikings attacks" : "Trenčín s hradom zohral dôležitú úlohu v období vikingských vpádov", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Matúš Čák of Trenčín was the best known owner of the Castle" : "Najznámejším majiteľom bol Matúš Čák Trenčiansky", true));
            break;

            // The first, second and fourth statements are true, and the third and fifth are false.
            // Pressing false for everything scores 2 of 5.
            case 4: // Nitra Castle
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The castle was built in the 11th century on the site of a bulky Slav fort" : "Hrad bol postavený na mieste mohutného slovanského hradiska", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The castle was seat of the Nitra Princedom and Great Moravian rulers" : "Bol sídlom nitrianskych kniežat a veľkomoravských panovníkov", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The Castle of Nitra only consists of one part" : "Hrad Nitra tvorí iba jeden stavebný celok", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The core of the castle is the cathedral with the adjacent Bishops residence" : "Jadrom hradu je katedrála s priľahlou biskupskou rezidenciou.", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The oldest surviving part of the Cathedral is the Romanesque church of St Nicholas" : "Najstaršou zachovanou časťou katedrály je románsky Kostol sv. Mikuláša", false));
            break;

            // The second, third and fifth statements are true; the first and fourth are false.
            case 5: // Church of St Nicholas
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The construction of the Gothic church was finished in 1555" : "Stavbu gotického chrámu s tromi loďami ukončili v roku 1555", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The church was hit by a great fire in 1788" : "Kostol bol v roku 1788 zasiahnutý veľkým požiarom", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Statues of angels from the beginning of the 16th century were made in the workshop of Master Pavol of Levoča" : "Plastiky anjelov zo začiatku 16. storočia pochádzajúce z dielne Majstra Pavla z Levoče", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The Church of St Nicholas is from the mid-15th century" : "Kostol sv. Mikuláša je z polovice 15. storočia", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The church has many Gothic elements" : "Kostol obsahuje veľa gotických prvkov", true));
            break;

            // The first two statements are false and the last three are true, so pressing true
            // throughout scores 3 of 5.
            case 6: // Jakab's Palace
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Arpad Jakub came from Prešov" : "Arpád Jakub pochádzal z Prešova", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Jakab´s palace was built at the end of the 17th century" : "Jakabov palác bol postavený koncom 17. storočia", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Jakab´s palace is located in a city park" : "Jakabov palác sa nachádza pri mestskom parku", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Jakab used the parts of the construction of the Cathedral of St Elizabeth" : "Jakab pri stavbe sa použili časti Dómu sv. Alžbety", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The palace was the residence of the Czechoslovak president Edvard Beneš" : "V paláci sídlil prezident Československej republiky Edvard Beneš.", true));
            break;
            
            // The first, second and fourth statements are true. Index 7 is the last set, and the
            // quiz script unlocks no quiz after index 7.
            case 7: // What do you know about the Orava castle
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The castle was built in the place of former fortified fortress" : "Hrad bol postavený na mieste bývalej pevnosti", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Orava Castle is situated on a high rock above the Orava river" : "Oravský hrad sa týči na vysokej skale nad riekou Orava", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "The smallest castle in Slovakia" : "Najmenší hrad na Slovensku", false));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "Orava Castle consists of several buildings copying the shape of the castle rock" : "Hrad tvorí komplex budov sledujúcich tvar hradnej skaly", true));
                questions.Add(new QuestionType((GamePreferences.Instance.Language == 0) ? "In 1556, the castle fell into the hands of the Matúš Čák of Trenčín" : "V roku 1556 sa hrad dostal do rúk Matúšovi Čákovi z Trenčína", false));
            break;
        }
    }
}
