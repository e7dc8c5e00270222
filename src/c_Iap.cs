/// <summary>
/// Serializable container holding a single string Payload.
/// </summary>
[System.Serializable]
public class c_Iap
{
    public string Payload;
}
