/*
 * Switches between the level menu and a running level through one static instance, which Awake
 * sets before opening the menu. ActiveGame hides the menu, shows the game and its UI, then hands
 * off to PrepareGame, which records the chosen level and rebuilds the game state.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
    public static Controller         Instance { get; set; }
    public static int 	totalLevelPerChapter = 24;
    public static int 	totalChapter = 5;
    public static int 	totalLevel = 100;
    public static string 	storeLink = "https://play.google.com/store/apps/details?id=com.TeldeVio.PhysicsPuzzles";

    /// <summary>
    /// Three rows of five messages each.
    /// </summary>
    public static string[,] congratTexts = {
        { "You can do it better", "OK, Try again", "C'mon man", "Really?", "Not that good" },
        { "Pretty good", "Just a little more", "Try harder", "Nice", "Good good" },
        { "Very Niceee", "Good job", "Awesome!!", "Keep it up", "Ezpz lemon squeezy" },
    };

    public Material[] themeMaterials;
    public Color[] themeMedalColors;

    [SerializeField] private MenuController menuController;
    [SerializeField] private GameController gameController;
    [SerializeField] public MessagePanel           messagePanel;

    private void Awake() {
        Instance = this;
        PrepareMenu();
    }
    
    public void PrepareMenu() {
        menuController.Clean();
        menuController.Show();
        menuController.SetUp();
        
        gameController.ui.Hide();
        gameController.Hide();
        gameController.Clean();
    }

    public void ActiveGame(LevelData levelData) {
        FireBaseManager.Instance.LogLevel(levelData.level);
        SoundManager.Instance.PlaySFX(SFX.openGame, 1);
        menuController.Hide();
        gameController.Show();
        gameController.ui.Show();
        PrepareGame(levelData);
    }

    /// <summary>
    /// The selected level is stored first, and Clean runs before SetUp so that the new level builds
    /// on a cleared game rather than the previous one.
    /// </summary>
    public void PrepareGame(LevelData levelData) {
        MasterControl.Instance.PushScore();
        PrefInfo.SetSelectedLevel(levelData.level);
        gameController.Clean();
        gameController.SetUp(levelData);
    }

}
