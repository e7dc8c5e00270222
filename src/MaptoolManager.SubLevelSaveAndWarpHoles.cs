/*
 * Builds the server commands that save or add sub-levels, moves between levels and sub-levels,
 * keeps a three-line console, and manages warp-hole pairs. Throughout, selectedSubLevel 1 means
 * the main level totalLevel[currentLevel-1], and any higher value n means that level's
 * subLevel[n-2], so a sub-level's save order equals n. Warp holes are a flat list per level: each
 * even slot is an entry, the next odd slot is its exit, and -1 marks a slot freed for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using JsonFx.Json;


public partial class MaptoolManager : Singleton<MaptoolManager> {

	/// <summary>
	/// Serializes only a sub-level, so selectedSubLevel must be 2 or more; the star points and move
	/// count come from the parent level. The table suffix follows isDB: 0 gives a, 1 gives b, any
	/// other value gives c.
	/// </summary>
	public string ParseSubMapDataToString() {

		string blockDataString = string.Empty;
		string tileDataString = string.Empty;
		string blockAddData = string.Empty;

		TPLevel tmp = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
		blockDataString = ConvertBlockDataObjectListToText(tmp.mapBoard);
		tileDataString =  ConvertTileDataObjectListToText(tmp.mapBoard);

		blockAddData = ConvertBlockDataObjectListToText(tmp.extraLine);
		ConvertDropRateToText();
		ConvertCollectListToText();

		JSONObject paramsObject = new JSONObject(JSONObject.Type.OBJECT);
		paramsObject.AddField ("id", 0);

		JSONObject commandObject = new JSONObject(JSONObject.Type.OBJECT);
		// An existing row is updated by gid and order. A new row is inserted with gid and order
		// in datas.
		if (isMapExist) {
			commandObject.AddField ("op", "update"); 
			JSONObject whereObject = new JSONObject(JSONObject.Type.OBJECT);
			whereObject.AddField ("gid", currentLevel);
			whereObject.AddField ("order", selectedSubLevel);
			commandObject.AddField ("where", whereObject); 
		} else {
			commandObject.AddField ("op", "insert"); 
		}

		if (isDB == 0) {
			commandObject.AddField ("from", "spec_game_sub_a");
		} else if (isDB == 1) {
			commandObject.AddField ("from", "spec_game_sub_b");
		} else {
			commandObject.AddField ("from", "spec_game_sub_c");
		}

		JSONObject datasObject = new JSONObject(JSONObject.Type.OBJECT);
		if (!isMapExist) {
			datasObject.AddField ("gid", currentLevel);
			datasObject.AddField ("order", selectedSubLevel);
		}
		datasObject.AddField ("block_data", blockDataString);
		datasObject.AddField ("tile_data", tileDataString);
		datasObject.AddField ("block_data_add", blockAddData);
		datasObject.AddField ("game_mode", tmp.mode);
		datasObject.AddField ("drop_rate", dropString);
		datasObject.AddField ("collect_data", collectString);
		datasObject.AddField ("random_data", randomData);
		datasObject.AddField ("star_point_1", totalLevel[currentLevel-1].scoreGoal[0].ToString());
		datasObject.AddField ("star_point_2", totalLevel[currentLevel-1].scoreGoal[1].ToString());
		datasObject.AddField ("star_point_3", totalLevel[currentLevel-1].scoreGoal[2].ToString());
		datasObject.AddField ("moves", totalLevel[currentLevel-1].leftMove.ToString());
		datasObject.AddField ("is_drop", tmp.dropAtStart ? "1" : "0");

		commandObject.AddField ("datas", datasObject);
		paramsObject.AddField ("params", commandObject);


		// The command is returned for the caller to send; no request is made here.
		string jsonString = paramsObject.Print (false);
		Debug.Log ("string : " + jsonString);

		return jsonString;
	}
		
	/// <summary>
	/// Inserts an empty sub-level on the server and locally, at order subLevel.Count + 2 because
	/// order 1 is the main level: with two sub-levels (orders 2 and 3) the new one gets 4. The
	/// local empty strings below shadow the class members of the same names, so every data field is
	/// sent blank.
	/// </summary>
	public void SubLevelPlus() {
		JSONObject paramsObject = new JSONObject(JSONObject.Type.OBJECT);
		paramsObject.AddField ("cmd", "set_data");
		paramsObject.AddField ("id", 0);


		JSONObject commandObject = new JSONObject(JSONObject.Type.OBJECT);
			commandObject.AddField ("op", "insert"); 

			JSONObject whereObject = new JSONObject(JSONObject.Type.OBJECT);
			whereObject.AddField ("gid", currentLevel);
			commandObject.AddField ("where", whereObject); 

		if (isDB == 0) {
			commandObject.AddField ("from", "spec_game_sub_a");
		} else if (isDB == 1) {
			commandObject.AddField ("from", "spec_game_sub_b");
		} else {
			commandObject.AddField ("from", "spec_game_sub_c");
		}



		string blockDataString = string.Empty;
		string tileDataString = string.Empty;
		string blockAddData = string.Empty;
		string dropString = string.Empty;
		string collectString = string.Empty;
		string randomData = string.Empty;

		JSONObject datasObject = new JSONObject(JSONObject.Type.OBJECT);
		datasObject.AddField ("gid", currentLevel);
		datasObject.AddField ("order", totalLevel[currentLevel-1].subLevel.Count + 2);
		datasObject.AddField ("block_data", blockDataString);
		datasObject.AddField ("tile_data", tileDataString);
		datasObject.AddField ("block_data_add", blockAddData);
		datasObject.AddField ("game_mode", 0);
		datasObject.AddField ("drop_rate", dropString);
		datasObject.AddField ("collect_data", collectString);
		datasObject.AddField ("random_data", randomData);
		datasObject.AddField ("is_drop", false);

		commandObject.AddField ("datas", datasObject);
		paramsObject.AddField ("params", commandObject);

		string jsonString = paramsObject.Print (false);
		Debug.Log ("string : " + jsonString);


		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add ("commands", jsonString);
		SubCallforGameDataByBestHTTP2 (dic);

		// The dropdown entry is added before subLevel.Add so both read the same Count; swapping
		// them would number the new sub-level one higher.
		subLevelDropdown.options.Add (new Dropdown.OptionData(string.Empty + currentLevel + " - " + (totalLevel[currentLevel-1].subLevel.Count + 2)));
		totalLevel[currentLevel-1].subLevel.Add (new TPLevel(totalLevel[currentLevel-1].subLevel.Count + 2));
	}

	/// <summary>
	/// The code treats dropdown index n-1 as order n, so value selectedSubLevel-2 steps back one;
	/// nothing happens on the main level or while isServerNetworking is set.
	/// </summary>
	public void SubLevelDown() {
		if (isServerNetworking) {
			return;
		}
		if ((selectedSubLevel - 1) > 0) {
			subLevelDropdown.value = selectedSubLevel - 2;
		}
	}

	public void SubLevelUp() {
		if (isServerNetworking) {
			return;
		}
		// A next entry exists while selectedSubLevel-1 is below the sub-level count: with two
		// sub-levels, order 3 gives 2 < 2 and stays put.
		if (((selectedSubLevel - 1) < totalLevel[currentLevel-1].subLevel.Count)) {
			subLevelDropdown.value = selectedSubLevel;
		}
	}


	/// <summary>
	/// Marks an edit, so LevelSelect ignores end-edit events that carry no change.
	/// </summary>
	public void ValueChange(string str) {
		valueChange = true;
	}

	/// <summary>
	/// Acts only when the field was edited and editing ended with Enter; it resets to the main
	/// level, sets dropdown index to the 1-based level minus one, and int.Parse throws on
	/// non-numeric text.
	/// </summary>
	public void LevelSelect(string str) {
		if (isServerNetworking) {
			return;
		}
		if (!valueChange)
			return;
		
		if (!Input.GetKeyDown(KeyCode.Return) && !Input.GetKeyDown(KeyCode.KeypadEnter)) {
			return;
		}
		loadingObject.GetComponent<Text> ().color = Color.white;
		loadingObject.SetActive (true);
		loadingStart = true;

		int level = int.Parse (str);
		selectedSubLevel = 1;
		levelDropdown.value = level - 1;
		Debug.Log ("Load level" + level);


		valueChange = false;
	}

	// Use this for initialization
	void Start () {
		// The two older console lines are drawn at half alpha and the newest at full, matching the
		// scroll in ShowConsole.
		Color originColor = new Vector4 (1, 1, 1, 0.5f);
		Color highlightColor = new Vector4 (1, 1, 1, 1f);
		consoleTxtLineOne.text = string.Empty;
		consoleTxtLineOne.color = originColor;
		consoleTxtLineTwo.text = string.Empty;
		consoleTxtLineTwo.color = originColor;
		consoleTxtLineThree.text = string.Empty;
		consoleTxtLineThree.color = highlightColor;
		stageTxt.text = "STAGE " + currentStage;

	}


	/// <summary>
	/// Scrolls the console up one line; txt becomes the bright bottom line.
	/// </summary>
	public void ShowConsole(string txt) {
		consoleTxtLineOne.text = consoleTxtLineTwo.text;
		consoleTxtLineTwo.text = consoleTxtLineThree.text;
		consoleTxtLineThree.text = txt;
		stageTxt.text = "STAGE " + currentStage;
	}
		
	/// <summary>
	/// Puts a warp-hole end for listIndex in the first -1 slot, or appends it if none is free, then
	/// labels tile tmp with its pair number.
	/// </summary>
	public void RemovedWarpHoleIndexCheck(Transform tmp, int listIndex) {
		TPLevel designatedLevel;
		if (selectedSubLevel == 1) {
			designatedLevel = totalLevel[currentLevel-1];
		} else {
			designatedLevel = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
		}
		int removedIndex = -1;
		for (int i = 0; i < designatedLevel.warpHole.Count; i++) {
			if (designatedLevel.warpHole [i] == -1) {
				removedIndex = i;
				break;
			}
		}

		if (removedIndex == -1) {
			designatedLevel.warpHole.Add (listIndex);
			// After appending, an odd Count means the new slot is even, an entry. Example: [5,7]
			// plus 10 gives Count 3, slot 2, the entry image and label 2/2+1 = 2; filling the gap
			// in [5,-1,9] gives slot 1, the exit image and label 1.
			if (designatedLevel.warpHole.Count % 2 == 1) {
				tmp.GetComponent<Image> ().sprite = blockImage [selectedBlock];
			} else {
				tmp.GetComponent<Image> ().sprite = warpHoleDownImage;
			}
			removedIndex = designatedLevel.warpHole.Count - 1;
		} else {
			designatedLevel.warpHole [removedIndex] = listIndex;
			if (removedIndex % 2 == 0) {
				tmp.GetComponent<Image> ().sprite = blockImage [selectedBlock];
			} else {
				tmp.GetComponent<Image> ().sprite = warpHoleDownImage;
			}
		}

		Transform newText = Instantiate(numberingText).transform;
		newText.parent = tmp;
		newText.position = tmp.position;
		newText.GetComponent<Text> ().text = (removedIndex / 2 + 1).ToString ();


	}

	/// <summary>
	/// Only the last slot is removed outright; any other becomes -1 so later entries keep their
	/// even or odd position and thus their pairing.
	/// </summary>
	public void WarpHoleRemove(int index) {
		TPLevel designatedLevel;
		if (selectedSubLevel == 1) {
			designatedLevel = totalLevel[currentLevel-1];
		} else {
			designatedLevel = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
		}
		int i = 0;
		for (; i < designatedLevel.warpHole.Count; i++) {
			if (designatedLevel.warpHole [i] == index) {
				break;
			}
		}

		if (i == (designatedLevel.warpHole.Count - 1)) {
			designatedLevel.warpHole.RemoveAt (i);
		} else {
			designatedLevel.warpHole [i] = -1;
		}


	}

	/// <summary>
	/// Previews the next placement: it finds the slot RemovedWarpHoleIndexCheck fills next, the
	/// first -1 or the list end. Example: [5,7,10] has no gap, so warpHoleNum is 3, odd, giving the
	/// exit image and number 3/2+1 = 2.
	/// </summary>
	public void ShowWarpHoleNum() {
		TPLevel designatedLevel;
		if (selectedSubLevel == 1) {
			designatedLevel = totalLevel[currentLevel-1];
		} else {
			designatedLevel = totalLevel[currentLevel-1].subLevel[selectedSubLevel-2];
		}
		int warpHoleNum = 0;
		for(; warpHoleNum<designatedLevel.warpHole.Count ; warpHoleNum++) {
			if (designatedLevel.warpHole [warpHoleNum] == -1) {
				break;
			}
		}
		int str = 0;
		str = warpHoleNum / 2 + 1;
		Text txt = selectedBlockImage.transform.GetChild (0).GetComponent<Text> ();
		txt.text = str.ToString ();

		if (warpHoleNum % 2 == 0) {
			selectedBlockImage.sprite = blockImage[itemLayerCount[2]];
			panelBlockImage.sprite = blockImage[itemLayerCount[2]];
		} else {
			selectedBlockImage.sprite = warpHoleDownImage;
			panelBlockImage.sprite = warpHoleDownImage; 
		}
	}
	}
