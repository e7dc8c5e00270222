using System.Collections.Generic;
using UnityEngine;

public class LineDrop : MonoBehaviour
{
	public List<Blocks> blocks;				//블럭 갯수
	/// <summary>
	/// Holds mapBoard indices; the lists are created here so they are never null.
	/// </summary>
	public List<int>	canDropPoint;		//mapBoard에 set 되어있는 배열 인덱스들

	public LineDrop()
	{
		blocks = new List<Blocks>();
		canDropPoint = new List<int>();
	}
}
