/*
 * Builds the in-game scene in a set order: the locale, the array lengths the wiring reads and the
 * pools' prefabs come first. The camera is then set to a view 10 units high, the world managers
 * are made in it, and the canvas managers and popups are scaled to it. Last, the values the scene
 * gives are set on the objects made. Each root is wired as it is made, so the later lines add
 * components to the placeholder children that wiring made, or point fields at shared objects.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Scene "GamePlay": the board's managers, the in-game UI and popups, and the pools' prefabs.</summary>
public static partial class Scenes
{
    static void BuildGamePlay()
    {
        Locale();
        // These lengths must be set before GamePrefabs and the managers are made, because Wire
        // reads them at creation; the tile prefab gets six fence objects from this call.
        Len(6, "fenceObjs", "HintObjs");
        GamePrefabs();
        // The board's managers in world space (the camera shows 5 units above and below its centre), the UI ones on a canvas.
        Camera.main.orthographicSize = 5f;
        Camera.main.transform.position = new Vector3(0f, 0f, -10f);
        // Each root wires its fields when it is made, and a field of a game-script type is filled
        // only from roots that already exist, so this order decides which manager references
        // resolve.
        foreach (Type t in new[] { typeof(TimelineManager), typeof(GlobalDataManager), typeof(DataParsingManager), typeof(ImageManager),
            typeof(GameManager), typeof(CreateManager), typeof(MatchManager), typeof(DestroyManager), typeof(DropManager), typeof(HintManager),
            typeof(ShuffleManager), typeof(SwapAbleManager), typeof(SlideManager), typeof(GoodsEarnManager), typeof(TweenManager), typeof(SwipeManager) })
            Root(t.Name, t);
        // OnCanvas reads the camera set just above: the scale is 2 × 5 / Screen.height, e.g. 0.01
        // on a 1000-pixel-high screen, so 100 UI pixels span one board unit.
        foreach (Type t in new[] { typeof(MoveManager), typeof(ScoreManager), typeof(GoalManager), typeof(TutorialManager), typeof(UIManager), typeof(GamePlay) })
            OnCanvas(Root(t.Name, t, typeof(Canvas)));
        Popups(typeof(InGameStartPopup), typeof(ComtinuePopup), typeof(InGameOptionPopup), typeof(InGameCoinShopPopup), typeof(TutorialPlayPopup),
            typeof(ItemShopPopup), typeof(ItemUsePopup), typeof(LevelClearPopup), typeof(LevelFailPopup));
        UnderSwitch(Get<TutorialManager>().gameObject, Get<TutorialManager>().Switch);
        Get<GamePlay>().devObject.SetActive(false);
        Get<UIManager>().object1.AddComponent<Animator>();
        // The finale cannon's controller: MoveIn reaches IDLE_SHOOT, MoveOut goes back to IDLE.
        Get<GameManager>().animatorCannon.transitions["MoveIn"] = "IDLE_SHOOT";
        Get<GameManager>().animatorCannon.transitions["MoveOut"] = "IDLE";
        foreach (GameObject c in new[] { Get<GameManager>().combo3, Get<GameManager>().combo5, Get<GameManager>().combo7, Get<GameManager>().combo9 }) c.AddComponent<UnityEngine.UI.Image>();
        // Both managers then share one parent for blocks and one for tiles, instead of each
        // keeping the placeholder child Wire made under it.
        Get<CreateManager>().Blocks = Get<GameManager>().BlocksObject.transform;
        Get<CreateManager>().backgroundTiles = Get<GameManager>().TilesObject.transform;
    }

    // The pools' prefabs: blocks (HexaObject with its parts and the kind's own component), board tiles, UI marks, effects.
    static void GamePrefabs()
    {
        // Every block prefab gets these five components; a kind with its own script gets it as a
        // sixth, and Append makes a new sequence, so this array stays the same for each kind.
        Type[] block = { typeof(HexaObject), typeof(HexaObjectAttribute), typeof(HexaObjectMoveController), typeof(NormalBlockSelector), typeof(SpecialBlockSelector) };
        foreach (var kind in new (string, Type)[] { ("Normal_Block", null), ("Special_Block", null), ("JandiBlock", typeof(Jandi_Block)), ("Bomb_Block", typeof(Bomb_Block)), ("Poketball_Block", typeof(Pocket_Block)),
            ("LegoBlcok", typeof(Lego_Block)), ("TopSpinBlock", typeof(TopSpinBlock)), ("JackBlock", typeof(PierotBlock)),
            ("PogoStart", typeof(PogoStart_Block)), ("PogoEnd", typeof(PogoEnd_Block)), ("PackBlock", typeof(PackBlock)),
            ("RandomBox_Block", typeof(RandomBox_Block)), ("Cushion", typeof(Cushion_Block)), ("BubbleFishBlock", typeof(BubbleFish_Block)) })
        {
            HexaObject h = Prefab("PoolManager_GameBlock", kind.Item1, kind.Item2 == null ? block : block.Append(kind.Item2).ToArray()).GetComponent<HexaObject>();
            h.IdleObj.AddComponent<SpriteRenderer>();
            h.BubbleDropObj.AddComponent<Animator>();
        }
        TileObject tile = Prefab("PoolManager_GameUI", "BackgroundTile", typeof(TileObject), typeof(TileObjectAttribute)).GetComponent<TileObject>();
        // fenceObjs has six entries from the Len call in BuildGamePlay, so seven objects get a
        // SpriteRenderer here.
        foreach (GameObject go in tile.fenceObjs.Append(tile.IdleObj)) go.AddComponent<SpriteRenderer>();
        Prefab("PoolManager_GameUI", "WarpHole_1", typeof(WarpHole_1));
        Prefab("PoolManager_GameUI", "WarpHole_2", typeof(WarpHole_2));
        foreach (string name in new[] { "FX_Finale", "FX_Finale_SA", "FX_ItemPlusMove", "FX_Score", "Icon_Arrow", "Icon_Finger", "Icon_Move1" })
            Prefab("PoolManager_GameUI", name, typeof(SpriteRenderer));
        Prefab("PoolManager_GameUI", "Num_Score_Easy", typeof(EasyFontTextMesh));
        Prefab("PoolManager_GameBlock", "FX_BallPoolRoad");
        // Effects: GameUtils' PREFAB_ names and the names the code spells or builds (colour, level and side series).
        GameUtils names = (GameUtils)Activator.CreateInstance(typeof(GameUtils), true);
        string effects = "FX_BHCollect_Lv1 FX_BlockWxWAction FX_BlockCollect FX_BubbleFishBubble FX_BubblePop FX_ClrearBonus FX_ColordPaperTileW " +
            "FX_ColordPaperTileWS FX_JackInTheBoxA FX_JackInTheBoxB FX_JackInTheBoxCollet FX_PocketballB01 FX_PocketballB02 FX_Rope FX_Shield " +
            "FX_Slimebear01 FX_TopB01 FX_TopB02 FX_PaperPlane FX_BHCrush_Lv2_1 FX_BHOut_Lv1 FX_RandomBox_PP";
        foreach (FieldInfo f in typeof(GameUtils).GetFields())
            if (f.Name.StartsWith("PREFAB_")) effects += " " + f.GetValue(names);
        // Seven colour letters give 28 names, e.g. R gives FX_BlockCrushR, FX_PocketballAR,
        // FX_ColordPaperTileR and FX_RandomBox_R; the next loop adds 30 more, e.g. i = 1 gives
        // FX_Wall01 through FX_BHIn_Lv1.
        foreach (string c in new[] { "R", "O", "Y", "G", "B", "V", "P" })
            effects += " FX_BlockCrush" + c + " FX_PocketballA" + c + " FX_ColordPaperTile" + c + " FX_RandomBox_" + c;
        for (int i = 1; i <= 6; i++) effects += " FX_Wall0" + i + " FX_WoodBlock0" + i + " FX_Slime0" + i + " FX_BHCrush_Lv" + i + " FX_BHIn_Lv" + i;
        // Each name is registered in all three effect pools, and a repeated name replaces the
        // earlier prefab, since Prefab destroys the one under the same key.
        foreach (string name in effects.Split(' '))
            foreach (string pool in new[] { "PoolManager_GameEffect", "PoolManager_CollectEffect", "PoolManager_DoubleSpecailEffet" }) Prefab(pool, name);
        // The named children the code sets a sprite on (a medal's Icon_Score too), and the collect flight's Animator.
        foreach (string path in new[] { "FX_BlockCollect/Block", "FX_PaperPlane/PaperPlane", "FX_Rope/Block", "FX_Rope/Rope", "FX_PocketballB01/Pocketball", "FX_PocketballB02/Pocketball" })
            Child(prefabs["PoolManager_CollectEffect/" + path.Split('/')[0]], path.Split('/')[1], typeof(SpriteRenderer));
        prefabs["PoolManager_CollectEffect/FX_BlockCollect"].AddComponent<Animator>();
        Child(prefabs["PoolManager_GameUI/FX_Score"], "Icon_Score", typeof(UnityEngine.UI.Image));
        // Only the GameEffect and DoubleSpecailEffet copies get these children; the CollectEffect
        // copies keep only what was added above.
        foreach (GameObject fx in prefabs.Where(p => p.Key.StartsWith("PoolManager_GameEffect/") || p.Key.StartsWith("PoolManager_DoubleSpecailEffet/")).Select(p => p.Value).ToArray())
        {
            fx.AddComponent<SpriteRenderer>();
            foreach (string n in "BlockRocet BlockRocetUp BlockRocetDown BlockTNT TNT01 Boomerang rocet01 rocet02 TurtleB01 TurtleB02 TurtleB03 TurtleB04 TurtleB05 TurtleB06".Split(' '))
                Child(fx, n, typeof(SpriteRenderer));
            // Find relies on the children the loop just above made; Rocet and tnt_b become
            // grandchildren under them.
            Child(fx.transform.Find("BlockRocet").gameObject, "Rocet", typeof(SpriteRenderer));
            Child(fx.transform.Find("BlockTNT").gameObject, "tnt_b", typeof(SpriteRenderer));
        }
    }
}
