using System.Collections.Generic;
using UnityEngine;

public class DropDataList : MonoBehaviour {

    public HexaObject blockdata;
    public List<DropData> dropdataList;

    /// <summary>
    ///블럭당 드롭 리스트 
    /// </summary>
    public DropDataList()
    {
        // The list is created here so addDropData can be called before init without a null list.
        this.dropdataList = new List<DropData>();
    }

    /// <summary>
    /// 드롭데이터 에셋 가져옴
    /// </summary>
    /// <param name="_blockdata"></param>
    public void init(HexaObject _blockdata)
    {
        this.blockdata = _blockdata;
    }

    /// <summary>
    /// 드롭 데이터 추가
    /// 직전 데이터와 위치가 같으면 추가하지 않음 (freeze 제외)
    /// </summary>
    /// <param name="_point"></param>
    /// <param name="_drowCount"></param>
    public void addDropData(DataPos _point, int _drowCount, bool _isdown, bool _isfreeze = false)
    {
        DropData _data = new DropData(_point, _drowCount, _isdown, _isfreeze);
        
        // Skips a step whose cell equals the last stored one, so repeated requests for the same
        // cell do not queue duplicate moves; frozen steps are always added even when the cell
        // repeats.
        if (dropdataList.Count > 0 && _data.dropPoint.x == dropdataList[dropdataList.Count - 1].dropPoint.x && _data.dropPoint.y == dropdataList[dropdataList.Count - 1].dropPoint.y && _isfreeze == false)
        {
        }
        else
        {
            dropdataList.Add(_data);
        }
    }
}
