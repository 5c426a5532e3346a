/*
 * Defines string event names for sound cues, and an event type whose constructor hands CustomEvent
 * an empty type and then stores the one given.
 */
using UnityEngine;

public class GameEvents : CustomEvent {

    public static string PLAY_DOOR_OPEN = "PLAY_DOOR_OPEN";
    public static string PLAY_DOOR_SHUT = "PLAY_DOOR_SHUT";
    public static string PLAY_GLASS_SMASH = "PLAY_GLASS_SMASH";
    public static string PLAY_HIT_BIG = "PLAY_HIT_BIG";
    public static string PLAY_HIT_SMALL = "PLAY_HIT_SMALL";
    public static string PLAY_THROW_01 = "PLAY_THROW_01";

    public GameEvents(string eventType = "") : base(string.Empty) {
        type = eventType;
    }
}
