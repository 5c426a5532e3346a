// Small replacement for CustomEvent, the base of GameEvents: an event that carries its type.
public class CustomEvent
{
    public string type;

    public CustomEvent(string eventType) { type = eventType; }
}
