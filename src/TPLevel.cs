/*
 * Holds one editable level: goals, nine drop lines, map cells, warp holes and any sub-levels,
 * which are TPLevel objects themselves. Construction reads the manager's map panel, so the manager
 * and its panel must exist first.
 */
using UnityEngine;
using System.Collections.Generic;

public class TPLevel {

	MaptoolManager manager;

	public int level;
	public int mode;
   	public bool dropAtStart;

	//패스 찾는 게임
	public int pathFindStartIndex;
	public int pathFindEndIndex;

	//맨처음 생성시에만 
	public LineDrop[] line;
	//스코어 목표
	public int[] scoreGoal;
	public int leftMove;
	public List<GoalObject> goalObject;
	public List<MapBoard> mapBoard;
	public List<ExtraLine> extraLine;
	public List<int> poketBall;
	public List<int> pathFind;
	public List<int> warpHole;

	public List<TPLevel> subLevel;



	public TPLevel(int num) {
		manager = Singleton<MaptoolManager>.Instance;
        subLevel = new List<TPLevel>();
		level = num;
		mode = 0;


		pathFindStartIndex = -1;
		pathFindEndIndex = -1;

		line = new LineDrop[9];
		for (int i = 0; i < 9; i++) {
			line [i] = new LineDrop ();
		}
		scoreGoal = new int[3];
		for (int i = 0; i < 3; i++) {
			scoreGoal [i] = 0;
		}


		goalObject = new List<GoalObject> ();

		mapBoard = new List<MapBoard> ();

		extraLine = new List<ExtraLine> ();

		poketBall = new List<int> ();

		pathFind = new List<int> ();

		warpHole = new List<int>();

		leftMove = 0;
		dropAtStart = false;

		InitMapBoard ();
	}
		

	//최초에 맵보드 초기화
	private void InitMapBoard() {
		for (int i = 0; i < 9; i++) {
			Transform column = manager.mapPanelContents.GetChild (i);
			int j;
			// Columns with nine cells start at y 0 and the others at y 1, and y steps by 2, so
			// neighbouring columns interleave; x is i/2, so column 1 with eight cells gets x 0 and
			// y 1, 3 … 15. listIndex is the cell's position in mapBoard.
			if (column.childCount == 9) {
				j = 0;
			} else {
				j = 1;
			}

			for (int k = 0; k < column.childCount; k++) {
				MapBoard mapBoard = new MapBoard ();
				this.mapBoard.Add (mapBoard);

				mapBoard.x = i / 2;
				mapBoard.y = j;
				mapBoard.listIndex = this.mapBoard.Count - 1;

				mapBoard.blockSet = false;
				mapBoard.blockType = -1;

				mapBoard.tileSet = false;
				mapBoard.tileType = -1;

				mapBoard.obstacleSet = false;
				mapBoard.obstacleType = -1;

				mapBoard.topLayerSet = false;
				mapBoard.topLayerType = -1;

				j += 2;
			}
		}
	}
}
