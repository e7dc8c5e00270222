/*
 * Map editor for an 81-cell board. Palette buttons pick a block colour, an obstacle or a tile
 * type; ClickMapButton applies that pick to one cell; LoadMap and SaveMap exchange the board with
 * a server through BestHTTP POST requests. The model is two parallel 81-slot lists, mapDataList
 * for blocks and tileDataList for tiles. ButtonObjects (cell backgrounds) and ButtonImage (block
 * overlays) are the views, using the same index. Each palette handler sets the other selections to
 * -2, so only one kind of edit is active. Start must run before any click or load because it
 * creates the lists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using JsonFx.Json;
using System;
using UnityEngine.SceneManagement;

public class MapTool : MonoBehaviour
{
	/// <summary>
	/// Cell backgrounds, indexed like tileDataList. Needs 81 entries, because LoadMapDataToShow
	/// resets every slot.
	/// </summary>
	public GameObject[] ButtonObjects;
	public GameObject[] ButtonImage;
	
	/// <summary>
	/// One block per board index 0 to 80, null where the cell has no block. SaveMap sends only the
	/// non-null slots.
	/// </summary>
	private List<BlockDataObject> mapDataList;
	/// <summary>
	/// -2 means no block edit is active. -1 is set both by the blank button and by every obstacle
	/// pick. Values 1 to 7 are the colours drawn in DrawBlock.
	/// </summary>
	private short selectedBlockColorType;
	/// <summary>
	/// -2 means nothing is placed, -1 means a plain coloured block, and 7 to 11 are obstacle types
	/// matching bombImage[0] to [4].
	/// </summary>
	private short selectedBlockType;
	
	private List<TileDataObject> tileDataList;
	/// <summary>
	/// -2 means the tile palette is off and 0 erases tiles. Any other value places a tile, and
	/// ClickMapButton replaces that value with 100 or 101 by row.
	/// </summary>
	private short selectedTileType;

	//Image
	public Image redImage;
	public Image orangeImage;
	public Image greenImage;
	public Image blueImage;
	public Image yellowImage;
	public Image pinkImage;
	public Image purpleImage;
	public Image blankImage;
	
	public Image tileImage;
	public Image[] bombImage;
	
	/// <summary>
	/// Holds the block_data and tile_data strings that accessData finds in the latest load
	/// response.
	/// </summary>
	private Dictionary<string, string> gameData;
	private string serverURL = "http://api.example/project/api.php";
	
	// Use this for initialization
	void Start ()
	{
		mapDataList = new List<BlockDataObject>();
		tileDataList = new List<TileDataObject>();
		
		// The inclusive bound gives 81 null slots, indexes 0 to 80. Every index derived from a
		// position must stay below 81.
		for(int i = 0; i <= 80; i++) {
			mapDataList.Add (null);
			tileDataList.Add(null);
		}
		
		selectedBlockColorType = -2;
		selectedTileType = -2;
		selectedBlockType = -2;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Posts a get_data command that selects from spec_game where gid is 1, sent as the single form
	/// field commands. The board is redrawn later in OnRequestFinished1, not when this returns.
	/// </summary>
	public void LoadMap() {
		
		JSONObject loadJson = new JSONObject(JSONObject.Type.OBJECT);
		loadJson.AddField("cmd", "get_data");
		loadJson.AddField("id", 0);
		
		JSONObject whereJson = new JSONObject(JSONObject.Type.OBJECT);
		whereJson.AddField("op", "select");
		whereJson.AddField("from", "spec_game");
		
		JSONObject subWhereJson = new JSONObject(JSONObject.Type.OBJECT);
		subWhereJson.AddField("gid", 1);
		
		whereJson.AddField("where", subWhereJson);
		loadJson.AddField("params", whereJson);
		
		string jsonString = loadJson.Print();
		Debug.Log ("string : " + jsonString);
		
		var _dic = new Dictionary<string, string>();
		_dic.Add("commands", jsonString);
		
		CallforGameDataByBestHTTP1(_dic);
	}
	
	
	#region server function
	void CallforGameDataByBestHTTP1(Dictionary<string, string> _obj) {
		BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(serverURL), BestHTTP.HTTPMethods.Post, OnRequestFinished1);
		
		//json字符串拼接。
		foreach(KeyValuePair<string,string> pair in _obj)
		{
			if(pair.Value == null) {
				Debug.LogWarning(pair.Key + " value is null");
			}
			else {
				request.AddField (pair.Key, pair.Value);
			}
		}
		
		request.Send();
	}
	
	/// <summary>
	/// Success means the request finished with a success response. Error and timeout states are
	/// only logged, so after the switch nothing acts differently on -1 than on 1.
	/// </summary>
	void OnRequestFinished1(BestHTTP.HTTPRequest _request, BestHTTP.HTTPResponse response) {
		int result = 0;
		
		Debug.Log (_request.State);
		switch (_request.State)
		{
			// The request finished without any problem.
		case BestHTTP.HTTPRequestStates.Finished:
			if (_request.Response.IsSuccess)
			{
				result = 0;
			}
			else
			{
				result = -1;
			}
			break;
			
			// The request finished with an unexpected error. The request's Exception property may contain more info about the error.
		case BestHTTP.HTTPRequestStates.Error:
			result = -1;
			break;
			
			// Connecting to the server is timed out.
		case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
			result = 1;
			break;
			
			// The request didn't finish in the given time.
		case BestHTTP.HTTPRequestStates.TimedOut:
			result = 1;
			break;
		}
		
		if (result == 0) 
		{
			Debug.Log ("response.DataAsText : " + response.DataAsText);									
			LoadMapDataToShow(response.DataAsText);
		}
		else 
		{
			Debug.Log ("error");
		}
	}
	
	/// <summary>
	/// Extracts the two data strings, converts them to object lists, blanks every cell, then draws
	/// tiles before blocks. The dictionary indexer throws KeyNotFoundException if the response
	/// lacked either key.
	/// </summary>
	void LoadMapDataToShow(string result) {
		if(gameData != null) {
			gameData = null;
		}
		gameData = new Dictionary<string, string>();
		
		JSONObject json = new JSONObject(result);
		accessData(json);
		
		Debug.Log ("tile!! : " + gameData["tile_data"]);
		Debug.Log ("block!! : " + gameData["block_data"]);
		
		List <BlockDataObject> blockObjectList = Singleton<DataParsingManager>.Instance.ConvertTextToBlockDataObjectList(gameData["block_data"]);
		List <TileDataObject> tileObjectList = Singleton<DataParsingManager>.Instance.ConvertTextToTileDataObjectList(gameData["tile_data"]);
		
		// All 81 slots and views are cleared first, so cells missing from the loaded data end up
		// empty instead of keeping earlier contents.
		for(int i = 0; i < mapDataList.Count; i++) {
			mapDataList[i] = null;
			tileDataList[i] = null;
			ButtonObjects[i].GetComponent<Image>().sprite = blankImage.sprite;
			ButtonImage[i].SetActive(false);
		}
		
		DrawTile(tileObjectList);
		DrawBlock(blockObjectList);
	}
	
	void DrawTile(List<TileDataObject> tileObject) {
		for(int i=0; i < tileObject.Count; i++) {
			int index = 0;
			
			int x;//왼 오른 순서 번호 ( 0 ~ 4)
			int y;//번호( 0 ~ 17)
			
			x = tileObject[i].positionX;
			y = tileObject[i].positionY;
			
			// Board rows come in pairs spanning 9 indexes. An even row y starts at (y/2)*9, and
			// the odd row after it starts 5 further on. Example: x=2, y=3 gives 1*9+2+5=16; x=4,
			// y=16 gives 8*9+4=76.
			if (y%2 == 0)
			{
				index = (y / 2 * 9) + x;
			}
			else
			{
				index = (y / 2 * 9) + x + 5;
			}
			
			// Only tile types 100 and 101 are drawn and stored; any other tile leaves the cell
			// blank.
			if(tileObject[i].tileType == 101 || tileObject[i].tileType == 100)  {
				ButtonObjects[index].gameObject.GetComponent<Image>().sprite = tileImage.sprite;
				tileDataList[index] = tileObject[i];
			}
			
		}
	}
	
	/// <summary>
	/// Unlike ClickMapButton, this does not check for a tile, so a loaded block is stored even
	/// where tileDataList is null. An unlisted colour or type still shows the overlay with whatever
	/// sprite it already had.
	/// </summary>
	void DrawBlock(List<BlockDataObject> blockObject) {
		for(int i=0; i < blockObject.Count; i++) {
			int index = 0;
			
			int x;//왼 오른 순서 번호 ( 0 ~ 4)
			int y;//번호( 0 ~ 17)
			
			x = blockObject[i].positionX;
			y = blockObject[i].positionY;
			
			if (y%2 == 0)
			{
				index = (y / 2 * 9) + x; 
			}
			else
			{
				index = (y / 2 * 9) + x + 5;
			}
			
			ButtonImage[index].SetActive(true);
			Debug.Log("(int)blockObject[i].blockType : " + (int)blockObject[i].blockType);
			//장애물이 아님(일반 블럭)
			if (blockObject[i].blockType == -1)
			{
				
				if(blockObject[i].colorType == 1) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = redImage.sprite;
				}
				else if(blockObject[i].colorType == 2) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = orangeImage.sprite;
				}
				else if(blockObject[i].colorType == 3) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = yellowImage.sprite;
				}
				else if(blockObject[i].colorType == 4) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = greenImage.sprite;
				}
				else if(blockObject[i].colorType == 5) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = blueImage.sprite;
				}
				else if(blockObject[i].colorType == 6) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = purpleImage.sprite;
				}
				else if(blockObject[i].colorType == 7) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = pinkImage.sprite;
				}
			}
			else if (blockObject[i].blockType == 7)
			{
				ButtonImage[index].gameObject.GetComponent<Image>().sprite = bombImage[0].sprite;
			}
			else if (blockObject[i].blockType == 8)
			{
				ButtonImage[index].gameObject.GetComponent<Image>().sprite = bombImage[1].sprite;
			}
			else if (blockObject[i].blockType == 9)
			{
				ButtonImage[index].gameObject.GetComponent<Image>().sprite = bombImage[2].sprite;
			}
			else if (blockObject[i].blockType == 10)
			{
				ButtonImage[index].gameObject.GetComponent<Image>().sprite = bombImage[3].sprite;
			}
			else if (blockObject[i].blockType == 11)
			{
				ButtonImage[index].gameObject.GetComponent<Image>().sprite = bombImage[4].sprite;
			}
			mapDataList[index] = blockObject[i];
		}
	}
	
	
	/// <summary>
	/// Walks the parsed JSON tree recursively and copies the string value of every object key named
	/// block_data or tile_data into gameData, at any depth. Other values are only logged. A second
	/// occurrence of either key makes Dictionary.Add throw ArgumentException.
	/// </summary>
	private void accessData(JSONObject obj) {
		
		switch(obj.type) {
		case JSONObject.Type.OBJECT:
			for(int i = 0; i < obj.list.Count; i++) {
				string key = (string)obj.keys[i];
				JSONObject j = (JSONObject)obj.list[i];
				
				if(key == "block_data") {
					gameData.Add(key, j.str);
				}
				
				if(key == "tile_data") {
					gameData.Add(key, j.str);
				}
				
				Debug.Log(key);
				accessData(j);
			}
			break;
			
		case JSONObject.Type.ARRAY:
			foreach(JSONObject j in obj.list) {
				accessData(j);
			}
			break;
			
		case JSONObject.Type.STRING:
			Debug.Log(obj.str);
			break;
			
		case JSONObject.Type.NUMBER:
			Debug.Log(obj.n);
			break;
			
		case JSONObject.Type.BOOL:
			Debug.Log(obj.b);
			break;
			
		case JSONObject.Type.NULL:
			Debug.Log("NULL");
			break;
		}
	}
	
	/// <summary>
	/// Same form-posting path as CallforGameDataByBestHTTP1. SaveMap uses it, and it completes
	/// through OnRequestFinished, which only logs the response and does not reload the board.
	/// </summary>
	void CallforGameDataByBestHTTP(Dictionary<string, string> _obj) {
		BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(serverURL), BestHTTP.HTTPMethods.Post, OnRequestFinished);
		
		//json字符串拼接。
		foreach(KeyValuePair<string,string> pair in _obj)
		{
			if(pair.Value == null) {
				Debug.LogWarning(pair.Key + " value is null");
			}
			else {
				request.AddField (pair.Key, pair.Value);
			}
		}
		
		request.Send();
	}
	
	void OnRequestFinished(BestHTTP.HTTPRequest _request, BestHTTP.HTTPResponse response) {
		int result = 0;
		
		Debug.Log (_request.State);
		switch (_request.State)
		{
			// The request finished without any problem.
		case BestHTTP.HTTPRequestStates.Finished:
			if (_request.Response.IsSuccess)
			{
				result = 0;
			}
			else
			{
				result = -1;
			}
			break;
			
			// The request finished with an unexpected error. The request's Exception property may contain more info about the error.
		case BestHTTP.HTTPRequestStates.Error:
			result = -1;
			break;
			
			// Connecting to the server is timed out.
		case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
			result = 1;
			break;
			
			// The request didn't finish in the given time.
		case BestHTTP.HTTPRequestStates.TimedOut:
			result = 1;
			break;
		}
		
		if (result == 0) 
		{
			Debug.Log ("response.DataAsText : " + response.DataAsText);		
		}
		else 
		{
			Debug.Log ("error");
		}
	}
	
	/// <summary>
	/// Collects non-empty blocks and tiles in board-index order and turns each list into text
	/// through DataParsingManager. It then posts an update of spec_game for gid 1, with the two
	/// strings under datas.block_data and datas.tile_data.
	/// </summary>
	public void SaveMap() 
	{
		string result = string.Empty;		
		string tileString = string.Empty;
		List<BlockDataObject> blockDataObjectList = new List<BlockDataObject>();
		List<TileDataObject> tileDataObjectList = new List<TileDataObject>();		
		
		for(int i=0; i < mapDataList.Count; i++) 
		{
			if(mapDataList[i] != null) 
			{
				blockDataObjectList.Add(mapDataList[i]);
			}
		}
		
		for(int i=0; i < tileDataList.Count; i++) 
		{
			if(tileDataList[i] != null) 
			{
				tileDataObjectList.Add(tileDataList[i]);
			}
		}
		
		result = Singleton<DataParsingManager>.Instance.ConvertBlockDataObjectListToText(blockDataObjectList);
		tileString = Singleton<DataParsingManager>.Instance.ConvertTileDataObjectListToText(tileDataObjectList);
		
		Debug.Log ("result = " + result);
		Debug.Log ("result = " + tileString);
		
		JSONObject saveJson = new JSONObject(JSONObject.Type.OBJECT);
		saveJson.AddField("cmd", "set_data");
		saveJson.AddField("id", 0);
		
		JSONObject whereJson = new JSONObject(JSONObject.Type.OBJECT);
		whereJson.AddField("op", "update");
		whereJson.AddField("from", "spec_game");
		
		JSONObject subWhereJson = new JSONObject(JSONObject.Type.OBJECT);
		subWhereJson.AddField("gid", 1);
		
		whereJson.AddField("where", subWhereJson);
		
		JSONObject datasJson = new JSONObject(JSONObject.Type.OBJECT);
		datasJson.AddField("block_data", result);
		datasJson.AddField("tile_data", tileString);
		
		whereJson.AddField("datas", datasJson);
		saveJson.AddField("params", whereJson);
		
		string jsonString = saveJson.Print();
		Debug.Log ("string : " + jsonString);
		
		var _dic = new Dictionary<string, string>();
		_dic.Add("commands", jsonString);
		
		CallforGameDataByBestHTTP(_dic);
	}
	
	#endregion
	
	
	/// <summary>
	/// Applies the current palette choice to board cell index (0 to 80), updating both the lists
	/// and the views.
	/// </summary>
	public void ClickMapButton(int index)  { //2*9 맵 index
		short x = 0;//왼오른순서 번호 ( 0 ~ 4)
		short y = 0;//번호( 0 ~ 17)
		
		// This reverses the DrawTile formula: index % 9 below 5 is an even row, and 5 to 8 is the
		// odd row, with x reduced by 5. Example: index 16 gives 16 % 9 = 7, so x=2 and
		// y=(16/9)*2+1=3.
		x = (short) (index % 9);
		if(x > 4)
			x = (short)((short)x -5);
		y = (short) ((index / 9) * 2);
		if(index % 9 > 4)
			y++;
		
		Debug.Log("x : " + x);
		Debug.Log("y : " + y);
		
		//play데이터 인 경우
		if (selectedBlockType != -2)
		{
			//block 놓을 수 없는 곳이면 return
			if (tileDataList[index] == null){
				return;
			}
			
			//장애물인지 확인
			//장애물일 때
			if (selectedBlockType != -1)
			{
				if (mapDataList[index] != null)
				{
					mapDataList[index] = null;
				}
				
				ButtonImage[index].SetActive(true);
				if (selectedBlockType == 7)
				{
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = bombImage[0].sprite;
				}
				else if (selectedBlockType == 8)
				{
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = bombImage[1].sprite;
				}
				else if (selectedBlockType == 9)
				{
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = bombImage[2].sprite;
				}
				else if (selectedBlockType == 10)
				{
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = bombImage[3].sprite;
				}
				else if (selectedBlockType == 11)
				{
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = bombImage[4].sprite;
				}
				// An obstacle keeps colorType from the selection, which ClickObstacleButton always
				// sets to -1.
				BlockDataObject blockDataObject1 = new BlockDataObject();
				blockDataObject1.blockType = selectedBlockType;
				blockDataObject1.colorType = selectedBlockColorType;
				blockDataObject1.isObstacle = true;
				blockDataObject1.positionX = x;
				blockDataObject1.positionY = y;
				
				mapDataList[index] = blockDataObject1;
				
				
			}
			//장애물 아닌 경우
			else 
			{
				if (mapDataList[index] != null)
				{
					mapDataList[index] = null;
				}
				
				ButtonImage[index].SetActive(true);
				
				if(selectedBlockColorType == (short)1) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = redImage.sprite;
				}
				else if(selectedBlockColorType == (short)2) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = orangeImage.sprite;
				}
				else if(selectedBlockColorType == (short)3) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = yellowImage.sprite;
				}
				else if(selectedBlockColorType == (short)4) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = greenImage.sprite;
				}
				else if(selectedBlockColorType == (short)5) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = blueImage.sprite;
				}
				else if(selectedBlockColorType == (short)6) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = purpleImage.sprite;
				}
				else if(selectedBlockColorType == (short)7) {
					ButtonImage[index].gameObject.GetComponent<Image>().sprite = pinkImage.sprite;
				}
				
				// The blank eraser hides the overlay and returns before anything is stored.
				// Because the slot was nulled above, the cell ends with no block.
				if (selectedBlockColorType == (short)(-1)) {
					ButtonImage[index].SetActive(false);
					return;
				}
				
				BlockDataObject blockDataObject1 = new BlockDataObject();
				blockDataObject1.blockType = selectedBlockType;
				blockDataObject1.colorType = selectedBlockColorType;
				blockDataObject1.isObstacle = false;
				blockDataObject1.positionX = x;
				blockDataObject1.positionY = y;
				
				mapDataList[index] = blockDataObject1;
				
				
			}
			
		}
		
		//타일데이터 인 경우
		if (selectedTileType != -2)
		{
			//blank tile 인 경우
			if (selectedTileType == 0)
			{
				// Erasing a tile also removes the cell's block, since blocks may only sit on
				// tiles.
				tileDataList[index] = null;
				
				//배경 blank 처리
				ButtonObjects[index].GetComponent<Image>().sprite = blankImage.sprite;
				
				//block 있으면 삭제
				if (mapDataList[index] != null)
				{
					mapDataList[index] = null;
				}
				ButtonImage[index].SetActive(false);
			}
			else 
			{
				if (tileDataList[index] != null)
				{
					tileDataList[index] = null;
				}
				
				//배경 tile 처리
				ButtonObjects[index].GetComponent<Image>().sprite = tileImage.sprite;
				
				
				TileDataObject tileDataObject1 = new TileDataObject();
				// The row decides the stored type, not the palette: rows 0 and 1 get 100 and all
				// others get 101. The selection itself is overwritten, but it stays non-zero, so
				// later clicks still place tiles.
				if (y == 0 || y == 1)
					selectedTileType = 100;
				else
					selectedTileType = 101;
				tileDataObject1.tileType = selectedTileType;
				tileDataObject1.positionX = x;
				tileDataObject1.positionY = y;
				
				tileDataList[index] = tileDataObject1;
				
				
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Maps palette index 0 to 4 onto obstacle types 7 to 11 and turns the tile palette off. Any
	/// other index leaves selectedBlockType as it was.
	/// </summary>
	public void ClickObstacleButton(int index) 
	{
		selectedTileType = -2;
		selectedBlockColorType = -1;
		if (index == 0)
		{
			//장애물 1번
			selectedBlockType = (short)7;
		}
		else if (index == 1)
		{
			//장애물 2번
			selectedBlockType = (short)8;
		}
		else if (index == 2)
		{
			//장애물 3번
			selectedBlockType = (short)9;
		}
		else if (index == 3)
		{
			//장애물 4번
			selectedBlockType = (short)10;
		}
		else if (index == 4)
		{
			//장애물 5번
			selectedBlockType = (short)11;
		}
		
	}
	
	/// <summary>
	/// Selects plain blocks: index 0 to 6 gives colours 1 to 7, and index 7 gives the eraser -1.
	/// Other indexes keep the previous colour.
	/// </summary>
	public void ClickBlockDataButton(int index) 
	{
		selectedTileType = -2;
		selectedBlockType = -1;
		if (index == 0)
		{
			//빨간색 일반 블록
			selectedBlockColorType = (short)1;
		}
		else if (index == 1)
		{
			//주황색 일반 블록
			selectedBlockColorType = (short)2;
		}
		else if (index == 2)
		{
			//노랑색 일반 블록
			selectedBlockColorType = (short)3;
		}
		else if (index == 3)
		{
			//초록색 일반 블록
			selectedBlockColorType = (short)4;
		}
		else if (index == 4)
		{
			//파란색 일반 블록
			selectedBlockColorType = (short)5;
		}
		else if (index == 5)
		{
			//보라색 일반 블록
			selectedBlockColorType = (short)6;
		}
		else if (index == 6)
		{
			//핑크색 일반 블록
			selectedBlockColorType = (short)7;
		}
		else if (index == 7)
		{
			//blank
			selectedBlockColorType = (short)(-1);
		}
		
	}
	
	/// <summary>
	/// 타일 버튼
	/// </summary>
	public void ClickTileDataButton(int index) 
	{
		// Turns block editing off. Index 0 erases tiles, 1 places tiles, and other indexes keep
		// the previous tile selection.
		selectedBlockColorType = -2;
		selectedBlockType = -2;
		if (index == 0)
		{
			//blank tile
			selectedTileType = (short)0;
		}
		else if (index == 1)
		{
			//하얀색 일반 타일
			selectedTileType = (short)101;
		}
	}
	
	/// <summary>
	/// Switches scenes without calling SaveMap, so edits are not sent first.
	/// </summary>
	public void PlayButton() {
		SceneManager.LoadScene("GameStart");
	}
}
