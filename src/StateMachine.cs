/*
 * Holds the current game state and, every frame, leaves only the UI panel that matches it active.
 * Button handlers change the state through SetState. Play also spawns a crystal, starts the
 * SpawnManager and triggers the emission effect. The tutorial handler pauses spawning and stores
 * its caller in WhereToGo, which OnClickReturn reads to unpause and go back. Awake and Start look
 * up the EmissionControl and StateManager objects by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public enum State
{
    MENU, TUTORIAL, GAME, GAMEOVER, SIDEENDING, CREDITS
}
public class StateMachine : MonoBehaviour
{

    [SerializeField] public State state;
    [SerializeField] public GameObject guiGameScene, guiMenu, guiTutorial, guiGameOver, guiSideEnding, guiCredits;
    GameObject otherObject;
    GameObject otherObject2;
    public SpawnManager spawnManager;
    public GameObject crystalToSpawn;
    public EmissionControl emissionControl;
    public GameObject emissionControler;
    public static StateMachine instance;

    void Awake()
    {
        // A second StateMachine logs an error but still replaces instance, so the last one to wake
        // is the one other scripts reach.
        if(instance !=null)
        {
            Debug.LogError("Double singleton!");

        }
        instance = this;
        otherObject2 = GameObject.Find("EmissionControl");
        emissionControl = otherObject2.GetComponent<EmissionControl>();

    }
    void Start()
    {

        state = State.MENU;
        otherObject = GameObject.Find("StateManager");
        spawnManager = otherObject.GetComponent<SpawnManager>();
        WhereToGo = "MENU";
    }
    // Update is called once per frame
    void Update()
    {

   
        // Each panel is tied to one state, so a SetState call shows up on screen at the next
        // Update.
        guiMenu.SetActive(state == State.MENU);
        guiTutorial.SetActive(state == State.TUTORIAL);
        guiGameScene.SetActive(state == State.GAME);
        guiGameOver.SetActive(state == State.GAMEOVER);
        guiSideEnding.SetActive(state == State.SIDEENDING);

        guiCredits.SetActive(state == State.CREDITS);






    }


    /// <summary>
    /// Only "MENU" and "GAME" are acted on by OnClickReturn.
    /// </summary>
    public string WhereToGo = "MENU";



    public void OnClickQuit()
    {

        Application.Quit();
    }

    public void OnClickCREDITS()
    {
        SetState(State.CREDITS);
    }

    public void OnClickPlay()
    {
        Instantiate(crystalToSpawn, new Vector3(0f, 0.8f, 0f), Quaternion.identity);

        SetState(State.GAME);
        spawnManager.SpawnManagement(true);

        emissionControl.emissiveTrigger();
    }

    /// <summary>
    /// WhereFrom must be exactly "MENU" or "GAME". Any other value unpauses spawning on return but
    /// leaves the tutorial panel showing.
    /// </summary>
    public void OnClickTutoriaPause(string WhereFrom)
    {
        // This is undone by Pause(false) in OnClickReturn.
        spawnManager.Pause(true);
        WhereToGo = WhereFrom;
        SetState(State.TUTORIAL);
    }
    public void OnClickReturn()
    {
        spawnManager.Pause(false);

        if (WhereToGo == "MENU")
        {
            SetState(State.MENU);
        }
        if (WhereToGo == "GAME")
        { SetState(State.GAME); }
    }

    public void OnClickMenu()
    {
        SetState(State.MENU);
    }

 
    public void SetState(State newState)
    {
        state = newState;
    }
}
