/*
 * Handles map editor input and the text format of the level being edited. Every routine picks that
 * level the same way: selectedSubLevel 1 means totalLevel[currentLevel - 1] itself, and any higher
 * value means its subLevel[selectedSubLevel - 2]. Update reads keyboard shortcuts and the mouse
 * each frame. The left button places the item chosen through ClickObject on board cells,
 * extra-line cells or drop-point markers, and the right button removes them. The Convert methods
 * flatten board, extra lines, drop rates, goals and random settings into strings delimited by '_',
 * '^', '&' and ':', and the Draw methods rebuild board state from parsed tile and block objects by
 * mapping grid positions to list indices. GameStart copies the chosen level's settings into
 * SavedLevel, stores the serialized map in GameGlobalData and loads the GamePlay scene.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;
using JsonFx.Json;

using static TileDataObject;
using static BlockDataObject;

public partial class MaptoolManager : Singleton<MaptoolManager> {
    #region Unity Action

    /// <summary>
    /// Sub-level 1 is the level itself, so its mode and drop flag come straight from totalLevel.
    /// Any other value is offset by 2 into subLevel, e.g. selectedSubLevel 3 reads subLevel[1].
    /// savedLevel is stored zero-based while currentLevel is one-based.
    /// </summary>
    public void GameStart()
    {
        #region 만약 PlayMove를 실행한다면

        if (selectedSubLevel == 1)
        {
            // 내가 설정해둔 대로 서브레벨을 1로 수정하고
            Singleton<SavedLevel>.Instance.savedSubLevel = 1;
            // 맵툴에서 설정한 레벨 값을 내가 만들어둔 레벨에 그대로 옮겨준다.
            Singleton<SavedLevel>.Instance.savedLevel = currentLevel - 1;
            Singleton<SavedLevel>.Instance.savedMode = totalLevel[currentLevel - 1].mode;
            Singleton<SavedLevel>.Instance.savedDropAtStart = totalLevel[currentLevel - 1].dropAtStart;

            // The serialized map goes into the static GameGlobalData before the scene change, so
            // it outlives the objects of this scene.
            GameGlobalData.mapToolData = ParseMapDataToString();
        }
        else
        {
            Singleton<SavedLevel>.Instance.savedSubLevel = selectedSubLevel;
            Singleton<SavedLevel>.Instance.savedLevel = currentLevel - 1;
            Singleton<SavedLevel>.Instance.savedMode = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].mode;
            Singleton<SavedLevel>.Instance.savedDropAtStart = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].dropAtStart;

            GameGlobalData.mapToolData = ParseSubMapDataToString();
        }

        // LoadScene in its default single mode unloads this editor scene, so anything needed
        // afterwards must already sit in SavedLevel or GameGlobalData.
        SceneManager.LoadScene("GamePlay");
        #endregion
    }

    #endregion

    /// <summary>
    /// Coroutine that fades the loading text from opaque white toward transparent, lowering alpha
    /// by 0.1 every 0.05 seconds, about ten steps or half a second. Setting loadingStart to true
    /// while it runs stops the fade and leaves the object active. The flag is reset on entry, so a
    /// value left over from before does not cancel a new fade.
    /// </summary>
    private IEnumerator FadeOutLoadingText()
    {
        loadingStart = false;
        float alpha = 1f;
        while (alpha > 0)
        {
            if (loadingStart)
                break;

            alpha -= 0.1f;
            loadingObject.GetComponent<Text>().color = new Vector4(1, 1, 1, alpha);

            yield return new WaitForSeconds(0.05f);
        }
        // The object is hidden only when the fade ran out; a cancelled fade leaves the text active
        // at its current alpha.
        if (!loadingStart)
        {
            loadingObject.SetActive(false);
        }
    }

    #region Instantiate Tile Object

    /// <param name="num">0 is colorTile, 1 is colorTilePogo</param>
    public void ColorTileToggle(int num)
    {
        // Opening either color tile menu always closes the other, so after any call at most one of
        // the two is active. Pressing the same button twice closes its menu again.
        if (num == 0)
        {
            colorTilePogoMenu.gameObject.SetActive(false);
            if (colorTileMenu.gameObject.activeInHierarchy)
            {
                colorTileMenu.gameObject.SetActive(false);
            }
            else
            {
                colorTileMenu.gameObject.SetActive(true);
            }
        }
        else
        {
            colorTileMenu.gameObject.SetActive(false);
            if (colorTilePogoMenu.gameObject.activeInHierarchy)
            {
                colorTilePogoMenu.gameObject.SetActive(false);
            }
            else
            {
                colorTilePogoMenu.gameObject.SetActive(true);
            }
        }
    }

    #endregion

    #region Instantiate Extra Map

    /// <summary>
    /// Resizes the board content panel to fit the extra rows. With none, it restores the default
    /// offsetMax and position; otherwise it grows offsetMax.y by 36.5 for each full row of nine
    /// entries.
    /// </summary>
    public void MapBoardWindowSize()
    {
        RectTransform rtf = mapPanelContents.gameObject.GetComponent<RectTransform>();

        TPLevel level;
        if (selectedSubLevel == 1)
        {
            level = totalLevel[currentLevel - 1];
        }
        else
        {
            level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        if (level.extraLine.Count == 0)
        {//in this case, move to bottom to fit default position
            rtf.offsetMax = new Vector2(160f, 230f);
            rtf.localPosition = defaultPos;
            return;
        }
        
        // extraLine.Count / 9 is already integer division, so FloorToInt only turns it into a
        // whole row count. For 18 entries (two rows): afterY = 2 * 17.5 - 26 = 9.
        afterY = Mathf.FloorToInt(level.extraLine.Count / 9) * 17.5f - 1f - 25f;

        #region move Position

        float moveY;
        // moveY carries the current y offset into the new size. With localPosition.y 20 and afterY
        // 9, moveY is 11, and offsetMax.y for two rows becomes 230 + 73 + 11 = 314.
        moveY = rtf.localPosition.y - afterY;
        rtf.offsetMax = new Vector2(160, 230f + 36.5f * Mathf.FloorToInt(level.extraLine.Count / 9) + moveY);
        // Only x is reset to the default; y keeps its current value.
        rtf.localPosition = new Vector2(defaultPos.x, rtf.localPosition.y);
        #endregion
    }

    /// <summary>
    /// Adds one row of nine extra-line cells. It creates the row object under mapPanelContents,
    /// places it, appends nine ExtraLine data entries and then resizes the panel.
    /// </summary>
    public void ExtraLinePlus()
    {
        Transform t;
        TPLevel level;
        if (selectedSubLevel == 1)
        {
            level = totalLevel[currentLevel - 1];
        }
        else
        {
            level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        #region LineBoard();
        t = Instantiate(extraLineObject).transform;
        // Assigning parent this way keeps the world position; the position is set explicitly right
        // after.
        t.parent = mapPanelContents;

        if (level.extraLine.Count == 0)
        {
            // The first extra row sits at a fixed world offset from the first grandchild of
            // mapPanelContents. Later rows sit 37.2 local units above the previous row, which is
            // read at childCount - 2 because the new row is already the last child.
            Vector2 firstBoard = mapPanelContents.GetChild(0).GetChild(0).position;
            t.position = new Vector2(firstBoard.x + 2.47f, firstBoard.y - 2.365f);
        }
        else
        {
            Vector2 before = mapPanelContents.GetChild(mapPanelContents.childCount - 2).localPosition;
            t.localPosition = new Vector2(before.x, before.y + 37.2f);
        }

        for (int i=0;i<9;i++)
        {
            ExtraLine l = new ExtraLine();
            level.extraLine.Add(l);

            // The same x, y and listIndex go to both the data entry and the row's matching child
            // component, and Update later uses that component's x and y to find the data. Trace on
            // the first row: after the fourth Add the count is 4, so x = 3, y = 3 / 9 = 0 and
            // listIndex = mapBoard.Count + 3.
            l.x = t.GetChild(i).GetComponent<ExtraLine>().x = i;
            l.y = t.GetChild(i).GetComponent<ExtraLine>().y = Mathf.FloorToInt((level.extraLine.Count - 1) / 9);
            l.listIndex = t.GetChild(i).GetComponent<ExtraLine>().listIndex = level.mapBoard.Count + level.extraLine.Count - 1;
        }
        #endregion

        // The resize comes after the entries are added, since MapBoardWindowSize reads
        // extraLine.Count.
        MapBoardWindowSize();
        return;
    }

    /// <summary>
    /// Removes the last row: nine data entries from the end of extraLine and the last child of
    /// mapPanelContents. It does nothing when there are no extra lines, and it expects entries in
    /// groups of nine as ExtraLinePlus adds them.
    /// </summary>
    public void ExtraLineMinus()
    {
        TPLevel level;
        if (selectedSubLevel == 1)
        {
            level = totalLevel[currentLevel - 1];
        }
        else
        {
            level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        if (level.extraLine.Count == 0)
        {
            return;
        }

        #region Remove extraLineIndex

        for(int i=0;i<9;i++)
        {
            xLine = level.extraLine[level.extraLine.Count - 1];

            if (xLine.blockSet)
            {
                // Cells holding a block go to CheckExtraLinePoketBall before their entry is
                // removed. The row object is looked up at sibling index y + 10 of
                // mapPanelContents.
                CheckExtraLinePoketBall(mapPanelContents.GetChild(xLine.y + 10).GetChild(xLine.x).transform, xLine.listIndex);
            }

            level.extraLine.RemoveAt(level.extraLine.Count - 1);
        }
        // Destroy takes effect at the end of the frame, so the row object still counts in
        // childCount until then.
        Destroy(mapPanelContents.GetChild(mapPanelContents.childCount - 1).gameObject);
        #endregion
        
        MapBoardWindowSize();
    }

    #endregion

    #region Update

    /// <summary>
    /// Runs every frame in this order: selection follow and cancel, keyboard shortcuts, then mouse
    /// editing. The mouse checks use GetMouseButton, which is true on every frame the button is
    /// held, so dragging paints or erases across cells. The early returns for cells that already
    /// hold the item stop a held button from stacking objects.
    /// </summary>
    private void Update()
    {
        if (selectedSwitch)
        {
            // The selected item's image follows the cursor in world space, and Escape drops the
            // selection.
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            selectedBlockImage.transform.position = mousePos;

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                selectedSwitch = false;
                selectedBlockImage.gameObject.SetActive(false);
                panelBlockImage.gameObject.SetActive(false);
                selectedBlock = -1;
            }
        }

        #region Shortcuts

        // The shortcuts form one else-if chain, so only the first matching key is handled per
        // frame. B and T act while held: key down turns path highlight or top-layer hiding on, and
        // key up turns it off.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Singleton<UIButton>.Instance.LevelDown();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Singleton<UIButton>.Instance.LevelUp();
        }
        else if (Input.GetKeyDown(KeyCode.B))
        {
            PathFindHighlight(true);
        }
        else if (Input.GetKeyUp(KeyCode.B))
        {
            PathFindHighlight(false);
        }
        else if (Input.GetKeyDown(KeyCode.T))
        {
            TopLayerHide(true);
        }
        else if (Input.GetKeyUp(KeyCode.T))
        {
            TopLayerHide(false);
        }
        #region Input Field Navigation
        else if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
        {
            // Enter focuses the go-to-level field. OnPointerClick is called as well, so the field
            // starts editing as if it had been clicked rather than being only selected.
            if (goToLevel != null)
            {
                var inputField = goToLevel.GetComponent<InputField>();
                if (inputField != null)
                {
                    inputField.OnPointerClick(new PointerEventData(system));
                }
                system.SetSelectedGameObject(goToLevel.gameObject, new BaseEventData(system));
            }
        }
        else if (Input.GetKeyDown(KeyCode.Tab) && system.currentSelectedGameObject != null)
        {
            // Tab moves to the selectable to the right of the current selection, with the same
            // click treatment for input fields. It expects the current selection to carry a
            // Selectable component.
            Selectable next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnRight();
            if (next != null)
            {
                var inputfield = next.GetComponent<InputField>();
                if (inputfield != null)
                {
                    inputfield.OnPointerClick(new PointerEventData(system));
                }
                system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && informWindow.activeInHierarchy == true)
        {
            // This Escape check runs only when no earlier shortcut matched this frame. The
            // selection cancel above is separate and runs too.
            informWindow.SetActive(false);
        }
        #endregion
        #endregion
        #region Left Button

        if (Input.GetMouseButton(0))
        {
            // Mouse presses over UI elements are ignored, so palette clicks don't also paint the
            // board behind them.
            if (EventSystem.current.IsPointerOverGameObject()) return;
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // A raycast with zero direction and zero distance works as a point test for the
            // collider under the cursor.
            hit = Physics2D.Raycast(mousePos, Vector2.zero, 0.0f);

            // part1: Put Block On Board
            if (hit.collider != null && hit.collider.gameObject.layer == 11
                && selectedBlockImage.gameObject.activeInHierarchy == true)
            {
                // 블럭을 놓을 수 있는지 확인하기 위해 보드를 알아킨다.
                int boardIndex = hit.collider.transform.GetComponent<MapBoard>().listIndex;
                // board is a shared field, reassigned here to the data entry for the clicked cell
                // in either the main level or the selected sub-level.
                if (selectedSubLevel == 1)
                {
                    board = totalLevel[currentLevel - 1].mapBoard[boardIndex];
                }
                else
                {
                    board = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].mapBoard[boardIndex];
                }

                // Nothing happens if any layer of the cell already holds the selected item, so a
                // held button does not redo the same placement.
                if (board.blockSet && board.blockType == selectedBlock ||
                    board.tileSet && board.tileType == selectedBlock ||
                    board.obstacleSet && board.obstacleType == selectedBlock ||
                    board.topLayerSet && board.topLayerType == selectedBlock)
                {
                    return;
                }

                // 수집물 생성 가능 배경 - 타일 - 수집물 - 특수타일
                // 배경을 한번 알아킨다.
                if (selectedBlock < itemLayerCount[0])                 // 타일, 수집물, 특수타일
                {
                    TileSprite(selectedBlock);
                }
                else if (selectedBlock < itemLayerCount[1])     // 수집물
                {
                    // Collectibles need a tile under them, so default tile 0 is laid first when
                    // the cell has none.
                    if (!board.tileSet)
                    {
                        TileSprite(0);
                    }

                    Transform putBlock;
                    if (!board.blockSet)
                    {
                        putBlock = Instantiate(blockInBoard).transform;
                        putBlock.parent = hit.collider.transform;
                        putBlock.position = new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y + 0.01f, hit.collider.transform.position.z);
                    }
                    else
                    {
                        // An existing block is reused at child 1, and only its sprite changes.
                        putBlock = hit.collider.transform.GetChild(1);
                    }
                    putBlock.GetComponent<Image>().sprite = blockImage[selectedBlock];

                    #region 포켓볼 Index 번호 매기기
                    // Pocket balls take the eight item indices starting at poketBallIndex. A
                    // number is assigned only when a non-pocket-ball item is replaced by a pocket
                    // ball. Replacing one pocket ball with another keeps its number, and replacing
                    // a pocket ball with anything else calls CheckBoardPoketBall. These checks
                    // must run before blockType is overwritten below.
                    if (selectedBlock >= poketBallIndex && selectedBlock < poketBallIndex + 8)
                    {
                        if (board.blockType < poketBallIndex || board.blockType >= poketBallIndex + 8) // 수집물이 포켓볼이 아닌 경우
                        {
                            PoketBallNumbering(putBlock, boardIndex);
                        }
                    }
                    else if (board.blockType >= poketBallIndex && board.blockType < poketBallIndex + 8) // 수집물이 포켓볼인 경우
                    {
                        CheckBoardPoketBall(boardIndex);
                    }
                    #endregion

                    board.blockSet = true;
                    board.blockType = selectedBlock;
                    // The block is kept at child 1, where the reuse path above reads it.
                    putBlock.SetSiblingIndex(1);
                }
                else if (selectedBlock < itemLayerCount[2])     // 특수 배경
                {
                    // A special background also needs a base block. If the cell has none, a block
                    // of item itemLayerCount[0] is created at child 1 before the obstacle goes at
                    // child 2, and an existing obstacle at child 2 is reused.
                    if (!board.tileSet)
                    {
                        TileSprite(0);
                    }

                    Transform putBlock;
                    if (!board.blockSet)
                    {
                        putBlock = Instantiate(blockInBoard).transform;
                        putBlock.parent = hit.collider.transform;
                        putBlock.position = new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y + 0.01f, hit.collider.transform.position.z);
                        putBlock.GetComponent<Image>().sprite = blockImage[itemLayerCount[0]];
                        board.blockSet = true;
                        board.blockType = itemLayerCount[0];
                        putBlock.SetSiblingIndex(1);
                    }
                    if (!board.obstacleSet)
                    {
                        putBlock = Instantiate(blockInBoard).transform;
                        putBlock.parent = hit.collider.transform;
                    }
                    else
                    {
                        putBlock = hit.collider.transform.GetChild(2);
                    }

                    putBlock.position = hit.collider.transform.position;
                    putBlock.GetComponent<Image>().sprite = blockImage[selectedBlock];
                    board.obstacleSet = true;
                    board.obstacleType = selectedBlock;
                    putBlock.SetSiblingIndex(2);
                }
                else if(selectedBlock < itemLayerCount[3])
                {
                    // 수집물을 놓을 수 있는 지형이 만들어져 있지 않으면
                    if (!board.tileSet || (board.topLayerType == selectedBlock))
                    {
                        return;            // 블럭을 놓지 못한다.
                    }

                    Transform putBlock = Instantiate(blockInBoard).transform;
                    putBlock.parent = hit.collider.transform;
                    putBlock.position = hit.collider.transform.position;

                    // This runs while board.topLayerType still holds the previous value, since the
                    // new type is stored only afterwards.
                    RemovedWarpHoleIndexCheck(putBlock, boardIndex);

                    board.topLayerSet = true;
                    board.topLayerType = selectedBlock;

                    // Find looks for a direct child carrying the drop point prefab's "(Clone)"
                    // name. When that marker is present, the new object goes one slot earlier so
                    // the marker keeps its place at the end.
                    if (hit.collider.transform.Find("dropPointObject(Clone)"))
                    {
                        putBlock.SetSiblingIndex(hit.collider.transform.childCount - 3);
                    }
                    else
                    {
                        putBlock.SetSiblingIndex(hit.collider.transform.childCount - 2);
                    }

                    ShowWarpHoleNum();
                    AnnounceEmptyIndex();
                }
            }
            else if (hit.collider != null && hit.collider.gameObject.layer == 11 // DropPoint 설정 가능
                    && selectedBlockImage.gameObject.activeInHierarchy == false && Input.GetKey(KeyCode.LeftShift))
            {
                // Shift with no item selected marks a tiled cell as a drop start point. Cells
                // without a tile, or already marked, are skipped, so each cell is added to
                // canDropPoint only once.
                int boardIndex = hit.collider.transform.GetComponent<MapBoard>().listIndex;
                if (selectedSubLevel == 1)
                {
                    board = totalLevel[currentLevel - 1].mapBoard[boardIndex];
                }
                else
                {
                    board = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].mapBoard[boardIndex];
                }
                if (board.tileSet == false)
                {
                    return;
                }

                if (hit.collider.transform.Find("dropPointObject(Clone)"))
                {
                    return;
                }

                int nextX = hit.collider.transform.GetComponent<MapBoard>().x;
                int nextY = hit.collider.transform.GetComponent<MapBoard>().y;
                int lineIndex = nextX * 2 + nextY % 2;

                if (selectedSubLevel == 1)
                {
                    totalLevel[currentLevel - 1].line[lineIndex].canDropPoint.Add(boardIndex);
                }
                else
                {
                    totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].line[lineIndex].canDropPoint.Add(boardIndex);
                }

                Debug.Log("count is " + totalLevel[currentLevel - 1].line[lineIndex].canDropPoint.Count);

                // The marker is made the last sibling, which the top-layer placement relies on
                // when it finds one.
                Transform putBlock = Instantiate(dropPointObject).transform;
                putBlock.parent = hit.collider.transform;
                putBlock.position = new Vector2(hit.collider.transform.position.x - 0.004f, hit.collider.transform.position.y + 0.299f);
                putBlock.SetAsLastSibling();

                checkBox.ChangedLevelCheckBox();
            }
            else if (hit.collider != null && hit.collider.gameObject.layer == 12 // ExtraLine 수집물 배치 가능
                && selectedBlockImage.gameObject.activeInHierarchy == true && itemLayerCount[0] <= selectedBlock && selectedBlock < itemLayerCount[1])
            {
                // xLine is a shared field. It first holds the clicked cell's component, used only
                // for its x and y, and is then replaced by the level's data entry at y * 9 + x;
                // row 1, column 4 gives 13.
                xLine = hit.collider.transform.GetComponent<ExtraLine>();
                Transform putBlock;
                int xLineIndex = xLine.y * 9 + xLine.x;
                if (selectedSubLevel == 1)
                {
                    xLine = totalLevel[currentLevel - 1].extraLine[xLineIndex];
                }
                else
                {
                    xLine = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].extraLine[xLineIndex];
                }
                
                if (xLine.blockSet && xLine.blockType == selectedBlock)
                {
                    return;
                }

                if (!xLine.blockSet)
                {
                    putBlock = Instantiate(blockInBoard).transform;
                    putBlock.parent = hit.collider.transform;
                    putBlock.position = hit.collider.transform.position;
                }
                else
                {
                    putBlock = hit.collider.transform.GetChild(0);
                }
                putBlock.GetComponent<Image>().sprite = blockImage[selectedBlock];

                #region 포켓볼 Index 번호 매기기
                // Same pocket ball rules as on the board. The index passed on is the extra-cell
                // index offset by mapBoard.Count.
                if (selectedBlock >= poketBallIndex && selectedBlock < poketBallIndex + 8)
                {
                    if (xLine.blockType < poketBallIndex || xLine.blockType >= poketBallIndex + 8) // 수집물이 포켓볼이 아닌 경우
                    {
                        PoketBallNumbering(putBlock, xLineIndex + mapBoard.Count);
                    }
                }
                else if (xLine.blockType >= poketBallIndex && xLine.blockType < poketBallIndex + 8) // 수집물이 포켓볼인 경우
                {
                    CheckExtraLinePoketBall(hit.collider.transform, xLineIndex + mapBoard.Count);
                }
                #endregion

                xLine.blockSet = true;
                xLine.blockType = selectedBlock;
            }
        }
        #endregion

        #region Right Button..etc

        else if (Input.GetMouseButton(1) && !Input.GetKey(KeyCode.B))
        {
            // The right button is handled only when the left one is not held, and not while B is
            // held.
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            hit = Physics2D.Raycast(mousePos, Vector2.zero, 0.0f);

            // part2: Remove Out Block From On Board
            if (hit.collider != null && hit.collider.gameObject.layer == 8
                && removeDelay == false)         // 드랍률 리스트 패널속 오브젝트 삭제
            {
                // removeDelay blocks further panel removals until DelayFunc clears it 0.3 seconds
                // later. A held right button therefore removes one row per 0.3 seconds instead of
                // one per frame.
                removeDelay = true;
                Invoke("DelayFunc", 0.3f);
                int rowIndex;
                // If no child matches, rowIndex ends equal to childCount.
                for (rowIndex = 0; rowIndex < contents.childCount; rowIndex++)
                {
                    // Drop-rate rows are matched through their first child, whose transform
                    // carries the hit collider.
                    if (contents.GetChild(rowIndex).GetChild(0).transform == hit.collider.transform)
                    {
                        break;
                    }
                }

                RemoveDropRateObject(rowIndex);
            }
            else if (hit.collider != null && hit.collider.gameObject.layer == 10
                && removeDelay == false)    // 수집 리스트 패널속 오브젝트 삭제
            {
                removeDelay = true;
                Invoke("DelayFunc", 0.3f);
                int rowIndex;
                for (rowIndex = 0; rowIndex < panel.childCount; rowIndex++)
                {
                    // Collect rows are matched on the row transform itself.
                    if (panel.GetChild(rowIndex).transform == hit.collider.transform)
                    {
                        break;
                    }
                }

                RemoveCollectObject(rowIndex);
            }
            else if (hit.collider != null && hit.collider.gameObject.layer == 11)  // 보드내의 오브젝트 삭제
            {
                // On board cells, holding 1 to 4 removes only that layer, Left Shift removes the
                // drop point, and a plain right press calls DestroyItem.
                if (Input.GetKey(KeyCode.Alpha1) || Input.GetKey(KeyCode.Keypad1))
                {
                    MatchLayerRemove(1);
                }
                else if (Input.GetKey(KeyCode.Alpha2) || Input.GetKey(KeyCode.Keypad2))
                {
                    MatchLayerRemove(2);
                }
                else if (Input.GetKey(KeyCode.Alpha3) || Input.GetKey(KeyCode.Keypad3))
                {
                    MatchLayerRemove(3);
                }
                else if (Input.GetKey(KeyCode.Alpha4) || Input.GetKey(KeyCode.Keypad4))
                {
                    MatchLayerRemove(4);
                }
                else if (Input.GetKey(KeyCode.LeftShift))
                {
                    DropPointRemove(hit.collider.transform);
                }
                else
                {
                    DestroyItem();
                }
            }
            else if (hit.collider != null && hit.collider.gameObject.layer == 12)
            {
                DestroyExtraLineItem();
            }
        }
        #endregion
    }
    #endregion

    #region Instantiate Selected Block
    // 수집물 위치는 배경이 없어도 놓을 수 있기에 0으로 따로 설정했습니다.
    // 수집물은 배경 밑에 놓을 수 없기에 1배경 2수집물 3특수타일 인덱스로 설정했습니다.
    public void ClickObject(int num)
    {
        // Shift on a collectible opens its drop-rate viewer. Ctrl opens the collect viewer for
        // items from itemLayerCount[0], or from sandIndex, up to itemLayerCount[2], except the
        // eight indices itemLayerCount[1] - 9 to itemLayerCount[1] - 2; with itemLayerCount[1] at
        // 40, that excludes 31 to 38.
        if (Input.GetKey(KeyCode.LeftShift) && num >= itemLayerCount[0] && num < itemLayerCount[1])
        {
            DropRateViewerCheck(num);
        }
        else if (((Input.GetKey(KeyCode.LeftControl) && num >= itemLayerCount[0] && num < itemLayerCount[2]) ||
            (Input.GetKey(KeyCode.LeftControl) && num >= sandIndex && num < itemLayerCount[2]))
            && (num >= itemLayerCount[1] - 9 && num <= itemLayerCount[1] - 2) == false)
        {
            CollectViewerCheck(num);
        }
        #region Clicked Again
        else if (selectedBlockImage.gameObject.activeInHierarchy == true && num == selectedBlock)
        {
            selectedSwitch = false;
            selectedBlockImage.gameObject.SetActive(false);
            panelBlockImage.gameObject.SetActive(false);
            selectedBlock = -1;
        }
        #endregion
        else
        {
            selectedSwitch = true;
            selectedBlockImage.gameObject.SetActive(true);
            panelBlockImage.gameObject.SetActive(true);
            selectedBlock = num;

            #region 포켓볼 번호 표시

            // Child 0 of the cursor image shows a number. It is shown for pocket balls and for the
            // warp hole item at itemLayerCount[2], and hidden for everything else.
            if (selectedBlock >= poketBallIndex && selectedBlock < poketBallIndex + 8) // 포켓볼인 경우
            {
                selectedBlockImage.transform.GetChild(0).gameObject.SetActive(true);

                ShowPoketBallNum();
            }
            else if (selectedBlock == itemLayerCount[2])          // 차원의 문 인덱스
            {
                selectedBlockImage.transform.GetChild(0).gameObject.SetActive(true);

                ShowWarpHoleNum();
            }
            else
            {
                selectedBlockImage.transform.GetChild(0).gameObject.SetActive(false);
            }
            #endregion

            ImageSprite(num);
        }
    }
    #endregion

    /// <summary>
    /// Invoked by name 0.3 seconds after a panel removal, which allows the next removal.
    /// </summary>
    private void DelayFunc()
    {
        removeDelay = false;
    }

    #region MapBoard Data
    /// <summary>
    /// Keeps cells that have a tile and either a block or tileType 10 or 11, serializing them
    /// joined by '_'. Trace with three cells where 0 and 1 are kept: 'A_' then 'B_', and the
    /// trailing '_' is trimmed to 'A_B'. If 0 and 2 are kept, the last entry adds no separator and
    /// 'A_C' stays as is.
    /// </summary>
    public string ConvertBlockDataObjectListToText(List<MapBoard> board)
    {
        StringBuilder sb = new StringBuilder();

        int lastKeptIndex = -2;
        for (int i = 0; i < board.Count; i++)
        {
            if (board[i].tileSet == false || (board[i].blockSet == false && (board[i].tileType != 10 && board[i].tileType != 11)))
            {
                continue;
            }

            sb.Append(Serialize(board[i]));
            lastKeptIndex = i;

            // A separator is added after every kept entry except the one at the last board index.
            // If the last kept entry is not at the last index, one trailing "_" remains and is
            // trimmed below; lastKeptIndex = -2 means nothing was kept, so nothing is trimmed.
            if (i < (board.Count - 1))
            {
                sb.Append("_");
            }
        }
        if (lastKeptIndex != (board.Count - 1) && lastKeptIndex != -2)
        {
            sb.Remove(sb.Length - 1, 1); // Delete Last Character
        }

        return sb.ToString();
    }

    /// <summary>
    /// Writes every slot, with empty ones as empty fields: '_' goes between the nine slots of a row
    /// and '&amp;' between rows. For 18 entries that gives eight '_' per row and one '&amp;' after
    /// slot 8, with no trailing mark after slot 17.
    /// </summary>
    public string ConvertBlockDataObjectListToText(List<ExtraLine> xLine)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < xLine.Count; i++)
        {
            if (xLine[i].blockSet == true)
                sb.Append(Serialize(xLine[i]));

            if ((i + 1) % 9 != 0)
                sb.Append("_");

            if (i < (xLine.Count - 1) && (i + 1) % 9 == 0 && i != 0)
                sb.Append("&");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Builds dropString for all nine lines as 'block^color^obstacle:rate' entries joined by '_',
    /// with lines joined by '&amp;'. A line with no blocks leaves an empty field, so two lines with
    /// one entry each and seven empty lines give 'e1&amp;e2&amp;&amp;&amp;&amp;&amp;&amp;&amp;'.
    /// </summary>
    public void ConvertDropRateToText()
    {
        #region Json -> Compact but Decept..
        string dropString = string.Empty;

        TPLevel level;
        if (selectedSubLevel == 1)
        {
            level = totalLevel[currentLevel - 1];
        }
        else
        {
            level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        // Exactly 9 lines are written; an empty line is an empty field.
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < level.line[i].blocks.Count; j++)
            {
                DropObjectItem t = new DropObjectItem();
                t.dropObjectType = new ObjectType();

                // t serves only to hold the type that DropObjectTranslation fills in from
                // blockColor.
                DropObjectTranslation(t.dropObjectType, level.line[i].blocks[j].blockColor);

                dropString += (int)t.dropObjectType.blockType + "^" + (int)t.dropObjectType.colorType + "^"
                                    + (int)t.dropObjectType.obstacleType + ":" + level.line[i].blocks[j].dropRate;
                if (j != level.line[i].blocks.Count - 1)
                {
                    dropString += "_";
                }
            }
            if (i != 8)
                dropString += "&";
        }

        // The local of the same name shadows the field, so this is needed to store the result.
        this.dropString = dropString;

        #endregion
    }

    /// <summary>
    /// Builds collectString from the goal objects as 'block^color^obstacle:count' entries joined by
    /// '_'. No goals give an empty string.
    /// </summary>
    public void ConvertCollectListToText()
    {
        string objectString = string.Empty;

        TPLevel level;
        if (selectedSubLevel == 1)
        {
            level = totalLevel[currentLevel - 1];
        }
        else
        {
            level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }

        for (int i = 0; i < level.goalObject.Count; i++)
        {
            CollectObject t = new CollectObject();
            t.collectObjectType = new ObjectType();

            CollectObjectTranslation(t.collectObjectType, level.goalObject[i].objectType);

            objectString += (int)t.collectObjectType.blockType + "^" + (int)t.collectObjectType.colorType + "^"
                                + (int)t.collectObjectType.obstacleType + ":" + level.goalObject[i].numOfObject;

            if (i != level.goalObject.Count - 1)
            {
                objectString += "_";
            }
        }

        collectString = objectString;
    }

    /// <summary>
    /// Builds randomData only when isApply is set; otherwise it is cleared to an empty string. The
    /// value is three groups separated by '_', each a list of key:value pairs separated by '^' and
    /// taken from the random settings fields.
    /// </summary>
    public void ConvertRandomDataToText()
    {
        string data = string.Empty;

        if (isApply)
        {
            data += "-1:"
                    + nBlock + "^"
                    + "0:" + fly + "^"
                    + "1:" + wild + "^"
                    + "2:" + rocket + "^"
                    + "5:" + tnt + "^"
                    + "6:" + ufo + "_"

                    + "0-0:" + lego_0 + "^"
                    + "0-1:" + lego_1 + "^"
                    + "0-2:" + lego_2 + "^"
                    + "0-3:" + lego_3 + "^"
                    + "0-4:" + lego_4 + "^"
                    + "4-0:" + spin_0 + "^"
                    + "4-1:" + spin_1 + "^"
                    + "9-0:" + cushion_0 + "_"

                    + "1:" + clay_0 + "^"
                    + "7:" + clay_1 + "^"
                    + "2:" + slime_0 + "^"
                    + "3:" + slime_1 + "^"
                    + "4:" + slime_2 + "^"
                    + "5:" + slime_3 + "^"
                    + "6:" + slime_4;
        }

        randomData = data;
    }
    #endregion

    #region TileData Data

    /// <summary>
    /// Uses the same layout and trailing-separator handling as the block version above, but keeps
    /// every cell that has a tile.
    /// </summary>
    public string ConvertTileDataObjectListToText(List<MapBoard> board)
    {
        StringBuilder sb = new StringBuilder();

        int lastKeptIndex = -2;
        for (int i = 0; i < board.Count; i++)
        {
            if (board[i].tileSet == false)
            {
                continue;
            }

            sb.Append(SerializeTile(board[i]));
            lastKeptIndex = i;

            if (i < (board.Count - 1))
            {
                sb.Append("_");
            }
        }
        if (lastKeptIndex != (board.Count - 1) && lastKeptIndex != -2)
        {
            sb.Remove(sb.Length - 1, 1); // Delete Last Character
        }

        return sb.ToString();
    }

    public List<TileDataObject> ConvertTextToTileDataObjectList(string dataText)
    {
        List<TileDataObject> tileDataObject = new List<TileDataObject>();

        // Splitting an empty string yields one empty element, so DeSerialize is still called once.
        string[] objects = dataText.Split('_');

        for (int i = 0; i < objects.Length; i++)
        {
            tileDataObject.Add(TileDataObject.DeSerialize(objects[i]));
        }

        return tileDataObject;
    }
    #endregion

    #region Draw Map

    /// <summary>
    /// Rebuilds tiles from parsed objects. It maps each grid position to a board index and
    /// registers drop start points with the line they belong to.
    /// </summary>
    private void DrawTile(List<TileDataObject> tileObject)
    {
        for(int i = 0; i < tileObject.Count; ++i)
        {
            // x * 2 + y % 2  가 lineIndex 가 되고
            // (y % 2 + x) * 9 + 8 * x + y / 2 를 넣어주면 되겠군.
            int x = tileObject[i].positionX;
            int y = tileObject[i].positionY;

            int boardIndex = (y % 2 + x) * 9 + 8 * x + y / 2;
            int lineIndex = x * 2 + y % 2;

            TileDataTranslration(tileObject[i], boardIndex);

            if (tileObject[i].isDropStartPoint)
            {
                if (selectedSubLevel != 1)
                {
                    totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2].line[lineIndex].canDropPoint.Add(boardIndex);
                }
                else
                {
                    totalLevel[currentLevel - 1].line[lineIndex].canDropPoint.Add(boardIndex);
                }
            }
        }
    }

    private void DrawBlock(List<BlockDataObject> blockObject)
    {
        for (int i = 0; i < blockObject.Count; i++)
        {
            int x = blockObject[i].positionX;
            int y = blockObject[i].positionY;

            // Uses the same board index formula as DrawTile.
            int boardIndex = (y % 2 + x) * 9 + 8 * x + y / 2;

            BlockDataTranslration(blockObject[i], boardIndex);
        }
    }

    /// <summary>
    /// Rebuilds extra lines row by row, and a null list means there are none. A data entry is
    /// appended for every slot, null ones included, so the extraLine count stays in step with slot
    /// positions.
    /// </summary>
    private void DrawExtraBlock(List<List<BlockDataObject>> blockObject)
    {
        if (blockObject == null)
            return;

        TPLevel level;
        if (selectedSubLevel == 1)
        {
            level = totalLevel[currentLevel - 1];
        }
        else
        {
            level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
        }
        
        for (int i = 0; i < blockObject.Count; i++)
        {
            for (int j = 0; j< blockObject[i].Count; j++)
            {
                level.extraLine.Add(new ExtraLine());
                
                if (blockObject[i][j] == null)
                    continue;
                
                int x = blockObject[i][j].positionX;
                int y = blockObject[i][j].positionY;

                // Extra cells are indexed from 77 onward: row y, column x gives 77 + 9y + x, e.g.
                // row 1, column 2 gives 88.
                int extraIndex = 77 + 9 * y + x;

                ExtraDataTranslration(blockObject[i][j], extraIndex);
            }
        }
    }
    #endregion
}
