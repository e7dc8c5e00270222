using UnityEngine;
using UnityEngine.UI;

public class CheckBox : Singleton<CheckBox>
{
	private GameObject[] checkBox;
	private MaptoolManager manager;

	protected CheckBox()
	{
	}

	private void Start()
	{
		manager = MaptoolManager.Instance;
		checkBox = new GameObject[11];
		for (int i = 0; i < 11; ++i)
		{
			// Each box is the first child of the i-th child, so this object needs at least 11
			// children.
			checkBox[i] = transform.GetChild(i).GetChild(0).gameObject;
		}
	}

	public void MapToolCheckBox(int num)
	{
		TPLevel level;
		// selectedSubLevel 1 means the main level, and 2 or more indexes subLevel from 0, e.g. 3
		// selects subLevel[1].
		if (manager.selectedSubLevel == 1)
			level = manager.totalLevel[manager.currentLevel - 1];
		else
			level = manager.totalLevel[manager.currentLevel - 1].subLevel[manager.selectedSubLevel - 2];

		if (!checkBox[num].activeInHierarchy)
		{
			checkBox[num].SetActive(true);

			//lineDrop 전체
			if (num == 9)
			{
				for (int i = 0; i < num; ++i)
				{
					checkBox[i].SetActive(true);
					if (manager.SearchCanDropPoint(i) == false)
						checkBox[i].SetActive(false);
				}
			}
			//startdrop
			else if (num == 10)
			{
				level.dropAtStart = true;
			}
			//일반
			else
			{
				if (manager.SearchCanDropPoint(num) == false)
					checkBox[num].SetActive(false);
			}
		}
		else
		{
			checkBox[num].SetActive(false);

			//lineDrop 전체
			if (num == 9)
			{
				for (int i = 0; i < num; ++i)
				{
					checkBox[i].SetActive(false);
					//not startdrop
					for (int j = 0; j < level.line[i].canDropPoint.Count; ++j)
					{
						//img
						int temp = level.line[i].canDropPoint[j];
						Destroy(manager.mapBoard[temp].transform.GetChild(manager.mapBoard[temp].transform.childCount - 1).gameObject);
					}
					level.line[i].canDropPoint.Clear();
				}
			}
			//startdrop
			else if (num == 10)
			{
				level.dropAtStart = false;
			}
			else
			{
				//not startdrop
				for (int j = 0; j < level.line[num].canDropPoint.Count; ++j)
				{
					//img
					int temp = level.line[num].canDropPoint[j];
					Destroy(manager.mapBoard[temp].transform.GetChild(manager.mapBoard[temp].transform.childCount - 1).gameObject);
				}
				level.line[num].canDropPoint.Clear();
			}
		}

		manager.DropPointSprite();
	}

	public void ChangedLevelCheckBox()
	{
		TPLevel level;
		if (manager.selectedSubLevel == 1)
			level = manager.totalLevel[manager.currentLevel - 1];
		else
			level = manager.totalLevel[manager.currentLevel - 1].subLevel[manager.selectedSubLevel - 2];

		for (int i = 0; i < 9; ++i)
		{
			if(level.line[i].canDropPoint.Count != 0)
			{
				checkBox[i].SetActive(true);
			}
			else
			{
				checkBox[i].SetActive(false);
			}
		}

		// The start-drop box reads currentLevelData rather than the level chosen above, and box 9
		// is reset to off on each resync.
		if (manager.currentLevelData.dropAtStart)
		{
			checkBox[10].SetActive(true);
		}
		else
		{
			checkBox[10].SetActive(false);
		}

		checkBox[9].SetActive(false);
	}
}
