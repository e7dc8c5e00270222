/*
 * Rearranges the blocks of a five-column hex board and decides whether a shuffle can yield a
 * usable board. isShuffle and InitShuffle each scan the grid into shared lists of shufflable
 * blocks, their colors and their positions, plus a separate list of special blocks and certain
 * obstacles. These lists are rebuilt on each of those calls, so one of them must run before any
 * method that reads the lists. When the ordinary blocks fail the color-count or position check,
 * the specials are folded into the same lists and checked again. InitShuffle then either sends
 * Shuffle_Fail to the timeline or, via OnShuffleAble, permutes positions until the board passes
 * and plays the SettingColor animation, which ends with Shuffle_End.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShuffleManager : Singleton<ShuffleManager>
{
    /// <summary>
    /// Banner object for the shuffle; Start hides it, and SettingColor slides it in from x = -1000
    /// to 0 and then out to 1000.
    /// </summary>
    public GameObject  ShuffleText;

    /// <summary>
    /// Blocks to be moved, in grid scan order; colors and BlocksPos are appended in lockstep with
    /// it, so index i in all three lists refers to the same block.
    /// </summary>
    private List<HexaObject> shufflAbleBlocks =  new List<HexaObject>();
    /// <summary>
    /// Special blocks plus PocketBall, TopSpin and Cushion obstacles found in the scan; they join
    /// the three lists above only when the ordinary blocks fail the checks.
    /// </summary>
    private List<HexaObject> shufflAbleSpecialBlocks =  new List<HexaObject>();

    /// <summary>
    /// Grid coordinates stored as floats and cast back to int on use; ShuffleRun permutes this list
    /// in place, so after a shuffle its order no longer matches shufflAbleBlocks' original cells.
    /// </summary>
    private List<Vector2> BlocksPos =  new List<Vector2>();
    private List<HexaObjectDefine.ColorType> colors =  new List<HexaObjectDefine.ColorType>();

    /// <summary>
    /// Protected, so code outside the class hierarchy cannot create it with new.
    /// </summary>
    protected ShuffleManager()
    {
    }

    void Start()
    {
        // Kept hidden until SettingColor shows it.
        this.ShuffleText.SetActive(false);
    }

     /// <summary>
     /// Answers whether a shuffle could succeed without moving anything, using the same scan and
     /// decision as InitShuffle. It still clears and refills the shared lists, may leave specials
     /// appended to them, and stops the current hint as a side effect.
     /// </summary>
     public Boolean isShuffle(){
                Singleton<HintManager>.Instance.StopHint();
                var  canShuffle = false;
                if (this.shufflAbleBlocks != null)
                {
                    // Clearing keeps all four lists empty together; the null case recreates only
                    // the two block lists, since colors and BlocksPos are created at declaration.
                    this.shufflAbleBlocks.Clear();
                    this.colors.Clear();
                    this.BlocksPos.Clear();
                    this.shufflAbleSpecialBlocks.Clear();
                }
                else
                {
                    this.shufflAbleBlocks = new List<HexaObject>();
                    this.shufflAbleSpecialBlocks = new List<HexaObject>();
                }
                // Scans columns 0 to 4 and rows 0 to maxPositionY inclusive; a cell with no block
                // gives null, and each check below tests for that first.
                for (var i = 0; i < 5; i++)
                {
                    for (var j = 0; j < Singleton<CreateManager>.Instance.maxPositionY + 1; j++)
                    {
                        var data = Singleton<CreateManager>.Instance.SelectBlockData(i, j);
                        // A block is shuffled only if it is flagged shufflable and removable and
                        // its layer is None, Blank or Bubble.
                        if (data != null && data.hexaObjectAttribute.isShuffleAble && data.hexaObjectAttribute.isRemoveAble){
                            if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||  data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank ||  data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble){
                                this.shufflAbleBlocks.Add(data);
                                this.colors.Add(data.hexaObjectAttribute.colorType);
                                this.BlocksPos.Add(new Vector2(data.hexaObjectAttribute.x,  data.hexaObjectAttribute.y));
                            }
                        }
                        // These checks are independent, so a block that meets more than one is
                        // added to the special list once per match. TopSpin and Cushion are taken
                        // without the removable flag, and the obstacle checks accept only None or
                        // Blank layers, while specials also accept Bubble.
                        if (data != null && data.hexaObjectAttribute.isSpecialBlock && data.hexaObjectAttribute.isRemoveAble){
                            if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||  data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank){
                                this.shufflAbleSpecialBlocks.Add(data);
                            }else if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble){
                                this.shufflAbleSpecialBlocks.Add(data);
                            }
                        }
                        if (data != null && data.hexaObjectAttribute.isRemoveAble && data.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall){
                            if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||  data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank){
                                this.shufflAbleSpecialBlocks.Add(data);
                            }
                        }
                        if (data != null && data.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin){
                            if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||  data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank){
                                this.shufflAbleSpecialBlocks.Add(data);
                            }
                        }
                        if (data != null && data.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion){
                            if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||  data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank){
                                this.shufflAbleSpecialBlocks.Add(data);
                            }
                        }
                    }
                }
                // Succeeds at once when the ordinary blocks pass both checks; otherwise the
                // specials are appended and the checks repeated. Example: ordinary colors of 3 red
                // and 2 blue pass IsShuffleAble, so only a failed position check sends control
                // into the special path.
                if (!this.IsShuffleAble() ||  !this.IsSuffleAblePos()){
                    if (this.shufflAbleSpecialBlocks.Count > 0){
                        // 스페셜블럭 제어
                        for (var k = 0; k < this.shufflAbleSpecialBlocks.Count; k++)
                        {
                            this.shufflAbleBlocks.Add(this.shufflAbleSpecialBlocks[k]);
                            this.colors.Add(this.shufflAbleSpecialBlocks[k].hexaObjectAttribute.colorType);
                            this.BlocksPos.Add(new Vector2(this.shufflAbleSpecialBlocks[k].hexaObjectAttribute.x,  this.shufflAbleSpecialBlocks[k].hexaObjectAttribute.y));
                        }
                        if (this.IsShuffleAble() ==  false ||  !this.IsSuffleAblePos()){
                            // More than one special needs only IsSuffleAbleForSpecial; a lone
                            // special must also be a Rainbow block.
                            if (this.shufflAbleSpecialBlocks.Count > 1 &&  this.IsSuffleAbleForSpecial()){
                                canShuffle = true;
                            }else if (this.shufflAbleSpecialBlocks.Count == 1 &&  this.IsSuffleAbleForSpecial()){
                                if (this.shufflAbleSpecialBlocks[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow){
                                    canShuffle = true;
                                }
                            }
                        }else if (this.IsShuffleAble()){
                            canShuffle = true;
                        }
                    }
                }else{
                    canShuffle = true;
                }
	    // Stays false when the checks fail and no specials exist, or when the special rules reject
	    // them.
	    return canShuffle;
            }

    /// <summary>
    /// Signals Shuffle_Start, rebuilds the lists with the same rules as isShuffle, and ends either
    /// in OnShuffleAble or in a Shuffle_Fail event.
    /// </summary>
    public void InitShuffle(){
            Singleton<HintManager>.Instance.StopHint();
            Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Shuffle_Start);
            
            if (this.shufflAbleBlocks != null)
            {
                this.shufflAbleBlocks.Clear();
                this.colors.Clear();
                this.BlocksPos.Clear();
                this.shufflAbleSpecialBlocks.Clear();
            }
            else
            {
                this.shufflAbleBlocks = new List<HexaObject>();
                this.shufflAbleSpecialBlocks = new List<HexaObject>();
            }
            for (var i = 0; i < 5; i++)
            {
                for (var j = 0; j < Singleton<CreateManager>.Instance.maxPositionY + 1; j++)
                {
                    var data = Singleton<CreateManager>.Instance.SelectBlockData(i, j);
                    if (data != null && data.hexaObjectAttribute.isShuffleAble && data.hexaObjectAttribute.isRemoveAble)
                    {
                        if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None || 
                            data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank ||
                            data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                        {
                            this.shufflAbleBlocks.Add(data);
                            this.colors.Add(data.hexaObjectAttribute.colorType);
                            this.BlocksPos.Add(new Vector2(data.hexaObjectAttribute.x, data.hexaObjectAttribute.y));
                        }
                    }
                    if (data != null && data.hexaObjectAttribute.isSpecialBlock && data.hexaObjectAttribute.isRemoveAble)
                    {
                        if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||
                            data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank)
                        {
                            this.shufflAbleSpecialBlocks.Add(data);
                        }
                        else if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                        {
                            this.shufflAbleSpecialBlocks.Add(data);
                        }
                    }
                    if (data != null && data.hexaObjectAttribute.isRemoveAble && data.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.PocketBall
                    ){
                        if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||  data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank){
                            shufflAbleSpecialBlocks.Add(data);
                        }
                    }
                    if (data != null && data.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin
                    ){
                        if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||  data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank){
                            shufflAbleSpecialBlocks.Add(data);
                        }
                    }
                    if (data != null && data.hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion
                    ){
                        if (data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.None ||  data.hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Blank){
                            shufflAbleSpecialBlocks.Add(data);
                        }
                    }
                }
            }
        //! 셔플되어야 하는 블럭이 없을때 스페셜블럭중에 없어져야 하나 조합이 나오는경우 
            if (this.IsShuffleAble() ==  false ||  this.IsSuffleAblePos() == false)
            {
                if (this.shufflAbleSpecialBlocks.Count > 0){
                    for (var k = 0; k < this.shufflAbleSpecialBlocks.Count; k++)
                    {
                        this.shufflAbleBlocks.Add(this.shufflAbleSpecialBlocks[k]);
                        this.colors.Add(this.shufflAbleSpecialBlocks[k].hexaObjectAttribute.colorType);
                        this.BlocksPos.Add(new Vector2(this.shufflAbleSpecialBlocks[k].hexaObjectAttribute.x, this.shufflAbleSpecialBlocks[k].hexaObjectAttribute.y));
                    }
                    // Re-evaluated over the enlarged lists, which now include the specials and
                    // their positions.
                    if (this.IsShuffleAble() == false || this.IsSuffleAblePos() == false)
                    {
                        if (this.shufflAbleSpecialBlocks.Count > 1 && this.IsSuffleAbleForSpecial())
                            this.OnShuffleAble();
                        else if (this.shufflAbleSpecialBlocks.Count == 1 && this.IsSuffleAbleForSpecial())
                        {
                            // A single non-Rainbow special fails even when IsSuffleAbleForSpecial
                            // passes.
                            if (this.shufflAbleSpecialBlocks[0].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                                this.OnShuffleAble();
                            else
                                Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Shuffle_Fail);
                        }else {
                            Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Shuffle_Fail);
                        }
                    }else {
                        if (this.IsShuffleAble() == false){
                            Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Shuffle_Fail);
                        }else{
                            OnShuffleAble();
                        }
                    }
                }else{
                    // With no specials there is nothing left to try, so the timeline gets
                    // Shuffle_Fail.
                    Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Shuffle_Fail);
                }
            }
            else
            {
                // Ordinary blocks alone passed both checks, so specials are not moved.
                this.OnShuffleAble();
            }
        }
        // 셔플 가능
        private void OnShuffleAble()
        {
            // Repeats full shuffles until CheckStreakAble reports false and
            // SwapAbleManager.CheckRemoveAble reports true; only then does the animation start.
            // Board data is moved here, while the sprites are repositioned later in SettingColor.
            while (true)
            {
                // Each pass starts from the previous pass's permutation, since BlocksPos is
                // shuffled in place.
                ShuffleRun();
                if (!this.CheckStreakAble() && Singleton<SwapAbleManager>.Instance.CheckRemoveAble())
                {
                    StartCoroutine(SettingColor());
                    break;
                }
            }
        }

        
        //!스페셜블럭에서 셔플가능한지
        Boolean IsSuffleAbleForSpecial()
        {
            // Becomes true at the first collected position where isStreakForSpecial reports true;
            // an empty position list leaves it false.
            var hasSpecialStreak = false;
            var j = 0;
            while (j <  this.BlocksPos.Count)
            { 
                if (Singleton<ObjectUtils>.Instance.isStreakForSpecial((int) this.BlocksPos[j].x,  (int) this.BlocksPos[j].y)){
                    hasSpecialStreak = true;
                    break;
                }
                j++;
            }
            int specialBlockCount = 0;
            // Counts entries that carry the special flag; the list also holds obstacles that may
            // not.
            for (int k = 0; k < this.shufflAbleSpecialBlocks.Count; k++)
            {
                if (this.shufflAbleSpecialBlocks[k].hexaObjectAttribute.isSpecialBlock){
                    specialBlockCount++;
                }
            }
            // Several entries but fewer than two flagged specials force a false result. Example:
            // one special plus one Cushion gives a count of 1 with list size 2, so the answer is
            // false; a single-entry list skips this rule.
            if (specialBlockCount < 2 && this.shufflAbleSpecialBlocks.Count > 1){
                hasSpecialStreak = false;
            }
	    return hasSpecialStreak;
        }
        //! 셔플할 블럭 위치가 가능한지
        Boolean IsSuffleAblePos(){
            // True as soon as any collected position passes ObjectUtils.isStreak; an empty list
            // yields false.
            var hasStreak = false;
            var i = 0;
            while (i < this.BlocksPos.Count) {
                if (Singleton<ObjectUtils>.Instance.isStreak((int)this.BlocksPos[i].x, (int)this.BlocksPos[i].y))
                {
                    hasStreak = true;
                    break;
                }
                i++;
            }
            return hasStreak;
        }
                
    
        /// <summary>
        /// Gathers board statistics into a dictionary: counts of empty tiles and swappable blocks
        /// over the grid, and the number of distinct colors now in play versus in
        /// GameGlobalData.randomColorList.
        /// </summary>
        private void SendAppEventBlockShuffle(){
            var dictionary = new Dictionary<string, object>();
            int swappableCount = 0;
            int emptyTileCount = 0;
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < Singleton<CreateManager>.Instance.maxPositionY + 1; j++)
                {
                    TileObject tileObject = Singleton<CreateManager>.Instance.SelectTileData(i, j);
                    HexaObject block = Singleton<CreateManager>.Instance.SelectBlockData(i, j);
                    // A tile with no block counts as empty; cells with no tile are not counted.
                    if (tileObject != null && block == null)
                    {
                        emptyTileCount++;
                    }
                    if (null != block && block.hexaObjectAttribute.isSwapAble)
                    {
                        swappableCount++;
                    }
                }
            }
            // Used as a set: only the keys matter, so its Count is the number of distinct colors.
            Dictionary<HexaObjectDefine.ColorType, bool> distinctColors = new Dictionary<HexaObjectDefine.ColorType, bool>();
            if (shufflAbleBlocks != null)
            {
                for (int i = 0; i < shufflAbleBlocks.Count; i++)
                {
                    if (shufflAbleBlocks[i] == null || shufflAbleBlocks[i].hexaObjectAttribute == null)
                        continue;
                    // Colorless entries are skipped, both by the None value and by raw value 0.
                    if (shufflAbleBlocks[i].hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.None || (int) shufflAbleBlocks[i].hexaObjectAttribute.colorType == 0)
                        continue;
                    if (distinctColors.ContainsKey(shufflAbleBlocks[i].hexaObjectAttribute.colorType) == false){
                        distinctColors.Add(shufflAbleBlocks[i].hexaObjectAttribute.colorType, true);
                    }
                }
            }
            if (this.shufflAbleSpecialBlocks != null)
            {
                for (int i = 0; i < this.shufflAbleSpecialBlocks.Count; i++)
                {
			        if (this.shufflAbleSpecialBlocks[i] == null || this.shufflAbleSpecialBlocks[i].hexaObjectAttribute == null) 
                        continue;
                    // Rainbow blocks and Cushions are left out of the color tally.
                    if (this.shufflAbleSpecialBlocks[i].hexaObjectAttribute.blockType == HexaObjectDefine.BlockType.Rainbow)
                        continue;
                    if (this.shufflAbleSpecialBlocks[i].hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.Cushion)
                        continue;
                    if (distinctColors.ContainsKey(this.shufflAbleSpecialBlocks[i].hexaObjectAttribute.colorType) == false){
                        distinctColors.Add(this.shufflAbleSpecialBlocks[i].hexaObjectAttribute.colorType, true);
                    }
                }
            }

            // ? 현재 컬러를 BLOCK_COLORS_NOW에 추가시키고 처음 날짜 컬러를 BLOCK_COLORS_DEFAULT에 추가 시킨다
            dictionary["BLOCK_COLORS_NOW"] = distinctColors.Count;
            // The same dictionary is reused for the default colors, so it is cleared after the
            // first count is stored.
            distinctColors.Clear();
            if (GameGlobalData.randomColorList != null)
            {
                for (int i = 0; i < GameGlobalData.randomColorList.Count; i++)
                {
                    if (GameGlobalData.randomColorList[i] == HexaObjectDefine.ColorType.None || (int) GameGlobalData.randomColorList[i] == 0)
                        continue;
                    if (distinctColors.ContainsKey(GameGlobalData.randomColorList[i]) == false){
                        distinctColors.Add(GameGlobalData.randomColorList[i], true);
                    }
                }
            }
            dictionary["BLOCK_COLORS_DEFAULT"] = distinctColors.Count;
        }

        /// <summary>
        /// Plays the shuffle presentation after the data has moved: banner in over 0.3 s, hold for
        /// 1 s, banner out, blocks fade out, snap to their grid spots, fade back in, then
        /// Shuffle_End.
        /// </summary>
        private IEnumerator SettingColor()
        {
            // Incremented only when this animation starts, so a shuffle that ends in Shuffle_Fail
            // is not counted here.
            GameGlobalData.NUMBER_OF_SHUFFLES++;
            this.ShuffleText.SetActive(true);
            this.ShuffleText.transform.localPosition = new Vector3(-1000f, 0f, 0f);
            this.ShuffleText.transform.DOLocalMoveX(0f, 0.3f, false).SetEase(Ease.InCirc);
            AudioManager.PlayEffect(SoundCommon.SHUFFLE_TIME, false);
            yield return new WaitForSeconds(1f);
            this.ShuffleText.transform.DOLocalMoveX(1000f, 0.3f, false).SetEase(Ease.OutCirc);
            //wait for 0.3;
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < this.shufflAbleBlocks.Count; i++)
            {	
                // Blocks under a Bubble fade their layer image as well, so the bubble fades
                // together with the block.
                shufflAbleBlocks[i].IdleObj.GetComponent<SpriteRenderer>().DOColor(Color.clear, 0.5f)
                    .SetEase(Ease.InOutQuad);
                if (shufflAbleBlocks[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                {
                    shufflAbleBlocks[i].LayerImg.DOColor(Color.clear, 0.5f).SetEase(Ease.InOutQuad);
                }
            }
            //wait for 0.3;
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < this.shufflAbleBlocks.Count; i++)
            {
                // Reads x and y from the block's attributes after the shuffle loop has run, and
                // adds a 0.03 upward offset to the grid position.
                this.shufflAbleBlocks[i].gameObject.transform.localPosition = Singleton<ObjectUtils>.Instance.GetPos(shufflAbleBlocks[i].hexaObjectAttribute.x, shufflAbleBlocks[i].hexaObjectAttribute.y)
                                                                              + new Vector2(0.0f, 0.03f);
                shufflAbleBlocks[i].IdleObj.GetComponent<SpriteRenderer>().DOColor(Color.white, 0.5f)
                    .SetEase(Ease.InOutQuad);
                if (shufflAbleBlocks[i].hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble)
                {
                    shufflAbleBlocks[i].LayerImg.DOColor(Color.white, 0.5f).SetEase(Ease.InOutQuad);
                }
            }
            ShuffleText.SetActive(false);
            // Lets the 0.5 s fade-in finish before the timeline is told the shuffle ended.
            yield return new WaitForSeconds(0.5f);
            Singleton<TimelineManager>.Instance.SetEventType(TimelineManager.EventType.Shuffle_End);
            // Hints were stopped when the shuffle began; the hint list is reset now that the
            // layout has changed.
            Singleton<HintManager>.Instance.ResetHintList();
        }
   
        //! 스트릭 가능한 블록이 있는지?
        Boolean CheckStreakAble(){
            // Walks the same 5-column grid through GlobalDataManager.BlockDataList, keyed by
            // CreateManager.XYString, and returns true at the first removable block for which
            // isStreak_1 holds; missing keys and null entries are skipped.
            var i = 0;
            while (i < 5) {
                var j = 0;
                while (j < Singleton<CreateManager>.Instance.maxPositionY + 1)
                {
                    if (Singleton<GlobalDataManager>.Instance.BlockDataList.ContainsKey(
                            Singleton<CreateManager>.Instance.XYString(i, j))
                        && Singleton<GlobalDataManager>.Instance.BlockDataList[Singleton<CreateManager>.Instance.XYString(i, j)] != null
                        && Singleton<GlobalDataManager>.Instance.BlockDataList[Singleton<CreateManager>.Instance.XYString(i, j)].hexaObjectAttribute.isRemoveAble
                        && Singleton<ObjectUtils>.Instance.isStreak_1(i, j)
                    )
                        return true;
                    j++;
                }
                i++;
            }
            return false;
        }
        
        
        // 블록 위치 섞기
        void ShuffleRun(){
            // Permutes the target positions, then sends block i from its current attribute
            // coordinates to BlocksPos[i].
            shuffleListV(this.BlocksPos);
            for (var i = 0; i < this.shufflAbleBlocks.Count; i++)
            {
                Singleton<CreateManager>.Instance.ConvertBlockData(
                    this.shufflAbleBlocks[i].hexaObjectAttribute.x,
                    this.shufflAbleBlocks[i].hexaObjectAttribute.y,
                    (int) this.BlocksPos[i].x,
                    (int) this.BlocksPos[i].y
                );
            }
        }
        //? data 변경 ConvertBlockData에서 수행함
        private void ChangeGlobalData(int srcX, int srcY, int targetX, int targetY)
        {
            // Rewrites the coordinates stored on the block found under the source key; the
            // dictionary key itself is not changed here.
            Singleton<GlobalDataManager>.Instance.BlockDataList[Singleton<CreateManager>.Instance.XYString(srcX, srcY)].hexaObjectAttribute.x = targetX;
            Singleton<GlobalDataManager>.Instance.BlockDataList[Singleton<CreateManager>.Instance.XYString(srcX, srcY)].hexaObjectAttribute.y = targetY;
        }

        /// <summary>
        /// True when any one of the seven colors appears at least three times among
        /// shufflAbleBlocks; other color types, such as None, are not counted. Example: red 3 and
        /// blue 2 gives true; six blocks of six different colors give false.
        /// </summary>
        Boolean IsShuffleAble(){
            var hasThreeOfAColor = false;
            // One slot per color, in the order Red, Orange, Yellow, Green, Blue, Purple, Pink.
            var colorCounts = new int[7];
            if (shufflAbleBlocks.Count > 0){
                for (var i = 0; i < shufflAbleBlocks.Count; i++)
                {
                    if (this.shufflAbleBlocks[i].hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Red){
                        colorCounts[0]++;
                    }else if (shufflAbleBlocks[i].hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Orange){
                        colorCounts[1]++;
                    }else if (shufflAbleBlocks[i].hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Yellow){
                        colorCounts[2]++;
                    }else if (shufflAbleBlocks[i].hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Green){
                        colorCounts[3]++;
                    }else if (shufflAbleBlocks[i].hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Blue){
                        colorCounts[4]++;
                    }else if (shufflAbleBlocks[i].hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Purple){
                        colorCounts[5]++;
                    }else if (shufflAbleBlocks[i].hexaObjectAttribute.colorType == HexaObjectDefine.ColorType.Pink){
                        colorCounts[6]++;
                    }
                }

                for (var j = 0; j < colorCounts.Length; j++){
                    if (colorCounts[j] >= 3){
                        hasThreeOfAColor = true;
                    }
                }
            }else{
                hasThreeOfAColor = false;
            }
            return hasThreeOfAColor;
        }
        
        void ShuffleForAbleBlock(){
            
        }

        /// <summary>
        /// Swaps each index with a random one at or after it; Random.Range with int arguments
        /// excludes its upper bound, so j runs from i to Count - 1. Example: with 3 items, i = 0
        /// draws from 0 to 2, and i = 2 always swaps with itself. An empty list is left unchanged.
        /// </summary>
        void shuffleListV(List<Vector2> _list)
        {
            for(int i = 0; i<_list.Count; i++)
            {
                Vector2 buff = _list[i];
                int j = UnityEngine.Random.Range(i, _list.Count);
                _list[i] = _list[j];
                _list[j] = buff;
            }
        }

        
    
}
