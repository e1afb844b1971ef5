/*
 * Menu buttons that quit or switch the shared StateMachine.instance to GAME or TUTORIAL.
 */
using UnityEngine;

public class StateMenu : MonoBehaviour
{
    public void OnClickQuit()
    {
        Application.Quit();
    }
    public void OnClickPlay()
    {
        Debug.Log("clic");
        StateMachine.instance.SetState(State.GAME);
    }
    public void OnClickTutorial()
    {
        Debug.Log("clic");
        StateMachine.instance.SetState(State.TUTORIAL);
    }

}
