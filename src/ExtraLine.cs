using UnityEngine;

public class ExtraLine : MonoBehaviour
{
	public int x;					//x좌표
	public int y;					//y좌표
	public int listIndex;			//배열 인덱스
	public bool blockSet = false;	//set되었는가?

	/// <summary>
	/// -1 means no block type is set.
	/// </summary>
	public int blockType = -1;		//Red, Blue, Green,...(0~5)
}
