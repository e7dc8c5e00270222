/*
 * Converts the map tool's editor state into save records and keeps the numbered path-finder and
 * pocket-ball lists, along with their on-screen labels, in step with the map. The translation
 * methods read palette indices from a MapBoard cell, an ExtraLine cell or a plain int. Each index
 * falls into back-to-back ranges: block kinds from itemLayerCount[0] in groups of 8 colours, then
 * the jack, poket, lego and topSpin menus, one single slot, the egg menu, and the layer slots up
 * to itemLayerCount[1] and itemLayerCount[2]. Each range decides the type, colour and flag fields.
 * Every level lookup picks the main level when selectedSubLevel is 1 and otherwise
 * subLevel[selectedSubLevel - 2]. The numbering methods edit level.pathFind and level.poketBall
 * together with their labels.
 */
using JsonFx.Json;
using UnityEngine;
using UnityEngine.UI;

public partial class MaptoolManager : Singleton<MaptoolManager>
{
    /// MapBoard 
    public void BlockDataObjectTranslation(BlockDataObject data, MapBoard board)
    {
        // Fills one save record from one MapBoard cell. Each else-if test starts its range where
        // the previous menu's children end, so the order of the tests must follow the order of the
        // palette menus. Adding a child to any earlier menu shifts every later range.
        data.positionX = (short)board.x;
        data.positionY = (short)board.y;

        // Plain blocks take blockMenu.childCount - 1 slots from itemLayerCount[0]. The last child
        // of blockMenu is the rainbow slot, which is handled in the else branch.
        if (board.blockType >= itemLayerCount[0] && board.blockType < itemLayerCount[0] + blockMenu.childCount - 1) // 그냥 블럭 
        {
            data.isObstacle = false;
            data.isSwappable = true;
            data.isShufflable = true;
            data.isDroppable = true;

            data.modeIndex = 0;
            data.obstacleType = -1;
            data.obstacleLayerType = -1;
            // Each run of 8 slots is one block kind, so offsets 0..7 give -1, offsets 8..15 give
            // 0, and so on up to 48..55, which give 5. An offset of 56 or more matches none of
            // these and leaves data.blockType at whatever the record already held.
            if (board.blockType < itemLayerCount[0] + 8)    data.blockType = -1;
            else if (board.blockType < itemLayerCount[0] + 16)    data.blockType = 0;
            else if (board.blockType < itemLayerCount[0] + 24)    data.blockType = 1;
            else if (board.blockType < itemLayerCount[0] + 32)    data.blockType = 2;
            else if (board.blockType < itemLayerCount[0] + 40)    data.blockType = 3;
            else if (board.blockType < itemLayerCount[0] + 48)    data.blockType = 4;
            else if (board.blockType < itemLayerCount[0] + 56)    data.blockType = 5;

            // The colour is the offset modulo 8, found by repeated subtraction. For example,
            // itemLayerCount[0] + 19 goes to +11 and then to +3, which gives colorType 3, while
            // the chain above gives blockType 1 because 19 lies in 16..23.
            int temp = board.blockType;
            while (temp - 8 >= itemLayerCount[0])    temp = temp - 8;
            temp = temp - itemLayerCount[0];
         
            data.colorType = (short) temp;
        }
        else // 장애물 혹은 로켓
        {
            // These defaults describe a fixed obstacle. Each branch below overrides only the
            // fields it needs, so any field a branch leaves alone keeps the value set here.
            data.blockType = -2;
            data.colorType = -1;
            data.modeIndex = 0;
            data.obstacleLayerType = -1;
            data.isDroppable = false;
            data.isObstacle = true;
            data.isShufflable = false;
            data.isSwappable = false;

            // A cell with no block holds only a tile. Tile types 10 and 11 set obstacleType 5 and
            // 6. Any other tile type leaves obstacleType at the record's earlier value. In every
            // case the cell is then made movable again.
            if (!board.blockSet)
            {
                if (board.tileType == 10)   data.obstacleType = 5; // 와프홀
                else if (board.tileType == 11)   data.obstacleType = 6; // 포인트 화살표
                data.isDroppable = true;
                data.isObstacle = false;
                data.isShufflable = true;
                data.isSwappable = true;
            }
            else
            {
                // The rainbow block is kept apart from plain blocks and given blockType 6 with no
                // colour.
                if (board.blockType == itemLayerCount[0] + blockMenu.childCount - 1) // 무지개
                {
                    data.blockType = 6;
                    data.obstacleType = -1;
                    data.isDroppable = true;
                    data.isObstacle = false;
                    data.isShufflable = true;
                    data.isSwappable = true;
                }
                else if (board.blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount) // 피에로
                {
                    // This branch has no lower bound. It catches everything past the rainbow slot
                    // up to the end of jackMenu, and also any blockType below itemLayerCount[0]
                    // when blockSet is true.
                    data.colorType = -4;
                    data.obstacleType = 3;
                }
                else if (board.blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount)
                {
                    // The colour is the offset inside poketMenu. modeIndex becomes the cell's
                    // 1-based position in level.poketBall, or stays 0 if the cell's listIndex is
                    // not in that list.
                    data.colorType = (short) (board.blockType - (itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount));
                    data.obstacleType = 2;
                    TPLevel level;
                    // Sub-level numbers start at 2 for subLevel[0], because 1 means the main level
                    // itself.
                    if (selectedSubLevel == 1)  level = totalLevel[currentLevel - 1];
                    else    level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];
                    for(int i=0; i<level.poketBall.Count; i++)
                    {
                        if (level.poketBall[i] == board.listIndex) // 보드의 index와 포킷볼 인덱스가 같을 때
                        {
                            data.modeIndex = (short)(i + 1);
                            break;
                        }
                    }
                    data.isDroppable = true;
                }
                else if (board.blockType >= itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount && board.blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount)
                {
                    data.obstacleType = 0;
                    // A lego cell keeps its obstacle flags from the defaults and stores its offset
                    // inside legoMenu as modeIndex, so the first lego child gives 0.
                    data.modeIndex = (short)(board.blockType - (itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount));
                }
                else if (board.blockType >= itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount && board.blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount)
                {
                    data.obstacleType = 4;
                    // A topSpin cell stores its offset inside topSpinMenu as modeIndex. Unlike
                    // lego, it can still drop and swap but cannot shuffle.
                    data.modeIndex = (short)(board.blockType - (itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount));
                    data.isObstacle = true;
                    data.isShufflable = false;
                    data.isDroppable = true;
                    data.isSwappable = true;
                }
                else if (board.blockType == itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount)
                {
                    // Only this one slot lies between the topSpin menu and the egg menu, which is
                    // why the egg range below starts at +1.
                    data.obstacleType = 9;

                    data.isObstacle = true;
                    data.isShufflable = false;
                    data.isDroppable = true;
                    data.isSwappable = true;
                }
                else if (board.blockType >= itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount + 1 && board.blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount + 1 + eggMenu.childCount)
                {
                    // An egg cell takes the colour from its offset inside eggMenu, so the first
                    // egg child gives colorType 0.
                    data.colorType = (short) (board.blockType - (itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount + 1));
                    data.obstacleType = 10;

                    data.isObstacle = true;
                    data.isShufflable = false;
                    data.isDroppable = true;
                    data.isSwappable = true;
                }
                else if (board.blockType == itemLayerCount[1] - 1) // pack
                {
                    // The pack is the last slot before itemLayerCount[1]. It keeps all the blocked
                    // flags from the defaults.
                    data.obstacleType = 8;
                }
            }
        }

