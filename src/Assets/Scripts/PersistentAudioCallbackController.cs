/*
 * Keeps its object alive across scene loads, then after delay seconds runs the optional callback
 * and destroys the object.
 */
using System;
using UnityEngine;

public class PersistentAudioCallbackController: MonoBehaviour
{
  public Action callback;
  public float delay;

  public void Init() {
    DontDestroyOnLoad(gameObject);
    Invoke("run", delay);
  }

  void run() {
    if (callback != null)
      callback();
    Destroy(gameObject);
  }
}
