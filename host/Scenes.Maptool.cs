using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The level editors' scenes. "Maptool" (the scene GamePlay goes back to): MapToolManager, its board Line1..Line9
/// (cell k of line l at (80 + 70(l-1), 1150 - 64k), 32 lower on even lines; extra drop lines go below it and move it
/// down), palettes, drop and collect tools and its pool's prefabs. "MaptoolB": MaptoolManager (MapTool_B), its 77 raycast cells (cell k of panel line z at
/// (80 + 70z, 1150 - 64k), 32 lower on odd z), menus, check boxes and level paging. "OldMapTool": MapTool's 81 cells
/// (cell i at (60 + 140x + 70(y%2), 1150 - 32y), x and y as MapTool counts them). Palettes and buttons are reached with send.
/// </summary>
public static partial class Scenes
{
    static void BuildMaptool()
    {
        Len(25, "tileSpriteList");
        Len(64, "blockSpriteList");
        Len(8, "pocketBallSpriteList", "jackInTheBoxSpriteList", "topSpinSpriteList", "legoSpriteList", "warpHoleSpriteList", "tickSprites", "packSprites");
        MapToolManager m = Root("MapToolManager", typeof(MapToolManager)).GetComponent<MapToolManager>();
        m.mapViewContent.localPosition = new Vector3(80f, 600f, 0f);
        for (int l = 1; l <= 9; l++)
        {
            GameObject line = Child(m.mapViewContent.gameObject, "Line" + l);
            line.transform.localPosition = new Vector3(70f * (l - 1), l % 2 == 0 ? 518f : 550f, 0f);
            for (int k = 0; k < 8 + l % 2; k++)
            {
                MapBoardInput cell = Cell(line, k, 0f, -64f * k, typeof(MapBoardInput)).GetComponent<MapBoardInput>();
                cell.x = (l - 1) / 2;
                cell.y = 2 * k + 1 - l % 2;
                Child(cell.gameObject, "TextCoordinate", typeof(Text)).GetComponent<Text>().text = cell.x + "," + cell.y;
            }
        }
        // The column toggles are a toggle group: the one turned on turns the others off.
        Toggle[] columns = Array.ConvertAll(Kids(m.layoutColumnButtons.gameObject, "Column", 9, typeof(Toggle)), c => c.GetComponent<Toggle>());
        Toggle[] canDrop = Array.ConvertAll(Kids(m.layoutColumnCanDrop.gameObject, "CanDrop", 9, typeof(Toggle)), c => c.GetComponent<Toggle>());
        for (int i = 0; i < 9; i++)
        {
            Toggle own = columns[i];
            int column = i;
            Child(own.gameObject, "Label", typeof(Text)).GetComponent<Text>().text = (i + 1).ToString();
            own.onValueChanged.AddListener(on => { foreach (Toggle t in columns) if (on && t != own) t.isOn = false; });
            own.onValueChanged.AddListener(m.SelectDropColumn);
            canDrop[i].onValueChanged.AddListener(on => { m.ToggleIndex(column); m.ToggleCanDrop(on); });
        }
        m.toggleSetupAll.onValueChanged.AddListener(m.ToggleCanDropAll);
        m.levelDropdown.onValueChanged.AddListener(m.LoadLevelWithDropDown);
        foreach (string mode in new[] { "Collect", "Score", "Pogo", "Tile" }) m.dropDownGameMode.options.Add(new Dropdown.OptionData(mode));

        const string pool = "MapTool_PoolManager";
        Prefab(pool, "MenuTileButton", typeof(Image), typeof(Button));
        Prefab(pool, "MenuBlockButton", typeof(Image), typeof(Button));
        Prefab(pool, "MapItem", typeof(Image), typeof(MapItem));
        Prefab(pool, "PocketBall", typeof(Image), typeof(MapItem), typeof(MapToolPocketBall));
        Prefab(pool, "PogoStickTile", typeof(Image), typeof(MapItem), typeof(MapToolPogoStick));
        Prefab(pool, "WarpHole", typeof(Image), typeof(MapItem), typeof(MapToolWarpHole));
        GameObject extra = Prefab(pool, "ExtraLine");
        for (int i = 0; i < 9; i++) Cell(extra, i, 70f * i, 0f, typeof(MapBoardDropInput)).GetComponent<MapBoardDropInput>().x = i;
        Prefab(pool, "DropItem", typeof(MapToolDropItem)).GetComponent<MapToolDropItem>().dropInputField.name = "InputField";
        Prefab(pool, "CollectItem", typeof(MapToolCollectItem)).GetComponent<MapToolCollectItem>().collectInputField.name = "InputField";
        Child(prefabs[pool + "/DropItem"], "BlockSprite", typeof(Image));
        Child(prefabs[pool + "/CollectItem"], "BlockSprite", typeof(Image));

        Root("MouseManager", typeof(MouseManager)).GetComponent<MouseManager>().currentCursorMainWindow.gameObject.AddComponent<Image>();
        Root("HotKeyManager", typeof(HotKeyManager));
    }

