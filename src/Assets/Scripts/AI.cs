/*
 * Drives a CharacterControl as a computer player: each frame it clears the AI inputs, then in
 * gameplay walks toward the other player until within doorReach, presses fire1 in reach and fire2
 * or fire3 beyond the throw distances; at FINISH it presses fire1 for one frame only.
 */
using UnityEngine;

public class AI : MonoBehaviour {

    public float doorReach = 1.2f;
    public float throwDistance = 4f;
    public float bigThrowDistance = 8f;

    private CharacterControl cc;
    private bool didFatality = false;

	// Use this for initialization
	void Start () {
        cc = GetComponent<CharacterControl>();
        cc.isAI = true;
	}
	
	// Update is called once per frame
	void Update () {
        cc.horizontalDirection_AI = 0;
        cc.fire1_AI = false;
        cc.fire2_AI = false;
        cc.fire3_AI = false;

        if (!cc.isAlive)
            return;

        if (Game.gameState == GameState.FINISH)
        {
            cc.fire1_AI = !didFatality;
            didFatality = true;
            return;
        }

        if (Game.gameState != GameState.GAMEPLAY)
            return;

        GameObject otherPlayer = Game.player1 == gameObject ? Game.player2 : Game.player1;
        float distance = otherPlayer.transform.position.x - transform.position.x;

        if (Mathf.Abs(distance) > doorReach)
            cc.horizontalDirection_AI = Mathf.Sign(distance);
        else
            cc.fire1_AI = true;

        // At distance 5 it walks and throws (5 > 4) but holds the big throw (5 < 8).
        cc.fire2_AI = Mathf.Abs(distance) > throwDistance;
        cc.fire3_AI = Mathf.Abs(distance) > bigThrowDistance;
	}
}
