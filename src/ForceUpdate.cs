/// <summary>
/// Update notice from the version check. force == 1 means the player cannot skip the update.
/// </summary>
[System.Serializable]
public class ForceUpdate
{
    public int version;
    public int force;
    public string title;
    public string message;
    public string link;
}