    static void BuildMaptoolB()
    {
        foreach (GameObject box in Kids(Root("CheckBox", typeof(CheckBox)), "Box", 11)) Child(box, "Check");
        MaptoolManager m = Root("MaptoolManager", typeof(MaptoolManager)).GetComponent<MaptoolManager>();
        Kids(Root("UIButton", typeof(UIButton)).GetComponent<UIButton>().lineButton.gameObject, "LineButton", 9, typeof(Image));
        // Pivot at the lower left, so MapBoardWindowSize's resizing leaves the board where it is.
        m.mapPanelContents.localPosition = new Vector3(80f, 1150f, 0f);
        ((RectTransform)m.mapPanelContents).pivot = Vector2.zero;
        for (int z = 0; z < 9; z++)
        {
            GameObject line = Child(m.mapPanelContents.gameObject, "PanelLine" + z);
            line.transform.localPosition = new Vector3(70f * z, z % 2 * -32f, 0f);
            for (int k = 0; k < 9 - z % 2; k++)
                Collider(Cell(line, k, 0f, -64f * k, typeof(MapBoard), typeof(Collider2D)), 11, 60f, z / 2 + "," + (z % 2 + 2 * k));
        }
        Child(m.mapPanelContents.gameObject, "Frame");
        // Extra drop lines go 1000 below the first cell, rows 37.2 apart (ExtraLinePlus).
        Asset(ref m.extraLineObject, "ExtraLine");
        for (int i = 0; i < 9; i++) Collider(Cell(m.extraLineObject, i, 40f * i, -1000f, typeof(ExtraLine), typeof(Collider2D)), 12, 36f, null);
        Asset(ref m.blockInBoard, "BlockInBoard", typeof(Image));
        Asset(ref m.dropPointObject, "dropPointObject", typeof(Image));
        Asset(ref m.numberingText, "NumberingText", typeof(Text));
        foreach (GameObject row in new[] { Asset(ref m.dropBlock, "DropBlock", typeof(Blocks)), Asset(ref m.collectObject, "CollectObject", typeof(GoalObject)) })
            Child(row, "Sprite", typeof(Image)).transform.SetAsFirstSibling();

        foreach (var (menu, n) in new[] { (m.tileMenu, 9), (m.colorTileMenu, 7), (m.colorTilePogoMenu, 7), (m.blockMenu, 57), (m.jackMenu, 1), (m.poketMenu, 8),
            (m.legoMenu, 5), (m.topSpinMenu, 2), (m.eggMenu, 7), (m.webMenu, 6), (m.clayMenu, 2), (m.topMenu, 1) })
            foreach (GameObject b in Kids(menu.gameObject, menu.name, n, typeof(Image), typeof(Button))) b.GetComponent<Image>().sprite = new Sprite(b.name);
        m.cushion.gameObject.AddComponent<Image>().sprite = new Sprite("cushion");
        m.cushion.gameObject.AddComponent<Button>();
        foreach (Transform t in new[] { m.goals, m.scoreWeightTransform })
            Kids(t.gameObject, t.name, 3, typeof(InputField), t == m.goals ? typeof(GoalInputfield) : typeof(ScoreWeightInput));
        foreach (Transform t in new[] { m.mapToolVersionText, m.mapScaleTransform, m.dropBlockTransform, m.loadingObject.transform }) t.gameObject.AddComponent<Text>();
        m.scrollbarHorizontal.gameObject.AddComponent<Scrollbar>();
        m.scrollBar.gameObject.AddComponent<Scrollbar>();
        Child(m.selectedBlockImage.gameObject, "Number", typeof(Text));
        Kids(Child(m.alertObject, "Clear"), "Clear", 4);
        Kids(Child(m.alertObject, "Empty"), "Empty", 3);
        m.alertObject.SetActive(false);
        m.informWindow.SetActive(false);

        m.levelDropdown.onValueChanged.AddListener(m.LoadMap);
        m.subLevelDropdown.onValueChanged.AddListener(m.SubLevelSelect);
        m.modeDropdown.onValueChanged.AddListener(m.ModeSelectDropdown);
        foreach (string mode in new[] { "Collect", "Score", "Pogo", "Tile" }) m.modeDropdown.options.Add(new Dropdown.OptionData(mode));
        m.checkMark.onValueChanged.AddListener(m.IsApply);
        // Random drop counts: nBlockTxt ends its edit in NormalBlock, flyTxt in Fly, lego_0Txt in Lego_0 ...
        foreach (FieldInfo f in typeof(MaptoolManager).GetFields())
        {
            if (!f.Name.EndsWith("Txt") || f.FieldType != typeof(InputField)) continue;
            InputField input = (InputField)f.GetValue(m);
            input.onValueChanged.AddListener(m.ValueChanged2);
            input.onEndEdit.AddListener((UnityAction<string>)Delegate.CreateDelegate(typeof(UnityAction<string>), m,
                f.Name == "nBlockTxt" ? "NormalBlock" : char.ToUpper(f.Name[0]) + f.Name.Substring(1, f.Name.Length - 4)));
        }
    }

