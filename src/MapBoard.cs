using UnityEngine;

public class MapBoard : MonoBehaviour
{
	public int x;					//x좌표
	public int y;					//y좌표
	public int listIndex;			//배열 인덱스
	public bool blockSet = false;	//block이 set되었는가?
	/// <summary>
	/// Range 0 to 5 is given by the original comment; blockSet tells whether the value applies.
	/// </summary>
	public int blockType;			//Red, Blue, Green,...(0~5)
	public bool tileSet = false;	//tile이 set되었는가?
	public int tileType;			//타일 종류
	public bool obstacleSet = false;//set되었는가?
	public int obstacleType;		//obstacle type
	public bool topLayerSet = false;//TopLayer set 되었는가?
	public int topLayerType;		//Topspin, lego...
}
