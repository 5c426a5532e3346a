/*
 * Shows one fighter's health as the fill of a child Mask image and labels the bar with the
 * matching name hint in upper case. The bar reads full until Game assigns cc, and player 2's fill
 * origin is flipped so it drains from the opposite end.
 */
using UnityEngine;

public class HealthBarController : MonoBehaviour {

    private UnityEngine.UI.Image maskImage;

    public CharacterControl cc;

    public int Player = 1;

	// Use this for initialization
	void Start () {
        maskImage = transform.FindChild("Mask").GetComponent<UnityEngine.UI.Image>();
        transform.FindChild("Player Name").GetComponent<UnityEngine.UI.Text>().text = GetPlayerName().ToUpper();
        if (Player == 2)
            maskImage.fillOrigin = 1;
	}
	
	// Update is called once per frame
	void Update () {
        maskImage.fillAmount = GetHealth();
	}

    private float GetHealth()
    {
        if (cc == null)
            return 1;
        return cc.health;
    }

    private string GetPlayerName()
    {
        if (Player == 1)
            return Game.player1NameHint;
        return Game.player2NameHint;
    }
}