        // The obstacle layer is read apart from the block. When no obstacle is set,
        // obstacleLayerType stays at the -1 set earlier, or at the record's old value for a plain
        // block.
        if (board.obstacleSet)
        {
            if (board.obstacleType < itemLayerCount[1] + webMenu.childCount - 1)
            {
                // The layer value is measured from itemLayerCount[1] - 2, so the first web slot
                // gives 2. For example, itemLayerCount[1] + 1 gives 3.
                data.obstacleLayerType = (short) (board.obstacleType - (itemLayerCount[1] - 2));
            }
            else if (board.obstacleType == itemLayerCount[2] - 2)
            {
                // Every obstacle index at or past the end of the web range becomes 7, except the
                // one slot at itemLayerCount[2] - 2, which becomes 1.
                data.obstacleLayerType = 1;
            }
            else
            {
                data.obstacleLayerType = 7;
            }
        }
    }


    // 라인 드랍 setting에서 사용하는 데이터변환
    public void BlockDataObjectTranslation(BlockDataObject data, ExtraLine xLine)
    {
        // Works like the MapBoard version but is written for ExtraLine cells. It has no blockSet
        // or tile check and no obstacle-layer step. Non-block cells default to movable, with layer
        // 0 instead of -1. Only the rainbow, topSpin, single-slot, egg and pack ranges are
        // recognised; any other slot keeps blockType -2 and whatever obstacleType the record
        // already had.
        data.positionX = (short)xLine.x;
        data.positionY = (short)xLine.y;

        // Uses the same plain-block range as the MapBoard version, excluding the rainbow slot at
        // the end of blockMenu.
        if (xLine.blockType >= itemLayerCount[0] && xLine.blockType < itemLayerCount[0] + blockMenu.childCount - 1) // 그냥 블럭 
        {
            data.isObstacle = false;
            data.isSwappable = true;
            data.isShufflable = true;
            data.isDroppable = true;

            data.modeIndex = 0;
            data.obstacleType = -1;
            data.obstacleLayerType = 0;
            // Same groups of 8 as the MapBoard version. Offsets of 56 or more leave blockType
            // unchanged.
            if (xLine.blockType < itemLayerCount[0] + 8)    data.blockType = -1;
            else if (xLine.blockType < itemLayerCount[0] + 16)    data.blockType = 0;
            else if (xLine.blockType < itemLayerCount[0] + 24)    data.blockType = 1;
            else if (xLine.blockType < itemLayerCount[0] + 32)    data.blockType = 2;
            else if (xLine.blockType < itemLayerCount[0] + 40)    data.blockType = 3;
            else if (xLine.blockType < itemLayerCount[0] + 48)    data.blockType = 4;
            else if (xLine.blockType < itemLayerCount[0] + 56)    data.blockType = 5;

            // The colour is again the offset modulo 8. For example, +42 reduces to +2, which gives
            // colorType 2 with blockType 4.
            int temp = xLine.blockType;
            while (temp - 8 >= itemLayerCount[0])    temp = temp - 8;
            temp = temp - itemLayerCount[0];
         
            data.colorType = (short) temp;
        }
        else // 장애물 혹은 로켓
        {
            data.blockType = -2;
            data.colorType = -1;
            data.modeIndex = 0;
            // Here the layer is 0, whereas the MapBoard version writes -1 for the same case.
            data.obstacleLayerType = 0;
            data.isDroppable = true;
            data.isObstacle = false;
            data.isShufflable = true;
            data.isSwappable = true;

            // Only blockType and obstacleType change for the rainbow; its flags stay at the
            // movable defaults set just above.
            if (xLine.blockType == itemLayerCount[0] + blockMenu.childCount - 1) // 무지개
            {
                data.blockType = 6;
                data.obstacleType = -1;
            }
            else if (xLine.blockType >= itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount && xLine.blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount)
            {
                data.obstacleType = 4;
                // As in the MapBoard version, modeIndex is the offset inside topSpinMenu.
                data.modeIndex = (short)(xLine.blockType - (itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount));
                data.isObstacle = true;
                data.isShufflable = false;
                data.isDroppable = true;
                data.isSwappable = true;
            }
            else if (xLine.blockType == itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount)
            {
                // Same single slot between topSpin and egg as in the MapBoard version.
                data.obstacleType = 9;

                data.isObstacle = true;
                data.isShufflable = false;
                data.isDroppable = true;
                data.isSwappable = true;
            }
            else if (xLine.blockType >= itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount + 1 && xLine.blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount + 1 + eggMenu.childCount)
            {
                // The colour is the offset inside eggMenu.
                data.colorType = (short) (xLine.blockType - (itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount + 1));
                data.obstacleType = 10;

                data.isObstacle = true;
                data.isShufflable = false;
                data.isDroppable = true;
                data.isSwappable = true;
            }
            else if (xLine.blockType == itemLayerCount[1] - 1) // pack
            {
                // The pack is the one case here that turns the movable defaults back into a fully
                // blocked obstacle.
                data.obstacleType = 8;
                data.isDroppable = false;
                data.isObstacle = true;
                data.isShufflable = false;
                data.isSwappable = false;
            }
        }
    }

    /// <summary>
    /// Fills one tile record from one MapBoard cell. It maps editor tile types 0 through 21 to save
    /// codes through the chain below; any other value leaves data.tileType unchanged. It then looks
    /// the cell's listIndex up in the level's pathFind, warpHole and line drop-point lists.
    /// </summary>
    public void TileDataObjectTranslation(TileDataObject data, MapBoard board)
    {
        data.positionX = (short)board.x;
        data.positionY = (short)board.y;

        // These defaults hold unless one of the list lookups below finds the cell.
        data.topLayerType = 200; // 없음
        data.isDropStartPoint = false; // default data는 false
        data.tileIndex = 0; // default data는 0

        if (board.tileType == 0) data.tileType = 101;
        else if (board.tileType == 1)   data.tileType = 105;
        else if (board.tileType == 2)   data.tileType = 106;
        else if (board.tileType == 3)   data.tileType = 111;
        else if (board.tileType == 4)   data.tileType = 112;
        else if (board.tileType == 5)   data.tileType = 113;
        else if (board.tileType == 6)   data.tileType = 114;
        else if (board.tileType == 7)   data.tileType = 115;
        else if (board.tileType == 8)   data.tileType = 116;
        else if (board.tileType == 9)   data.tileType = 117;
        else if (board.tileType == 10)  data.tileType = 102;
        else if (board.tileType == 11)  data.tileType = 104;
        else if (board.tileType == 12)  data.tileType = 103;
        else if (board.tileType == 13)  data.tileType = 109;
        else if (board.tileType == 14)  data.tileType = 110;
        else if (board.tileType == 15)  data.tileType = 118;
        else if (board.tileType == 16)  data.tileType = 119;
        else if (board.tileType == 17)  data.tileType = 120;
        else if (board.tileType == 18)  data.tileType = 121;
        else if (board.tileType == 19)  data.tileType = 122;
        else if (board.tileType == 20)  data.tileType = 123;
        else if (board.tileType == 21)  data.tileType = 124;

        /// Get Level
        TPLevel level;
        // The level is chosen the same way as in the other methods.
        if (selectedSubLevel == 1)  level = totalLevel[currentLevel - 1];
        else    level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        // 패스 파인더 
        if (board.tileType >= pathFindIndex && board.tileType < itemLayerCount[0])
        {
            // Only tile types from pathFindIndex up to itemLayerCount[0] are looked up. tileIndex
            // becomes the 1-based position in pathFind, or stays 0 when the cell is not listed.
            for(int i=0; i<level.pathFind.Count; i++)
            {
                if (level.pathFind[i] == board.listIndex) // 보드의 index와 패스 파인더 인덱스가 같을 때
                {
                    data.tileIndex = (short) (i + 1);
                    break;
                }
            }
        }

        // 와프홀
        if (board.topLayerSet)
        {
            // warpHole entries pair up by position: positions 0 and 1 share tileIndex 1, positions
            // 2 and 3 share tileIndex 2, and so on. An even position gets 202 and an odd one gets
            // 203. For example, position 5 gives 203 with tileIndex 3.
            for(int i=0; i<level.warpHole.Count; i++)
            {
                if (level.warpHole[i] == board.listIndex) // 보드의 index와 와프홀 인덱스가 같을 때
                {
                    if (i % 2 == 0)  data.topLayerType = 202;
                    else    data.topLayerType = 203;
                    
                    data.tileIndex = (short)(i / 2 + 1);
                    break;
                }
            }
        }

        // 드랍 포인트 
        bool dropPointFind = false;
        // Exactly nine lines are scanned, so level.line must hold at least nine entries. The flag
        // stops the outer loop after the first match, because break only leaves the inner loop.
        for (int i=0; i<9; i++)
        {
            for (int j=0; j<level.line[i].canDropPoint.Count; j++)
            {
                if (level.line[i].canDropPoint[j] == board.listIndex)
                {
                    data.isDropStartPoint = true;
                    dropPointFind = true;
                    break;
                }
            }
            if (dropPointFind)  break;
        }
    }


    /// <summary>
    /// Sets the enum fields of a drop ObjectType from a palette index, using the same ranges as the
    /// save translation. Pierrot, poket and lego slots, and slots past the pack, match no branch;
    /// they keep blockType Blank and leave the obstacle and colour fields as they were.
    /// </summary>
    public void DropObjectTranslation(ObjectType dropObjectType, int blockType)
    {
        // 그냥 블럭
        if (blockType >= itemLayerCount[0] && blockType < itemLayerCount[0] + blockMenu.childCount - 1 )
        { 
            dropObjectType.obstacleType = HexaObjectDefine.ObstacleType.None;

            // Each group of 8 slots maps to one BlockType, in the order Normal, Fly, Star,
            // Stripe1, Stripe2, Stripe3, Triangle.
            if (blockType < itemLayerCount[0] + 8)    dropObjectType.blockType = HexaObjectDefine.BlockType.Normal;
            else if (blockType < itemLayerCount[0] + 16)    dropObjectType.blockType = HexaObjectDefine.BlockType.Fly;
            else if (blockType < itemLayerCount[0] + 24)    dropObjectType.blockType = HexaObjectDefine.BlockType.Star;
            else if (blockType < itemLayerCount[0] + 32)    dropObjectType.blockType = HexaObjectDefine.BlockType.Stripe1;
            else if (blockType < itemLayerCount[0] + 40)    dropObjectType.blockType = HexaObjectDefine.BlockType.Stripe2;
            else if (blockType < itemLayerCount[0] + 48)    dropObjectType.blockType = HexaObjectDefine.BlockType.Stripe3;
            else if (blockType < itemLayerCount[0] + 56)    dropObjectType.blockType = HexaObjectDefine.BlockType.Triangle;

            // Inside the plain-block range, temp always ends in 0..7, so exactly one colour case
            // below applies; offset 0 in each group is Random.
            int temp = blockType;
            while (temp - 8 >= itemLayerCount[0])    temp = temp - 8;
            temp = temp - itemLayerCount[0];
         
            if (temp == 0) dropObjectType.colorType = HexaObjectDefine.ColorType.Random;
            else if (temp == 1)    dropObjectType.colorType = HexaObjectDefine.ColorType.Red;
            else if (temp == 2)    dropObjectType.colorType = HexaObjectDefine.ColorType.Orange;
            else if (temp == 3)    dropObjectType.colorType = HexaObjectDefine.ColorType.Yellow;
            else if (temp == 4)    dropObjectType.colorType = HexaObjectDefine.ColorType.Green;
            else if (temp == 5)    dropObjectType.colorType = HexaObjectDefine.ColorType.Blue;
            else if (temp == 6)    dropObjectType.colorType = HexaObjectDefine.ColorType.Purple;
            else if (temp == 7)    dropObjectType.colorType = HexaObjectDefine.ColorType.Pink;
        }
        // 이외 
        else
        {
            // Blank is set first so that every non-block slot gets a block type before the checks
            // below.
            dropObjectType.blockType = HexaObjectDefine.BlockType.Blank;
            
            if (blockType == itemLayerCount[0] + blockMenu.childCount - 1)
            {
                dropObjectType.blockType = HexaObjectDefine.BlockType.Rainbow;
                dropObjectType.obstacleType = HexaObjectDefine.ObstacleType.None;
            }
            else if (blockType >= itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount && blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount)
            {
                dropObjectType.obstacleType = HexaObjectDefine.ObstacleType.TopSpin;
                dropObjectType.colorType = HexaObjectDefine.ColorType.None;
            }
            else if (blockType == itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount)
            {
                dropObjectType.obstacleType = HexaObjectDefine.ObstacleType.Cushion;
                dropObjectType.colorType = HexaObjectDefine.ColorType.None;
            }
            else if (blockType >= itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount + 1 && blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount + 1 + eggMenu.childCount)
            {
                dropObjectType.obstacleType = HexaObjectDefine.ObstacleType.RandomBox;
                // The colour is cast from blockType minus the fixed 103, not from the eggMenu
                // offset used in the range test above.
                dropObjectType.colorType = (HexaObjectDefine.ColorType)(blockType - 103);
            }
            else if (blockType == itemLayerCount[1] - 1)
            {
                dropObjectType.obstacleType = HexaObjectDefine.ObstacleType.Pack;
                dropObjectType.colorType = HexaObjectDefine.ColorType.None;
            }
        }
    }

    /// <summary>
    /// Sets a collect ObjectType from a palette index. Unlike the drop version, it also recognises
    /// pierrot, poket, lego and the Tick layer range, and it resets colorType to None for every
    /// non-block slot.
    /// </summary>
    public void CollectObjectTranslation(ObjectType collectObjectType, int blockType)
    {
        // 그냥 블럭
        if (blockType >= itemLayerCount[0] && blockType < itemLayerCount[0] + blockMenu.childCount - 1 )
        { 
            collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.None;

            // Same mapping of 8-slot groups to BlockType as in DropObjectTranslation.
            if (blockType < itemLayerCount[0] + 8)    collectObjectType.blockType = HexaObjectDefine.BlockType.Normal;
            else if (blockType < itemLayerCount[0] + 16)    collectObjectType.blockType = HexaObjectDefine.BlockType.Fly;
            else if (blockType < itemLayerCount[0] + 24)    collectObjectType.blockType = HexaObjectDefine.BlockType.Star;
            else if (blockType < itemLayerCount[0] + 32)    collectObjectType.blockType = HexaObjectDefine.BlockType.Stripe1;
            else if (blockType < itemLayerCount[0] + 40)    collectObjectType.blockType = HexaObjectDefine.BlockType.Stripe2;
            else if (blockType < itemLayerCount[0] + 48)    collectObjectType.blockType = HexaObjectDefine.BlockType.Stripe3;
            else if (blockType < itemLayerCount[0] + 56)    collectObjectType.blockType = HexaObjectDefine.BlockType.Triangle;

            // Again the offset modulo 8, which gives values 0..7 for the colour cases below.
            int temp = blockType;
            while (temp - 8 >= itemLayerCount[0])    temp = temp - 8;
            temp = temp - itemLayerCount[0];
         
            if (temp == 0) collectObjectType.colorType = HexaObjectDefine.ColorType.Random;
            else if (temp == 1)    collectObjectType.colorType = HexaObjectDefine.ColorType.Red;
            else if (temp == 2)    collectObjectType.colorType = HexaObjectDefine.ColorType.Orange;
            else if (temp == 3)    collectObjectType.colorType = HexaObjectDefine.ColorType.Yellow;
            else if (temp == 4)    collectObjectType.colorType = HexaObjectDefine.ColorType.Green;
            else if (temp == 5)    collectObjectType.colorType = HexaObjectDefine.ColorType.Blue;
            else if (temp == 6)    collectObjectType.colorType = HexaObjectDefine.ColorType.Purple;
            else if (temp == 7)    collectObjectType.colorType = HexaObjectDefine.ColorType.Pink;
        }
        // 이외 
        else // 블럭이 아닌 것
        {
            // Both fields get a value first. A non-block slot that matches no branch still leaves
            // obstacleType as it was.
            collectObjectType.blockType = HexaObjectDefine.BlockType.Blank;
            collectObjectType.colorType = HexaObjectDefine.ColorType.None;

            if (blockType == itemLayerCount[0] + blockMenu.childCount - 1) // 무지개
            {
                collectObjectType.blockType = HexaObjectDefine.BlockType.Rainbow;
                collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.None;
            }
            else if (blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount) // 피에로
            {
                // As in BlockDataObjectTranslation, this test has no lower bound, so any index
                // below itemLayerCount[0] also becomes Pierrot.
                collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.Pierrot;
            }
            else if (blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount)
            {
                collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.PocketBall;
                 // The switch uses the offset inside poketMenu. Offsets above 7 keep the None
                 // colour set earlier.
                 switch(blockType - (itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount))
                {
                    case 0:
                        collectObjectType.colorType = HexaObjectDefine.ColorType.Random;
                        break;
                    case 1:
                        collectObjectType.colorType = HexaObjectDefine.ColorType.Red;
                        break;
                    case 2:
                        collectObjectType.colorType = HexaObjectDefine.ColorType.Orange;
                        break;
                    case 3:
                        collectObjectType.colorType = HexaObjectDefine.ColorType.Yellow;
                        break;
                    case 4:
                        collectObjectType.colorType = HexaObjectDefine.ColorType.Green;
                        break;
                    case 5:
                        collectObjectType.colorType = HexaObjectDefine.ColorType.Blue;
                        break;
                    case 6:
                        collectObjectType.colorType = HexaObjectDefine.ColorType.Purple;
                        break;
                    case 7:
                        collectObjectType.colorType = HexaObjectDefine.ColorType.Pink;
                        break;
                }
            }
            else if (blockType >= itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount && blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount)
            {
                // The lego test repeats its lower bound, which the earlier branches already
                // ensure.
                collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.Lego;
            }
            else if (blockType >= itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount && blockType < itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount)
            {
                collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.TopSpin;
            }
            else if (blockType == itemLayerCount[0] + blockMenu.childCount + jackMenu.childCount + poketMenu.childCount + legoMenu.childCount + topSpinMenu.childCount)
            {
                collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.Cushion;
            }
            else if (blockType == itemLayerCount[1] - 1) 
            {
                collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.Pack;
            }
            else if (blockType >= itemLayerCount[1] + webMenu.childCount - 1 && blockType < itemLayerCount[2])
            {
                // The Tick range starts where the web range in BlockDataObjectTranslation ends and
                // runs to itemLayerCount[2]. It is the layer-slot region, not the block region.
                collectObjectType.obstacleType = HexaObjectDefine.ObstacleType.Tick;
            }
        }
    }



    /// Path Finder 
    public void PathFinderNumbering(Transform tmp, int index)
    {
        // Adds a cell to the end of the path-finder order and labels it with its 1-based place.
        // pathFindText is kept parallel to level.pathFind, so label i belongs to entry i.
        TPLevel level;
        if (selectedSubLevel == 1)  level = totalLevel[currentLevel - 1];
        else    level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        level.pathFind.Add(index);

        Transform numDisplay = Instantiate(numberingText).transform;
        pathFindText.Add(numDisplay);
        // Assigning Transform.parent keeps the world position, so the next line moves the label
        // onto its parent cell.
        numDisplay.parent = tmp;
        numDisplay.position = tmp.position;

        // The label shows the new count. For example, the third cell added shows "3".
        numDisplay.GetComponent<Text>().text = level.pathFind.Count.ToString();
    }

    /// <summary>
    /// Removes the cell with the given index from the path-finder order. The last entry is removed
    /// alone. An entry in the middle is removed together with every entry after it, so the
    /// remaining numbers stay 1, 2, 3 with no gaps.
    /// </summary>
    public void RemovePathFinder(int index, bool PathFindRemoveExceptTile)
    {
        TPLevel level;
        if (selectedSubLevel == 1)  level = totalLevel[currentLevel - 1];
        else    level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        // maxIndex is -1 for an empty list, so the loop does not run and nothing is removed.
        int maxIndex = level.pathFind.Count - 1;
        for(int i=0; i<=maxIndex; i++)
        {
            if (level.pathFind[i] == index) // 보드의 index와 패스 파인더 인덱스가 같을 때
            {
                if (i == maxIndex)
                {
                    if (PathFindRemoveExceptTile)
                    {
                        // The last-entry case works on the object in the shared hit field, not
                        // through pathFindText. It resets that object's sprite, sets the tile type
                        // to 0 and destroys the label.
                        hit.collider.transform.GetChild(0).GetComponent<Image>().sprite = blockImage[0];
                        level.mapBoard[level.pathFind[i]].tileType = 0;
                        Destroy(hit.collider.transform.GetChild(0).GetChild(0).gameObject);
                    }
                    level.pathFind.RemoveAt(i);
                    pathFindText.RemoveAt(i);
                }
                else // 중간에서 삭제 
                {
                    // delCnt counts the entries from i to the end. For example, with five entries
                    // (maxIndex 4) and a match at i = 1, delCnt is 4 and positions 1..4 are
                    // removed.
                    int delCnt = maxIndex + 1 - i;
                    if (PathFindRemoveExceptTile)
                    {
                        for(int j=0; j<delCnt; j++)
                        {
                            pathFindText[i+j].parent.GetComponent<Image>().sprite = blockImage[0];
                            level.mapBoard[level.pathFind[i+j]].tileType = 0;
                            Destroy(pathFindText[i+j].gameObject);
                        }
                    }
                    else
                    {
                        // j starts at 1, so in this case the matched entry at i gets no tile
                        // change; only the entries after it are reset.
                        for(int j=1; j<delCnt; j++)
                        {
                            MapBoard tmpBoard = level.mapBoard[level.pathFind[i+j]];
                            // A cell with neither a block nor a top layer loses its whole tile
                            // object and is marked as having no tile. Any other cell keeps its
                            // object and falls back to tile type 0.
                            if (!tmpBoard.blockSet && !tmpBoard.topLayerSet) // os, swap, drop에 전부 하나도 해당안됨 
                            {
                                Destroy(pathFindText[i+j].parent.gameObject);
                                tmpBoard.tileSet = false;
                                tmpBoard.tileType = -1;
                                DropPointRemove(mapBoard[level.pathFind[i+j]].transform);
                            }
                            else 
                            {
                                pathFindText[i+j].parent.GetComponent<Image>().sprite = blockImage[0];
                                tmpBoard.tileType = 0;
                                Destroy(pathFindText[i+j].gameObject);
                            } 
                        }
                    }
                    // Both lists are cut by the same range so that they stay parallel.
                    pathFindText.RemoveRange(i, delCnt);
                    level.pathFind.RemoveRange(i, delCnt);
                }
                break;
            }
        }
    }


    /// PoketBall  
    public void CheckBoardPoketBall(int index)
    {
        // Removes a pocket-ball number when the shared board field holds one of the 8 pocket slots
        // from poketBallIndex. The index parameter only chooses which list entry to clear. A
        // middle entry becomes -1 instead of being removed, so the numbers after it do not shift;
        // PoketBallNumbering refills such holes later.
        if (board.blockType >= poketBallIndex && board.blockType < poketBallIndex + 8) // 포킷볼
        {
            TPLevel level;
            if (selectedSubLevel == 1)  level = totalLevel[currentLevel - 1];
            else    level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

            int maxIndex = level.poketBall.Count - 1;
            for(int i=0; i<=maxIndex; i++)
            {
                if (level.poketBall[i] == index) // 보드의 index와 포킷볼 인덱스가 같을 때
                {
                    if (i == maxIndex)
                    {
                        level.poketBall.RemoveAt(i);
                        // The number label sits at child 1, then child 0, of the cell object.
                        Destroy(mapBoard[index].transform.GetChild(1).GetChild(0).gameObject);
                        AnnounceEmptyIndex();
                    }
                    else 
                    {
                        level.poketBall[i] = -1;
                        Destroy(mapBoard[index].transform.GetChild(1).GetChild(0).gameObject);
                        AnnounceEmptyIndex();
                    }
                    // The preview number is refreshed only while a pocket-ball slot is selected in
                    // the palette.
                    if (selectedBlock >= poketBallIndex && selectedBlock < poketBallIndex + 8)   // 포킷볼 
                        ShowPoketBallNum(); // 포킷볼 넘버링 
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Works like CheckBoardPoketBall but tests the shared xLine field, and finds the label at
    /// child 0, then child 0, of the given transform. It refreshes the preview number every time.
    /// Only the hole case calls AnnounceEmptyIndex.
    /// </summary>
    public void CheckExtraLinePoketBall(Transform extraLineTransform, int index)
    {
        if (xLine.blockType >= poketBallIndex && xLine.blockType < poketBallIndex + 8) // 포킷볼
        {
            TPLevel level;
            if (selectedSubLevel == 1)  level = totalLevel[currentLevel - 1];
            else    level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

            int maxIndex = level.poketBall.Count - 1;
            for(int i=0; i<=maxIndex; i++)
            {
                if (level.poketBall[i] == index) // 보드의 index와 포킷볼 인덱스가 같을 때
                {
                    if (i == maxIndex)
                    {
                        level.poketBall.RemoveAt(i);
                        Destroy(extraLineTransform.GetChild(0).GetChild(0).gameObject);
                    }
                    else 
                    {
                        level.poketBall[i] = -1;
                        Destroy(extraLineTransform.GetChild(0).GetChild(0).gameObject);
                        AnnounceEmptyIndex();
                    }
                    ShowPoketBallNum(); // 포킷볼 넘버링 
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Gives a cell the lowest free pocket-ball number. It fills the first -1 hole if there is one
    /// and appends otherwise. For example, [5, -1, 9] puts the index at position 1 with label "2",
    /// while [5, 9] appends it with label "3".
    /// </summary>
    public void PoketBallNumbering(Transform tmp, int index)
    {
        TPLevel level;
        if (selectedSubLevel == 1)  level = totalLevel[currentLevel - 1];
        else    level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        int i;
        for(i=0; i<level.poketBall.Count; i++)
        {
            if (level.poketBall[i] == -1)
            {
                level.poketBall[i] = index;

                Transform numberingText_tmp = Instantiate(numberingText).transform;
                numberingText_tmp.parent = tmp;
                numberingText_tmp.position = tmp.position;
                numberingText_tmp.GetComponent<Text>().text = (i+1).ToString();
                break;
            }
        }
        // i equals Count only when the loop ended without a break, which means the list had no
        // hole.
        if (i == level.poketBall.Count) // 제일 마지막 까지 다 사용했으면 
        {
            level.poketBall.Add(index);

            Transform numberingText_tmp = Instantiate(numberingText).transform;
            numberingText_tmp.parent = tmp;
            numberingText_tmp.position = tmp.position;
            numberingText_tmp.GetComponent<Text>().text = level.poketBall.Count.ToString();
        }
        
        
        // Both refreshes run after every numbering, whichever path gave the number.
        ShowPoketBallNum();
        AnnounceEmptyIndex();
    }

    /// <summary>
    /// Shows on the selected-block preview the number PoketBallNumbering would give next: the first
    /// hole's position plus 1, or Count + 1 when there is no hole. An empty list shows "1".
    /// </summary>
    public void ShowPoketBallNum()
    {
        TPLevel level;
        if (selectedSubLevel == 1)  level = totalLevel[currentLevel - 1];
        else    level = totalLevel[currentLevel - 1].subLevel[selectedSubLevel - 2];

        int maxIndex = level.poketBall.Count;
        int i;
        for(i=0; i<maxIndex; i++)  
        {
            if (level.poketBall[i] == -1)
            {
                selectedBlockImage.transform.GetChild(0).GetComponent<Text>().text = (i+1).ToString();
                break;
            }
        }
        if (i == maxIndex) // 제일 마지막 까지 다 사용했으면 
        {
            selectedBlockImage.transform.GetChild(0).GetComponent<Text>().text = (maxIndex+1).ToString();
        }
    }

    /// <summary>
    /// Sets every random-fill count to zero, then resets the input fields, the change flag and the
    /// apply toggle so that the panel starts clean.
    /// </summary>
    public void InitRandomData()
    {
        nBlock = 0;
        fly=0;
        wild=0;
        rocket=0;
        tnt=0;
        ufo=0;
        lego_0=0;
        lego_1=0;
        lego_2=0;
        lego_3=0;
        lego_4=0;
        spin_0=0;
        spin_1=0;
        cushion_0=0;
        slime_0=0;
        slime_1=0;
        slime_2=0;
        slime_3=0;
        slime_4=0;
        clay_0=0;
        clay_1=0;

        InitInputField();
        disValueChanged2 = false;
        checkMark.isOn = false; IsApply(false);
    }
    /// <summary>
    /// The field setters below accept a value only after this flag is set, and each one clears it
    /// again. So one change event allows one stored value, and an end-edit with no change is
    /// ignored.
    /// </summary>
    public void ValueChanged2(string str)   {   disValueChanged2 = true;   }
    /// <summary>
    /// Empty text is ignored. Any other text goes through int.Parse, which throws on text that is
    /// not a whole number, before the flag is cleared.
    /// </summary>
    public void NormalBlock(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    nBlock = int.Parse(str);  disValueChanged2=false; }
    public void Fly(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    fly = int.Parse(str);  disValueChanged2=false; }
    public void Wild(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    wild = int.Parse(str);  disValueChanged2=false; }
    public void Rocket(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    rocket = int.Parse(str);  disValueChanged2=false; }
    public void Tnt(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    tnt = int.Parse(str);  disValueChanged2=false; }
    public void Ufo(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    ufo = int.Parse(str);  disValueChanged2=false; }
    public void Lego_0(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    lego_0 = int.Parse(str);  disValueChanged2=false; }
    /// <summary>
    /// This setter follows the same pattern: empty text and calls made while the flag is clear are
    /// ignored, and any other text is parsed.
    /// </summary>
    public void Lego_1(string str)    { if (str==string.Empty)    return;     if (!disValueChanged2)   return;    lego_1 = int.Parse(str);  disValueChanged2=false; }
}
