/*
 * Holds one drop step for a block: the target board position, a count, and flags for moving down
 * and for freezing.
 */
using UnityEngine;

public class DropData{
    public int dropCount;
    public bool isDown;
    public bool isFreeze;
    public DataPos dropPoint = new DataPos();

    public DropData(DataPos _dropPoint, int _dropCount, bool _isdown, bool _isFreeze = false)
    {
        this.dropPoint = _dropPoint;
        this.dropCount = _dropCount;
        this.isDown = _isdown;
        this.isFreeze = _isFreeze;
    }
}
