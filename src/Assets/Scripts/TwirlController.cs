/*
 * While isEnabled is set, turns on this object's Twirl effect and each frame centres it on
 * Player1's viewport position while oscillating its radius.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TwirlController : MonoBehaviour
{
    public bool isEnabled;

    Twirl twirlEffect;

    Vector2 start = new Vector2(0.5f, 0.5f);
    Vector2 end = new Vector2(1, 1);


    // Use this for initialization
    void Start()
    {
        twirlEffect = GetComponent<Twirl>();
        // The effect stays off until Update sees isEnabled, and Update never switches it back off.
        twirlEffect.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isEnabled)
        {
            return;
        }

        twirlEffect.enabled = true;

        float speed = 0.9f;
        float x = Mathf.PingPong(Time.time * speed, 1);
        // y runs at 0.4 of x's rate: x sweeps 0 to 1 in about 1.1 s, y in about 2.8 s.
        float y = Mathf.PingPong(Time.time * speed * 0.4f, 1);

        Vector3 pos = GameObject.Find("Player1").transform.position;
        Vector3 screenPosition = Camera.main.WorldToViewportPoint(pos);

        twirlEffect.radius = new Vector2(x, y);
        twirlEffect.center = new Vector2(screenPosition.x, screenPosition.y);
    }
}
