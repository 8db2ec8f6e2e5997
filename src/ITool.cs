/// <summary>
/// A station the player uses by facing it: ActivateTool shows its label, or its progress while it is
/// busy, and activates it.
/// </summary>
public interface ITool
{
    bool inUse { get; }
    string messageOnButton { get; }
    /// <summary>
    /// Progress of the current use, from 1 down to 0.
    /// </summary>
    float timeToUse { get; }
    void Activate();
}
