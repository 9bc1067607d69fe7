/*
 * Runs a true/false quiz over the list held by Questions. InitQuiz resets the state and draws the
 * first question; each CheckAnswer records the answer and draws the next one. Once every question
 * has been drawn, QuizEnd counts the correct answers. A full score pays coins once and unlocks the
 * next quiz through GamePreferences.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProgressQuestionSystem : MonoBehaviour
{
    public static ProgressQuestionSystem Instance { get; set; }
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject reward;
    public GameObject doneButton;
    public Animator animatorCoinUp;

    /// <summary>
    /// Holds the indices already asked in this quiz, in the order they were asked; its Count is the
    /// number shown in the progress text.
    /// </summary>
    private List<int> saveQuestionIndex = new List<int>();
    private int questionIndex;
    /// <summary>
    /// Becomes true when the quiz ends, and from then on CheckAnswer ignores button presses.
    /// </summary>
    private bool isSuccess;
    private int quizId;
    /// <summary>
    /// Holds one flag per question, indexed by question index, for five answers.
    /// </summary>
    private bool[] rightAnswers = new bool[5];

    private void Awake()
    {
        Instance = this;
    }

    // initialize quiz
    public void InitQuiz(int quizId)
    {
        this.quizId = quizId;
        // The state must be reset before NextQuestion, which reads the asked list. The question
        // list must already be filled: with an empty list, NextQuestion ends the quiz at once and
        // reports zero correct answers.
        saveQuestionIndex.Clear();
        questionIndex = 0;
        isSuccess = false;
        
        yesButton.SetActive(true);
        noButton.SetActive(true);
        doneButton.SetActive(false);
        reward.SetActive(false);

        for(int i=0; i<rightAnswers.Length; i++)
            rightAnswers[i] = false;

        NextQuestion();
        animatorCoinUp.Rebind();
    }
    // next question
    private void NextQuestion()
    {
        bool end = false;
        if(saveQuestionIndex.Count < Questions.Instance.questions.Count)
        {
            // Draws an index at random and draws again whenever it matches an asked index,
            // restarting the scan from the start. For example, with 2 and 4 asked, a draw of 4
            // matches at position 1, so a new draw is made and the scan starts again at 0. An
            // unused index always exists here, because fewer indices have been asked than there
            // are questions.
            questionIndex = Random.Range(0, Questions.Instance.questions.Count);
            int i = 0;
            while(i<saveQuestionIndex.Count)
            {
                if(saveQuestionIndex[i] == questionIndex)
                {
                    questionIndex = Random.Range(0, Questions.Instance.questions.Count);
                    i = 0;
                }
                else
                    i++;
            }
            saveQuestionIndex.Add(questionIndex);
        }
        else
            end = true;

        if(!end)
        {
            // After the first draw of a five-question set, this shows "1 of 5".
            UIController.Instance.UpdateProgressText("<b>"+saveQuestionIndex.Count+"</b> " + ((GamePreferences.Instance.Language == 0) ? "of " : "z ") +Questions.Instance.questions.Count);
            UIController.Instance.UpdateQuestionText(Questions.Instance.questions[questionIndex].question);
        }
        else
            QuizEnd();
    }

    // quiz end
    private void QuizEnd()
    {
        isSuccess = true;
        yesButton.SetActive(false);
        noButton.SetActive(false);
        doneButton.SetActive(true);

        int countTrueQuestions = 0;
        for(int i=0;i<rightAnswers.Length;i++)
        {
            if(rightAnswers[i])
                countTrueQuestions++;
        }
        // All five flags must be true to pass; four correct out of five takes the failure branch.
        if(countTrueQuestions == rightAnswers.Length)
        {
            Music.Instance.PlaySound(1);
            UIController.Instance.UpdateQuestionText((GamePreferences.Instance.Language == 0) ? "<b>CONGRATULATIONS!</b>\n \nYOU ANSWERED ALL THE QUESTIONS CORRECTLY!" : "<b>ÚŽASNÉ!</b>\n \nTVOJE ODPOVEDE BOLI SPRÁVNE!");
            RewardandUnlockNewQuiz();
        }
        else
        {
            Music.Instance.PlaySound(8);
            UIController.Instance.UpdateQuestionText((GamePreferences.Instance.Language == 0) ? "<b>FAILED!</b>\n \nYOU ANSWERED ONLY\n<b>"+countTrueQuestions+" OF 5</b> \nQUESTIONS CORRECTLY!" : "<b>NEÚSPEŠNE!</b>\n \n<b>"+countTrueQuestions+" Z 5</b>\nOTÁZOK "+ ((countTrueQuestions == 1) ? "BOLA" : "BOLI") +" SPRÁVNE!");
        }
    }

    // reward and unlock new quiz
    private void RewardandUnlockNewQuiz()
    {   
        // check pass is not blue checkmark symbol
        if(GamePreferences.Instance.GetQuiz(quizId) == 1)
        {
            // A quiz in state 1 pays 500 coins and moves to state 2, so replaying a passed quiz
            // gives no second reward.
            animatorCoinUp.Play("Play");
            reward.SetActive(true);
            GamePreferences.Instance.Coins += 500;
            UIController.Instance.UpdateCoinsText();
            // After this, the next quiz is unlocked only when this quiz's index is below 7 and the
            // next quiz is still in state 0.
            GamePreferences.Instance.SetQuiz(quizId, 2);    // pass , blue checkmark symbol
        }
        // unlock new quiz
        if(quizId < 7 && GamePreferences.Instance.GetQuiz(quizId+1) == 0)
            GamePreferences.Instance.SetQuiz(quizId+1, 1);    // unlock, yellow stripes symbol
    }

    /* * * * * * * * * * *
     *  B U T T O N S    *
     * * * * * * * * * * */

     // check answer true/false button
    public void CheckAnswer(bool answer)
    {
        if(!isSuccess)
        {
            // Both branches play the same sound and move on; only the stored flag differs.
            if(answer == Questions.Instance.questions[questionIndex].answer)
            {
                Music.Instance.PlaySound(9);
                rightAnswers[questionIndex] = true;
                NextQuestion();
            }
            else
            {
                Music.Instance.PlaySound(9);
                rightAnswers[questionIndex] = false;
                NextQuestion();
            }
        }
    }

    // go to quiz menu
    public void GoToQuizMenu()
    {
        Music.Instance.PlaySound(9);

        // Returns to whichever screen was active before the quiz, then refreshes the UI for that
        // screen.
        GameController.Instance.GameStatus = GameController.Instance.PreviousGameStatus;
        UIController.Instance.UpdateUI();
    }
}
