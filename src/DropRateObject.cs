/// <summary>
/// Pairs a drop object description with a short drop rate value.
/// </summary>
public class DropRateObject
{
    public DropObjectType dropObjectType;
    public short dropRate;

}
