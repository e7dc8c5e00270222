/*
 * Handles map-tool buttons: moving between levels, adding a stage locally and on the server,
 * showing cell coordinate labels, choosing and copying drop lines, and switching announcement
 * panels. It reads and writes the manager's current level, selected line, selected sub-level and
 * level dropdown; the level and stage buttons do nothing while isServerNetworking is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIButton : Singleton<UIButton> {

	MaptoolManager manager;

	public Transform lineButton;

	CheckBox checkBox;

	public GameObject txt;

	GameObject[] coordinate;

    public GameObject poketAnnounce;
    public GameObject warpHoleAnnounce;

    int level;

	protected UIButton() {}	

	// Use this for initialization
	void Start () {

		manager = Singleton<MaptoolManager>.Instance;
		checkBox = Singleton<CheckBox>.Instance;

		// The board has five columns of nine cells (even i) and four of eight (odd i), 45 + 32 =
		// 77; child 0 of each cell is its coordinate label.
		coordinate = new GameObject[9*5+8*4];

		int k = 0;

		for (int i = 0; i < 9; i++) {
			int j;
			if (i % 2 == 0) {
				j = 9;
			} else {
				j = 8;
			}

			for (int m = 0; m < j; m++) {
				coordinate [k] = manager.mapPanelContents.GetChild (i).GetChild (m).GetChild (0).gameObject;
				k += 1;
			}
		}


	}
	
	public void LevelUp() {


		if (manager.isServerNetworking) {
			return;
		}
		level = manager.currentLevel;

		// currentLevel is 1-based and the dropdown index is level-1, so value level selects the
		// next level; with two stages the last is 30, and 31 > 30 stops.
		if (level + 1 > (manager.totalStage.Count) * 15) {
			return;
		}
		manager.levelDropdown.value = level;

	}

	public void LevelDown() {
		if (manager.isServerNetworking) {
			return;
		}
		manager.loadingObject.GetComponent<Text> ().color = Color.white;
		manager.loadingObject.SetActive (true);
		manager.loadingStart = true;
		level = manager.currentLevel;

		if (level == 1) {
			return;
		}

		// Index level-2 selects the previous level.
		manager.levelDropdown.value = level - 2;
	}

	public void CreateNewStage() {
		if (manager.isServerNetworking) {
			return;
		}
		// The new stage takes the old stage count as its index, so its levels continue the
		// numbering: with two stages it makes levels 31 to 45, and after Add firstNum is
		// (3-1)*15+1 = 31.
		TPStage newStage = new TPStage (manager.totalStage.Count);
		manager.totalStage.Add(newStage);

		int firstNum = (manager.totalStage.Count-1) * 15 + 1;
		for (int i = firstNum; i < firstNum + 15; i++) {
			manager.levelDropdown.options.Add (new Dropdown.OptionData ("LEVEL " + i));
		}

		manager.ShowConsole ("Create New Stage Complete!");

		//Create New Stage another StageID insert to spec_game
		JSONObject paramsObject = new JSONObject(JSONObject.Type.OBJECT);
		paramsObject.AddField ("cmd", "set_new_stage");
		paramsObject.AddField ("id", 1);


		JSONObject commandObject = new JSONObject(JSONObject.Type.OBJECT);
		// stage_id is the new 1-based stage count, sent to table spec_game_c whatever isDB holds.
		commandObject.AddField ("stage_id", manager.totalStage.Count); 
		commandObject.AddField ("table", "spec_game_c");


		paramsObject.AddField ("params", commandObject);

		string jsonString = paramsObject.Print (false);
		Debug.Log ("string : " + jsonString);

		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add ("commands", jsonString);
		manager.CallforGameDataByBestHTTP (dic);
	}


	public void ShowCoordinate(bool active) {

		if (active) {
			for (int i = 0; i < 9*5+8*4; i++) {
				coordinate [i].SetActive (true);
			}
		} else {
			for (int i = 0; i < 9*5+8*4; i++) {
				coordinate [i].SetActive (false);
			}
		}
	}

	public void LineSelectButton(int num) {
		LineDrop currentLine;
		if (manager.selectedSubLevel == 1) {
			currentLine = manager.totalLevel [manager.currentLevel - 1].line [manager.selectedLine];
		} else {
			currentLine = manager.totalLevel [manager.currentLevel - 1].subLevel [manager.selectedSubLevel-2].line [manager.selectedLine];
		}

		// Before switching, each block of the line being left is replaced by a copy holding only
		// color and drop rate, which clears its input reference.
		for (int i = 0; i < currentLine.blocks.Count; i++) {
			Blocks tmpBlock = new Blocks ();
			tmpBlock.blockColor = currentLine.blocks [i].blockColor;
			tmpBlock.dropRate = currentLine.blocks [i].dropRate;
			tmpBlock.input = null;
			currentLine.blocks [i] = tmpBlock;
		}


		lineButton.GetChild (manager.selectedLine).GetComponent<Image> ().color = Color.white;
		manager.selectedLine = num;
		manager.InitDropRateWindow ();
		manager.DropRateWindowSize();

		lineButton.GetChild (num).GetComponent<Image> ().color = new Color (159.0f / 255.0f, 161.0f / 255.0f, 25.0f / 255.0f, 255.0f / 255.0f);
	}

	/// <summary>
	/// Makes the other eight lines match the selected one: it trims or pads them with new Blocks
	/// until the counts agree, then copies color and drop rate but not input.
	/// </summary>
	public void SetUpAllButton() {
		TPLevel currentLevel;

		if (manager.selectedSubLevel == 1) {
			currentLevel = manager.totalLevel [manager.currentLevel - 1];
		} else {
			currentLevel = manager.totalLevel [manager.currentLevel - 1].subLevel [manager.selectedSubLevel - 2];
		}

		for (int i = 0; i < 9; i++) {

			if (i == manager.selectedLine) {
				continue;
			}
			while (currentLevel.line [manager.selectedLine].blocks.Count != currentLevel.line [i].blocks.Count) {
				if (currentLevel.line [manager.selectedLine].blocks.Count < currentLevel.line [i].blocks.Count) {
					currentLevel.line [i].blocks.RemoveAt (currentLevel.line [i].blocks.Count - 1);
				} else {
					currentLevel.line [i].blocks.Add (new Blocks ());
				}
			}


			for (int j = 0; j < currentLevel.line [manager.selectedLine].blocks.Count; j++) {
				currentLevel.line [i].blocks [j].blockColor = currentLevel.line [manager.selectedLine].blocks [j].blockColor;
				currentLevel.line [i].blocks [j].dropRate = currentLevel.line [manager.selectedLine].blocks [j].dropRate;
			}

		}

	}

	/// <summary>
	/// Hides both announcements when poketAnnounce is active in the hierarchy;
	/// ConsoleWindowSwitchObstacleAndTop shows both again.
	/// </summary>
	public void ConsoleWindowSwitchTileAndBlock(bool tileAndBlock){
		if (poketAnnounce.activeInHierarchy) {
			poketAnnounce.SetActive (false);
            warpHoleAnnounce.SetActive(false);
		}

	}

	public void ConsoleWindowSwitchObstacleAndTop(bool obstacleAndTop){
		if (!poketAnnounce.activeInHierarchy) {
			poketAnnounce.SetActive (true);
            warpHoleAnnounce.SetActive(true);
        }
	}


}
