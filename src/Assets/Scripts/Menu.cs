/*
 * Button handlers that set Game.gameMode, a static that survives the scene load, and then open the
 * gameplay scene; Exit quits.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public void LoadSinglePlayer()
    {
        Game.gameMode = GameMode.SinglePlayer;
        Application.LoadLevel("gameplay");
    }

    public void LoadMultiPlayer()
    {
        Game.gameMode = GameMode.MultiPlayer;
        Application.LoadLevel("gameplay");
    }

    public void Exit()
    {
        Application.Quit();
    }

}
