// Stand-in for Standard Assets' Twirl image effect: it holds its settings; a renderer would draw it, so nothing is drawn here.
namespace UnityStandardAssets.ImageEffects
{
    public class Twirl : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Vector2 radius;
        public UnityEngine.Vector2 center;
    }
}
