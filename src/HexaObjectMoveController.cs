/*
 * Moves a board piece down the grid one cell at a time. FindRoute picks a free lower neighbor:
 * straight down first, then the two diagonals in random order. It moves the piece's board entry at
 * once and sets TargetPos. RunDrop runs every FixedUpdate and accelerates the transform toward
 * TargetPos; on arrival it calls FindRoute again while a lower neighbor is empty. Once no leg
 * remains it reports the cell to MatchManager, returns to State.None and plays a short landing
 * animation. SetTargetSlot and AddMovePosition start a fall from outside.
 */
using UniRx;
using System;
using UnityEngine;
using DG.Tweening;
public class HexaObjectMoveController : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake from the same GameObject; its x and y are treated as the piece's current
    /// cell everywhere below.
    /// </summary>
    private HexaObjectAttribute hexaObjectAttribute;

	[SerializeField]
    public bool canMove = true;

    /// <summary>
    /// Stays true from the first step of a whole fall until landing, across chained FindRoute legs,
    /// so the landing branch in RunDrop runs once per fall.
    /// </summary>
    public bool move;
    /// <summary>
    /// Speed in local units per second. It is reset only when a fall begins, so it keeps
    /// accumulating over consecutive cells, up to dropMaxVelocity.
    /// </summary>
    public float velocity;
    private Vector3 startPosition;
    private Vector3 moveVector;
    private Vector3 zVector;
    private Vector3 lastPosition;

    public Transform TargetSlot;
    private Vector2 TargetPos;
    private DataPos targetDataPos;

    private bool isDiagonol;
    /// <summary>
    /// Set by SetTargetSlot so the first step takes the spawn tile's stored speed instead of the
    /// default start speed.
    /// </summary>
    private bool isFirst;

    /// <summary>
    /// When set, arrival hides the WarpHole_1 child on the destination tile's top layer.
    /// </summary>
    private bool isWarp;

    public enum State
    {
        None,
        WaitForMove,
        Moving,
        MovingEnd,
    }

    /// <summary>
    /// Only None and Moving are assigned in this class. Other pieces treat any non-None droppable
    /// piece as falling in CheckLeftMove.
    /// </summary>
    public State currentStateType;

    public void SetStateType(State state)
    {
        currentStateType = state;
    }

    void Awake()
    {
        hexaObjectAttribute = this.GetComponent<HexaObjectAttribute>();

        this.SetStateType(State.None);
    }

    /// <summary>
    /// A neighbor is free only if it exists, holds no block, and neither this tile nor the
    /// neighbor's tile has a fence on their shared edge. If nothing is free, no state changes.
    /// </summary>
    public void FindRoute()
    {
        DataPos bottomPos = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.Down);

        TileObject tObj = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

        TileObject tObj2 = null;

        if (bottomPos != null && !tObj.isFence[(int)TileObject.Direction.Bottom] )
        {
            HexaObject bottomObj = CreateManager.Instance.SelectBlockData(bottomPos.x, bottomPos.y);
            tObj2 = CreateManager.Instance.SelectTileData(bottomPos.x, bottomPos.y);

            if (bottomObj == null && !tObj2.isFence[(int)TileObject.Direction.Top])
            {
                // On a spawn tile, the current speed is stored so the next block created there
                // starts at the same speed; RunDrop reads it back when isFirst is set.
                if (CreateManager.Instance.CheckAddMakinBlockPosition(hexaObjectAttribute.x, hexaObjectAttribute.y))
                {
                    TileObject tempTileData = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

                    tempTileData.tileObjectAttribute.createBlockVelocity = velocity;
                }

                AudioManager.PlayEffect(SoundCommon.BLOCK_DROP);

                this.SetStateType(State.Moving);
                TargetPos = ObjectUtils.Instance.GetPos(bottomPos.x, bottomPos.y);

                // Board data moves before the visual arrives, so other pieces see the destination
                // as occupied and the vacated cell as free right away.
                ChangeGlobalData(bottomPos);

                isDiagonol = false;

                return;
            }
        }

        // The integer Range excludes its upper bound, giving 0 or 1: 0 tries left-down first, 1
        // tries right-down first.
        int direct = UnityEngine.Random.Range(0, 2);

        if (direct == 0)
        {
            DataPos leftBottomPos = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
            if (leftBottomPos != null && !tObj.isFence[(int)TileObject.Direction.LeftBottom])
            {
                var leftBottomObj = CreateManager.Instance.SelectBlockData(leftBottomPos.x, leftBottomPos.y);
                tObj2 = CreateManager.Instance.SelectTileData(leftBottomPos.x, leftBottomPos.y);
                // A diagonal slide is refused while a piece is falling into or above that cell's
                // column, so it cannot take a cell a vertical faller is heading to.
                if (leftBottomObj == null && !tObj2.isFence[(int)TileObject.Direction.RightTop] && !CheckLeftMove(leftBottomPos))
                {
                    if (CreateManager.Instance.CheckAddMakinBlockPosition(hexaObjectAttribute.x, hexaObjectAttribute.y))
                    {
                        TileObject tempTileData = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

                        tempTileData.tileObjectAttribute.createBlockVelocity = velocity;
                    }

                    AudioManager.PlayEffect(SoundCommon.BLOCK_DROP);

                    this.SetStateType(State.Moving);
                    TargetPos = ObjectUtils.Instance.GetPos(leftBottomPos.x, leftBottomPos.y);

                    ChangeGlobalData(leftBottomPos);

                    isDiagonol = true;

                    return;
                }
            }

            DataPos rightBottomPos = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

            if (rightBottomPos != null && !tObj.isFence[(int)TileObject.Direction.RightBottom])
            {
                var rightBottomObj = CreateManager.Instance.SelectBlockData(rightBottomPos.x, rightBottomPos.y);
                tObj2 = CreateManager.Instance.SelectTileData(rightBottomPos.x, rightBottomPos.y);
                if (rightBottomObj == null && !tObj2.isFence[(int)TileObject.Direction.LeftTop] && !CheckLeftMove(rightBottomPos))
                {
                    if (CreateManager.Instance.CheckAddMakinBlockPosition(hexaObjectAttribute.x, hexaObjectAttribute.y))
                    {
                        TileObject tempTileData = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

                        tempTileData.tileObjectAttribute.createBlockVelocity = velocity;
                    }

                    AudioManager.PlayEffect(SoundCommon.BLOCK_DROP);

                    this.SetStateType(State.Moving);
                    TargetPos = ObjectUtils.Instance.GetPos(rightBottomPos.x, rightBottomPos.y);
                    ChangeGlobalData(rightBottomPos);

                    isDiagonol = true;

                    return;
                }
            }
        }
        else
        {
            DataPos rightBottomPos = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);

            if (rightBottomPos != null && !tObj.isFence[(int)TileObject.Direction.RightBottom])
            {
                var rightBottomObj = CreateManager.Instance.SelectBlockData(rightBottomPos.x, rightBottomPos.y);

                tObj2 = CreateManager.Instance.SelectTileData(rightBottomPos.x, rightBottomPos.y);

                if (rightBottomObj == null && !tObj2.isFence[(int)TileObject.Direction.LeftTop] && !CheckLeftMove(rightBottomPos))
                {
                    if (CreateManager.Instance.CheckAddMakinBlockPosition(hexaObjectAttribute.x, hexaObjectAttribute.y))
                    {
                        TileObject tempTileData = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

                        tempTileData.tileObjectAttribute.createBlockVelocity = velocity;
                    }

                    AudioManager.PlayEffect(SoundCommon.BLOCK_DROP);

                    this.SetStateType(State.Moving);
                    TargetPos = ObjectUtils.Instance.GetPos(rightBottomPos.x, rightBottomPos.y);
                    ChangeGlobalData(rightBottomPos);

                    isDiagonol = true;

                    return;
                }
            }

            DataPos leftBottomPos = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
            if (leftBottomPos != null && !tObj.isFence[(int)TileObject.Direction.LeftBottom])
            {
                var leftBottomObj = CreateManager.Instance.SelectBlockData(leftBottomPos.x, leftBottomPos.y);
                tObj2 = CreateManager.Instance.SelectTileData(leftBottomPos.x, leftBottomPos.y);
                if (leftBottomObj == null && !tObj2.isFence[(int)TileObject.Direction.RightTop] && !CheckLeftMove(leftBottomPos))
                {
                    if (CreateManager.Instance.CheckAddMakinBlockPosition(hexaObjectAttribute.x, hexaObjectAttribute.y))
                    {
                        TileObject tempTileData = CreateManager.Instance.SelectTileData(hexaObjectAttribute.x, hexaObjectAttribute.y);

                        tempTileData.tileObjectAttribute.createBlockVelocity = velocity;
                    }

                    AudioManager.PlayEffect(SoundCommon.BLOCK_DROP);

                    this.SetStateType(State.Moving);
                    TargetPos = ObjectUtils.Instance.GetPos(leftBottomPos.x, leftBottomPos.y);

                    ChangeGlobalData(leftBottomPos);

                    isDiagonol = true;

                    return;
                }
            }
        }
    }

    // 해당 위치 또는 그 위쪽에서 떨어지는 중인 블록이 있는지 확인
    bool CheckLeftMove(DataPos pos)
    {
        // The scan goes upward past empty cells and falling pieces and stops at the board edge or
        // the first non-droppable block. Once ret is true it stays true. Example: the target is
        // empty, the cell above holds a resting piece, and the one above that holds a moving
        // piece, so the result is true.
        bool ret = false;

        // 포지션이 유효한 경우만 체크
        if (pos != null)
        {
            HexaObject obj = CreateManager.Instance.SelectBlockData(pos.x, pos.y);

            // 해당 위치에 떨어지는 중인 블록이 있다면 조건 만족
            if (obj != null && obj.hexaObjectAttribute.isDropAble && obj.hexaObjectMoveController.currentStateType != State.None)
            {
                ret = true;
            }
        }

        while(pos != null)
        {
            // 같은 열의 위쪽 탐색
            pos = ObjectUtils.Instance.GetPositionType(pos.x, pos.y, ObjectUtils.PositionType.Top);
            if (pos == null)
            {
                break;
            }

            HexaObject obj = CreateManager.Instance.SelectBlockData(pos.x, pos.y);

            if (obj != null && obj.hexaObjectAttribute.isDropAble && obj.hexaObjectMoveController.currentStateType != State.None)
            {
                ret = true;
            }

            // 떨어질 수 없는 블록을 만난 경우 종료
            if (obj != null && !obj.hexaObjectAttribute.isDropAble)
            {
                break;
            }
        }

        return ret;
    }

	/// <summary>
	/// Returns true only when every existing lower neighbor (down, left-down, right-down) holds a
	/// block; a missing neighbor at the edge counts as blocked. Fences are not consulted here.
	/// </summary>
	private bool IsFinishMoving()
	{
		bool ret = true;

        var bottomPos = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.Down);
        if (bottomPos != null)
        {
            HexaObject obj = CreateManager.Instance.SelectBlockData(bottomPos.x, bottomPos.y);

            if (obj == null)
            {
                ret = false;
            }
        }

        var leftBottomPos = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.LeftDown);
        if (leftBottomPos != null)
        {
            HexaObject obj = CreateManager.Instance.SelectBlockData(leftBottomPos.x, leftBottomPos.y);

            if (obj == null)
            {
                ret = false;
            }
        }

        var rightBottomPos = ObjectUtils.Instance.GetPositionType(hexaObjectAttribute.x, hexaObjectAttribute.y, ObjectUtils.PositionType.RightDown);
        if (rightBottomPos != null)
        {
            HexaObject obj = CreateManager.Instance.SelectBlockData(rightBottomPos.x, rightBottomPos.y);

            if (obj == null)
            {
                ret = false;
            }
        }

        return ret;
	}

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime gives the fixed timestep, so the motion does not depend
    /// on frame rate.
    /// </summary>
    void FixedUpdate()
    {
        RunDrop();
    }

    /// <summary>
    /// Starts a fall without touching board data, so the caller must already have placed the block
    /// at pos.
    /// </summary>
    public void SetTargetSlot(DataPos pos)
    {
        currentStateType = State.Moving;
        TargetPos = ObjectUtils.Instance.GetPos(pos.x, pos.y);
        isFirst = true;
    }

    public void RunDrop() {

        // Unity's overloaded equality makes a destroyed component compare equal to null, so the
        // method exits after destruction.
        if (this == null)
        {
            return;
        }

        moveVector.x = 0;
        moveVector.y = 0;

		// Each axis is compared separately; both must match TargetPos for the piece to count as
		// arrived.
		if (currentStateType == State.Moving &&
			(this.transform.localPosition.x != TargetPos.x ||
			this.transform.localPosition.y != TargetPos.y)) {
				// Runs once per fall because move stays true until landing.
				if (!move && Vector2.Distance (this.transform.localPosition, TargetPos) > 0.001f) {
					// Bubble pieces swap to their drop visual while falling; the sprite is copied
					// only if the bubble image has none yet.
					if (this.GetComponent<HexaObject> ().hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble) {
						if ((this.GetComponent<HexaObject> ().BubbleDropObj) != null) {
							this.GetComponent<HexaObject> ().BubbleDropObj.SetActive (true);
						}
						if (this.GetComponent<HexaObject> ().IdleObj != null) {
							this.GetComponent<HexaObject> ().IdleObj.SetActive (false);
						}
						if (this.GetComponent<HexaObject> ().LayerObject != null) {
							this.GetComponent<HexaObject> ().LayerObject.SetActive (false);
						}
						if (this.GetComponent<HexaObject> ().BubbleBlockImg != null) {
							if (this.GetComponent<HexaObject> ().BubbleBlockImg.sprite == null) {
								this.GetComponent<HexaObject> ().BubbleBlockImg.sprite = this.GetComponent<HexaObject> ().objImg.sprite;
							}
						}
					}
					move = true;
					velocity = GameGlobalData.dropFirstVelocity;

					if (isFirst) {
						if (CreateManager.Instance.CheckAddMakinBlockPosition (hexaObjectAttribute.x, hexaObjectAttribute.y)) {
							TileObject tempTileData = CreateManager.Instance.SelectTileData (hexaObjectAttribute.x, hexaObjectAttribute.y);

							if (tempTileData != null) {
								velocity = tempTileData.tileObjectAttribute.createBlockVelocity;
							}
						}

						isFirst = false;
					}
				}

				// Velocity grows by acceleration times the step and is then clamped. For example,
				// with acceleration 10 and a 0.02 s step it gains 0.2 per call.
				velocity += GameGlobalData.dropAccelate * Time.deltaTime;

				if (velocity > GameGlobalData.dropMaxVelocity) {
					velocity = GameGlobalData.dropMaxVelocity;
				}

				lastPosition = this.transform.localPosition;

				// Each axis snaps to its target once the remaining gap is smaller than this step's
				// travel, which stops overshoot and jitter. The two axes snap independently.
				if (Mathf.Abs (this.transform.localPosition.x - TargetPos.x) < velocity * Time.deltaTime) {
					zVector = this.transform.localPosition;
					zVector.x = TargetPos.x;
					this.transform.localPosition = zVector;
				}

				if (Mathf.Abs (this.transform.localPosition.y - TargetPos.y) < velocity * Time.deltaTime) {
					zVector = this.transform.localPosition;
					zVector.y = TargetPos.y;
					this.transform.localPosition = zVector;
				}

				// FindRoute may replace TargetPos here, and the code below then steers toward the
				// new cell in the same step. If it finds no route, the next call sees the piece at
				// its target and lands it.
				if (this.transform.localPosition.x == TargetPos.x &&
				   this.transform.localPosition.y == TargetPos.y) {
	                if (isWarp)
	                {
	                    TileObject tempTileData = CreateManager.Instance.SelectTileData(this.GetComponent<HexaObject>().hexaObjectAttribute.x, this.GetComponent<HexaObject>().hexaObjectAttribute.y);
	                    if (tempTileData != null)
	                    {
							tempTileData.TopLayerObj.GetComponentInChildren<WarpHole_1>().SetActive(false);
							isWarp = false;
	                    }
	                }

	                if (!IsFinishMoving())
	                {
	                    FindRoute();
	                }
				}

                // The fixed x and y components set only the direction before normalizing. A
                // diagonal (0.04, -0.02) normalizes to about (0.894, -0.447), a mostly sideways
                // path. A straight (0, -0.1) gives (0, -1). Once x has snapped, (0, -0.02) also
                // becomes (0, -1), so the rest of a diagonal leg falls at full speed.
                if (this.transform.localPosition.x < TargetPos.x) {
					moveVector.x = 0.04f;
				}

				if (this.transform.localPosition.x > TargetPos.x) {
					moveVector.x = -0.04f;
				}

				if (this.transform.localPosition.y < TargetPos.y) {
					if (isDiagonol) {
						moveVector.y = 0.02f;
					} else {
						moveVector.y = 0.1f;
					}
				}

				if (this.transform.localPosition.y > TargetPos.y) {
					if (isDiagonol) {
						moveVector.y = -0.02f;
					} else {
						moveVector.y = -0.1f;
					}
				}
				// The normalized direction times velocity gives a displacement that is scaled by
				// the step.
				moveVector = moveVector.normalized * velocity;
				this.transform.localPosition += moveVector * Time.deltaTime;
		} else {
				// Landing: speed resets, the cell is queued for match checking, and the piece
				// becomes resting, so CheckLeftMove no longer treats it as falling.
				if (move) {
					move = false;
					velocity = 0f;

					MatchManager.Instance.AddChangedPosition(hexaObjectAttribute.x, hexaObjectAttribute.y);
					SetStateType(State.None);
					if (this.GetComponent<HexaObject>().hexaObjectAttribute.obstacleLayerType == HexaObjectDefine.ObstacleLayerType.Bubble) {
						this.GetComponent<HexaObject> ().isFlag = false;
						if ((this.GetComponent<HexaObject> ().BubbleDropObj) != null) {
							this.GetComponent<HexaObject> ().BubbleDropObj.SetActive (true);
							this.GetComponent<HexaObject> ().BubbleDropObj.GetComponent<Animator> ().SetTrigger ("DROP");
						}
						if (this.GetComponent<HexaObject> ().IdleObj != null) {
							this.GetComponent<HexaObject> ().IdleObj.SetActive (false);
						}
						if (this.GetComponent<HexaObject> ().LayerObject != null) {
							this.GetComponent<HexaObject> ().LayerObject.SetActive (false);
						}
						// After 1.083 s the bubble's idle and layer visuals come back. AddTo ties
						// the timer subscription to this component's GameObject, so it is disposed
						// if the piece is destroyed first.
						Observable.Timer (TimeSpan.FromSeconds (1.083f))
							.Subscribe (_ => {
								if ((this.GetComponent<HexaObject> ().BubbleDropObj) != null) {
									this.GetComponent<HexaObject> ().BubbleDropObj.SetActive (false);
								}
								if (this.GetComponent<HexaObject> ().IdleObj != null) {
									this.GetComponent<HexaObject> ().IdleObj.SetActive (true);

								}
								if (this.GetComponent<HexaObject> ().LayerObject != null) {
									this.GetComponent<HexaObject> ().LayerObject.SetActive (true);
								}
							}).AddTo (this);
					} else {
						// A TopSpin piece with nowState 1 hides its second idle visual instead of
						// IdleObj; the same choice is repeated when restoring after 0.167 s.
						this.GetComponent<HexaObject> ().DropAnimationObj.SetActive (true);
						if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin && (this.GetComponent<TopSpinBlock> ().nowState == 1)) {
							(this.GetComponent<TopSpinBlock> ().SencondIdle).SetActive (false);
						} else {
							this.GetComponent<HexaObject> ().IdleObj.SetActive (false);
						}

						Observable.Timer (TimeSpan.FromSeconds (0.167f))
							.Subscribe (_ => {
								this.GetComponent<HexaObject> ().DropAnimationObj.SetActive (false);
								if (hexaObjectAttribute.obstacleType == HexaObjectDefine.ObstacleType.TopSpin && (this.GetComponent<TopSpinBlock> ().nowState == 1)) {
									(this.GetComponent<TopSpinBlock> ().SencondIdle).SetActive (true);
								} else {
									this.GetComponent<HexaObject> ().IdleObj.SetActive (true);
								}
							}).AddTo (this);
					}
				}
		}
    }

    /// <summary>
    /// Places a new piece: board data is updated first, and the transform starts at the position
    /// for y index pos.y - 2, shifted -0.4 in y. isFirst stays unchanged, so the first step uses
    /// dropFirstVelocity unless it was set earlier.
    /// </summary>
    public void AddMovePosition(DataPos pos, bool _isWarp = false)
    {
        this.isWarp = _isWarp;

        currentStateType = State.Moving;
        ChangeGlobalData(pos);

        this.transform.localPosition = Singleton<ObjectUtils>.Instance.GetPos(pos.x, pos.y - 2) + new Vector2(0, -0.4f);
        TargetPos = Singleton<ObjectUtils>.Instance.GetPos(pos.x, pos.y);

        // Existing tweens are killed so the scale pop from 0.1 to 1 over 0.32 s is not fought by
        // an earlier tween.
        this.GetComponent<HexaObject>().IdleObj.transform.DOKill();
        this.GetComponent<HexaObject>().IdleObj.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        this.GetComponent<HexaObject>().IdleObj.transform.DOScale(new Vector3(1f, 1f, 1f), 0.32f);
    }

    /// <summary>
    /// Moves the board entry from the piece's current x, y to pos; later lookups here use
    /// hexaObjectAttribute.x and y as the new cell.
    /// </summary>
    private void ChangeGlobalData(DataPos pos)
    {
        CreateManager.Instance.ConvertBlockData(hexaObjectAttribute.x, hexaObjectAttribute.y, pos.x, pos.y);
    }
}