    static void BuildOldMapTool()
    {
        Len(81, "ButtonObjects", "ButtonImage");
        MapTool tool = Root("MapTool", typeof(MapTool)).GetComponent<MapTool>();
        for (int i = 0; i < 81; i++)
        {
            int index = i, y = i / 9 * 2 + (i % 9 < 5 ? 0 : 1), x = i % 9 - y % 2 * 5;
            GameObject cell = tool.ButtonObjects[i];
            cell.transform.localPosition = new Vector3(60f + 140f * x + 70f * (y % 2), 1150f - 32f * y, 0f);
            cell.GetComponent<RectTransform>().sizeDelta = new Vector2(60f, 60f);
            cell.AddComponent<Image>();
            cell.AddComponent<Button>().onClick.AddListener(() => tool.ClickMapButton(index));
            tool.ButtonImage[i].AddComponent<Image>();
            tool.ButtonImage[i].transform.SetParent(cell.transform, false);
            tool.ButtonImage[i].SetActive(false);
        }
        foreach (FieldInfo f in typeof(MapTool).GetFields())
            if (f.FieldType == typeof(Image)) ((Image)f.GetValue(tool)).sprite = new Sprite(f.Name);
        for (int i = 0; i < 5; i++) tool.bombImage[i].sprite = new Sprite("bomb" + i);
    }

    // Children name0 .. name(n-1) of parent with the given components.
    static GameObject[] Kids(GameObject parent, string name, int n, params Type[] types)
    {
        GameObject[] kids = new GameObject[n];
        for (int i = 0; i < n; i++) kids[i] = Child(parent, name + i, types);
        return kids;
    }

    // A 60x60 board cell at (x, y) in its line.
    static GameObject Cell(GameObject line, int k, float x, float y, params Type[] types)
    {
        GameObject cell = Child(line, "Cell" + k, types);
        cell.transform.localPosition = new Vector3(x, y, 0f);
        cell.GetComponent<RectTransform>().sizeDelta = new Vector2(60f, 60f);
        return cell;
    }

    // A raycast target on the given layer, size square; a main board cell keeps its label as its last child.
    static GameObject Collider(GameObject cell, int layer, float size, string label)
    {
        cell.layer = layer;
        cell.GetComponent<Collider2D>().size = new Vector2(size, size);
        if (label != null) Child(cell, "Coordinate", typeof(Text)).GetComponent<Text>().text = label;
        return cell;
    }

    // Replaces the placeholder the wiring made for a prefab field with a prefab (kept off the scene, as an asset would be).
    static GameObject Asset(ref GameObject field, string name, params Type[] types)
    {
        UnityEngine.Object.DestroyImmediate(field);
        return field = Prefab("MaptoolB", name, types);
    }
}
