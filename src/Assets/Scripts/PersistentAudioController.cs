/*
 * Plays each clip on a throwaway copy of a hidden child template, so sounds continue across scene
 * loads. Awake must capture the template before any Play call. Each Play clones the template,
 * starts the clip and passes its length to the callback component, which destroys the copy when
 * the sound ends.
 */
using UnityEngine;
using System;

public class PersistentAudioController : MonoBehaviour
{
  static GameObject prefab;

  public static void Play(string clipName, Action callback = null) {
    AudioClip clip = Resources.Load<AudioClip>(clipName);
    Play(clip, callback);
  }

  public static void Play(AudioClip clip, Action callback = null) {
    if (prefab == null) {
      Debug.LogError("Something tried playing a sound before PersistentAudioController was setup");
      return;
    }
    GameObject g = GameObject.Instantiate(prefab);
    g.transform.parent = prefab.transform.parent;
    g.SetActive(true);

    g.GetComponent<AudioSource>().clip = clip;
    g.GetComponent<AudioSource>().Play();

    PersistentAudioCallbackController callbackController = g.GetComponent<PersistentAudioCallbackController>();
    callbackController.callback = callback;
    // Using the clip length makes the callback fire, and the copy disappear, just as the sound
    // finishes.
    callbackController.delay = clip.length;
    callbackController.Init();
  }

  void Awake() {
    // The template stays inactive; only the clones Play makes are activated.
    PersistentAudioController.prefab = transform.FindChild("Prefab").gameObject;
    PersistentAudioController.prefab.SetActive(false);
    DontDestroyOnLoad(gameObject);
  }
}
