/// <summary>
/// Screens, in the order of GameController.GameStatus values.
/// </summary>
public enum STATUS
{
    MENU,
    TUTORIAL,
    GAME,
    CONTINUE,
    STATS,
    PAUSE,
    SETTINGS,
    QUIT,
    SELECT_BUILD,
    QUIZ_MENU,
    QUIZ
}

public enum LANGUAGE
{
    ENGLISH,
    SLOVAK
}

public enum MEDIA
{
    FACEBOOK,
    TWITTER,
    INSTAGRAM
}

/// <summary>
/// Promoted games, in the order of the names on the quit screen.
/// </summary>
public enum CROSS_GAME
{
    VEGETABLE_SHARKS,
    HANGMAN_SNAKE,
    DOLPHIN_CIRCLE,
    TAPPY_BRAIN_PARTY,
    HALLOWEEN_CHALLENGE,
    TRANSITION,
    RAINBOW_ANIMALS,
    KING_ARTHUR,
    SANTA_ON_FIRE,
    TRUMP_SPACE_INVADERS
}
