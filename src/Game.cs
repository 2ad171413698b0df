using UnityEngine;

/// <summary>
/// A helpful class for accessing the controllers contained in the loaded scene. 
/// For example to access the GameController we will call Game.GameController to access it.
/// To keep the code intact this class contains only static properties, so we don't need to create a game object to be able to access the controllers.
/// It also contains only get function, because we don't want to change the game controllers.
/// </summary>
public static class Game {

    private static AudioController audioController;
    public static AudioController AudioController
    {
        get
        {
            if (audioController == null)
                audioController = Object.FindObjectOfType<AudioController>();

            return audioController;
        }
        private set { audioController = value; }
    }

    private static GameController gameController;
    public static GameController GameController
    {
        get
        {
            if (gameController == null)
                gameController = Object.FindObjectOfType<GameController>();

            return gameController;
        }
        private set { gameController = value; }
    }
}
