/*
 * Builds and updates the level-goal panel at the top of play. Init reads the game mode and the
 * level's list of collect targets. It then shows one of four slot layouts (one to four slots) or
 * the score panel, fills each slot's icon and remaining count, and stores some slot positions in
 * GameGlobalData as flight destinations. During play, CollectCheck and CheckSandTile lower the
 * counters in colCount as matching blocks, obstacles or paper tiles clear, and launch pooled
 * sprite effects that fly to a slot and lower its label when they land. The ChangeGoalText methods
 * bring labels in line with colCount, or lower one label for the goal kinds whose slot Init
 * recorded. isMissionSuccess and the progress methods read colCount and the paper totals
 * afterwards, so Init must run first for each level.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using DG.Tweening;

public class GoalManager : Singleton<GoalManager> {
	/// <summary>
	/// Panels for the one-, two-, three- and four-slot layouts. Init hides all four and then shows
	/// at most one. Most other methods choose which slot variables to touch by testing which of
	/// these is active, so the single active panel is what ties a slot number to a concrete icon,
	/// label and check mark.
	/// </summary>
	public GameObject Collect_1;
	public GameObject Collect_2;
	public GameObject Collect_3;
	public GameObject Collect_4;
	/// <summary>
	/// Score-mode panel, which Init shows only in GAME_SCORE and in place of any slot layout.
	/// </summary>
	public GameObject ScoreObj;
	/// <summary>
	/// Slot icons, named colN_M for slot M of the N-slot layout. Their RectTransforms are also the
	/// flight targets, and Init stores some of them in GameGlobalData as destinations for pocket
	/// ball, top spin, pierrot and pogo goals.
	/// </summary>
	public Image col1;
	public Image col2_1;
	public Image col2_2;
	public Image col3_1;
	public Image col3_2;
	public Image col3_3;
	public Image col4_1;
	public Image col4_2;
	public Image col4_3;
	public Image col4_4;
	/// <summary>
	/// Remaining-count labels paired with the icons above. Flight callbacks and the
	/// ChangeGoalTextFor methods parse and decrement this text directly, so it must hold an integer
	/// or be empty. An empty label marks a finished slot whose check mark is showing.
	/// </summary>
	public Text colT1;
	public Text colT2_1;
	public Text colT2_2;
	public Text colT3_1;
	public Text colT3_2;
	public Text colT3_3;
	public Text colT4_1;
	public Text colT4_2;
	public Text colT4_3;
	public Text colT4_4;
	/// <summary>
	/// Completion marks, one per slot. Init hides the marks of the layout it shows, and code below
	/// shows one when its slot's count reaches zero. The GOAL_COMPLETE sound plays only when a mark
	/// goes from hidden to shown, so completing the same slot again stays silent.
	/// </summary>
	public GameObject check1;
	public GameObject check2_1;
	public GameObject check2_2;
	public GameObject check3_1;
	public GameObject check3_2;
	public GameObject check3_3;
	public GameObject check4_1;
	public GameObject check4_2;
	public GameObject check4_3;
	public GameObject check4_4;
	public GameObject CollectParent;
	/// <summary>
	/// Score-mode labels: the goal, written once by Init as "/" plus star_point_1, and the current
	/// score, written by SetScoreModeText.
	/// </summary>
	public Text ScoreGoalText;
	public Text UserScoreText;

	public Sprite[] collectImage;
	/// <summary>
	/// The level's collect targets as passed to Init, kept by reference. Init writes the pocket
	/// ball count into matching entries, so the caller's list sees that change too. In collect mode
	/// entry i drives slot i; in tile mode the paper slots come first and the entries are shifted
	/// one or two slots to the right.
	/// </summary>
	List<CollectObject> collectList;
	public bool isGameClear = false;
	public bool isPaperCollect = false;

	/// <summary>
	/// Each pair is filled in by CheckCollectJack. The has flag becomes true when any goal entry is
	/// that obstacle, and the is flag becomes true only when that obstacle is the level's sole
	/// goal. Nothing in this class sets them back to false.
	/// </summary>
	public bool isJackCollect = false;
	public bool hasJackCollect = false;

	public bool isLegoCollect = false;
	public bool hasLegoCollect = false;

	public bool isPocketCollect = false;
	public bool hasPocketCollect = false;

	public bool isTopSpinCollect = false;
	public bool hasTopSpinCollect = false;

	public bool isSlimeCollect = false;
	public bool hasSlimeCollect = false;

	public bool isBunnyCollect = false;
	public bool hasBunnyCollect = false;

	/// <summary>
	/// bubbleCollectCount starts at the Bubble goal's target and is lowered by one, with a floor of
	/// zero, each time a bubble counts in GetCollectCount or GetCollectCount_Tile. It therefore
	/// follows the bubbles still needed alongside that slot's colCount entry.
	/// </summary>
	public bool hasBubbleCollect = false;
	public int bubbleCollectCount = 0;

	/// <summary>
	/// Set as a side effect of GetSandTileCount and GetColorPaperTile whenever a colored paper tile
	/// exists. Init reads it to pick the single paper icon, so one of those counters must run
	/// first. Init clears it before counting each board.
	/// </summary>
	bool isColorTile = false;
	/// <summary>
	/// Slot positions, within the visible layout, of the pierrot, top spin and pocket ball goals.
	/// Init sets them and the matching ChangeGoalTextFor method reads them; -1 matches none of that
	/// method's branches, so nothing changes. In tile mode the number includes the paper slots; for
	/// example, a pierrot goal behind one paper slot gets 1.
	/// </summary>
	int jackIndex = -1;
	int topSpinIndex = -1;
	int pocketBallIndex = -1;

	/// <summary>
	/// Curve used for the vertical leg of every goal flight. The horizontal leg uses Ease.InSine
	/// over the same duration, so the two legs together bend the path instead of drawing a straight
	/// line.
	/// </summary>
	public AnimationCurve anim1;
	public AnimationCurve anim2;

	/// <summary>
	/// Paper-tile totals taken by Init in tile mode. Whether both are above zero decides if the
	/// layout has two paper slots. CheckSandTile, CollectCheck and GetRequiredObjectCount repeat
	/// that same test, so changing these values after Init changes how later hits are routed and
	/// what the total is.
	/// </summary>
	public int whitePaperCount = 0;
	public int colorPaperCount = 0;

	/// <summary>
	/// Reset by Init and raised by isMissionSuccess each time every goal is met but the score is
	/// still under star_point_1 outside a treasure level.
	/// </summary>
	int scoringUnsatifiedCount = 0;
	/// <summary>
	/// Counters still to collect, one per slot of the visible layout in slot order, with slot 1 at
	/// index 0. Game logic lowers these first; labels catch up later through flights or
	/// ChangeGoalText. isMissionSuccess needs all four entries at zero, so entries for slots the
	/// layout does not show must also hold zero.
	/// </summary>
	public int[] colCount = new int[4];

	/// <summary>
	/// Protected so that code outside the class and its subclasses cannot create instances with
	/// new; the instance in use is reached through Singleton&lt;GoalManager&gt;.Instance.
	/// </summary>
	protected GoalManager () {
	}

	#region UI

	/// <summary>
	/// Picks the slot icon for a goal type. Block kinds are tested first and obstacle kinds after,
	/// so a listed obstacle overrides the block sprite. An obstacle not listed here leaves the
	/// block sprite in place. Colored special blocks sit in SpecialBlock in runs of eight per kind,
	/// with the color added to a base of 0, 8, 16, 24, 32 or 40; for example, Stripe2 with color
	/// value 3 gives index 27. A combination matched by no test returns null.
	/// </summary>
	Sprite GetImageName (HexaObjectDefine.BlockType blockType, HexaObjectDefine.ColorType color, HexaObjectDefine.ObstacleType obstacleType) {
		Sprite targetImage = null;
		// Normal blocks index NormalBlock directly by the numeric color value.
		if (blockType == HexaObjectDefine.BlockType.Normal) {
			targetImage = Singleton<ImageManager>.Instance.NormalBlock[ (int) color];
		}
		if (blockType == HexaObjectDefine.BlockType.Fly) {
			targetImage = Singleton<ImageManager>.Instance.SpecialBlock[0 + (int) color];
		}
		if (blockType == HexaObjectDefine.BlockType.Star) {
			targetImage = Singleton<ImageManager>.Instance.SpecialBlock[8 + (int) color];
		}
		if (blockType == HexaObjectDefine.BlockType.Stripe1) {
			targetImage = Singleton<ImageManager>.Instance.SpecialBlock[16 + (int) color];
		}
		if (blockType == HexaObjectDefine.BlockType.Stripe2) {
			targetImage = Singleton<ImageManager>.Instance.SpecialBlock[24 + (int) color];
		}
		if (blockType == HexaObjectDefine.BlockType.Stripe3) {
			targetImage = Singleton<ImageManager>.Instance.SpecialBlock[32 + (int) color];
		}
		if (blockType == HexaObjectDefine.BlockType.Triangle) {
			targetImage = Singleton<ImageManager>.Instance.SpecialBlock[40 + (int) color];
		}
		if (blockType == HexaObjectDefine.BlockType.Rainbow) {
			// Rainbow uses the same entry whatever the goal's color.
			targetImage = Singleton<ImageManager>.Instance.SpecialBlock[48];
		}

		// The obstacle tests run after the block tests, so for an entry that has both a block kind
		// and one of these obstacles, the obstacle's image is returned.
		if (obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
			targetImage = Singleton<ImageManager>.Instance.GoalUIImage[1];
		}
		if (obstacleType == HexaObjectDefine.ObstacleType.Lego) {
			targetImage = Singleton<ImageManager>.Instance.GoalUIImage[3];
		}
		if (obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
			targetImage = Singleton<ImageManager>.Instance.GoalUIImage[0];
		}
		if (obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
			targetImage = Singleton<ImageManager>.Instance.SpinBlock[0];
		}
		if (obstacleType == HexaObjectDefine.ObstacleType.Tick) {
			targetImage = Singleton<ImageManager>.Instance.GoalUIImage[5];
		}
		if (obstacleType == HexaObjectDefine.ObstacleType.Pack) {
			targetImage = Singleton<ImageManager>.Instance.packImage[5];
		}

		// Only this last group forms an else-if chain. The earlier ifs are independent, but at
		// most one of them can match, because each compares the same obstacle value with a
		// different constant.
		if (obstacleType == HexaObjectDefine.ObstacleType.Cushion) {
			targetImage = Singleton<ImageManager>.Instance.cushionBlockImage[0];
		} else if (obstacleType == HexaObjectDefine.ObstacleType.Bubble) {
			targetImage = Singleton<ImageManager> .Instance.GoalUIImage[14];
		} else if (obstacleType == HexaObjectDefine.ObstacleType.Bunny) {
			targetImage = Singleton<ImageManager> .Instance.BunnyImage;
		}

		return targetImage;
	}

	/// <summary>
	/// Sets the has/is flags and the bubble target from the goal list, and is called first by Init
	/// on the list it receives. A null list returns at once and leaves every flag as it was. Flags
	/// are only ever set here, so values from an earlier call carry over.
	/// </summary>
	void CheckCollectJack(List<CollectObject> _collectList) {
		if (_collectList == null) {
			return;
		}

		// The else-if chain records one obstacle kind per entry. A Bubble entry also copies its
		// target into bubbleCollectCount, so if two entries were Bubble, the later entry's count
		// would be the one kept.
		for (int i = 0; i < _collectList.Count; i++) {
			if (_collectList [i].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
				hasJackCollect = true;
			} else if (_collectList [i].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Lego) {
				hasLegoCollect = true;
			} else if (_collectList [i].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
				hasTopSpinCollect = true;
			} else if (_collectList [i].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pack) {
				hasSlimeCollect = true;
			} else if (_collectList [i].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
				hasPocketCollect = true;
			} else if (_collectList [i].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Bunny) {
				hasBunnyCollect = true;
			} else if (_collectList[i].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Bubble) {
				this.hasBubbleCollect = true;
				this.bubbleCollectCount = _collectList [i].collectCount;
			}
		}

		// An is flag needs the obstacle present and a list of exactly one entry, meaning the
		// obstacle is the level's only goal. For example, [Lego] sets isLegoCollect, while [Lego,
		// red Normal] sets only hasLegoCollect. Bubble has no is flag.
		if (hasJackCollect && _collectList.Count == 1) {
			isJackCollect = true;
		}

		if (hasLegoCollect && _collectList.Count == 1) {
			isLegoCollect = true;
		}

		if (hasTopSpinCollect && _collectList.Count == 1) {
			isTopSpinCollect = true;
		}

		if (hasPocketCollect && _collectList.Count == 1) {
			isPocketCollect = true;
		}

		if (hasSlimeCollect && _collectList.Count == 1) {
			isSlimeCollect = true;
		}

		if (hasBunnyCollect && _collectList.Count == 1) {
			isBunnyCollect = true;
		}
	}

	/// <summary>
	/// Sets up the goal panel for a level. CheckCollectJack runs first on the raw list. Then every
	/// panel is hidden, and the branch for GameGlobalData.GAME_MODE shows one layout and seeds each
	/// label and colCount entry from the same value, so both start equal. CollectCheck,
	/// CheckSandTile, the ChangeGoalText methods and isMissionSuccess all rely on the layout and
	/// counters left here.
	/// </summary>
	public void Init(List<CollectObject> _collectList) {
		CheckCollectJack(_collectList);

		// All layouts start hidden so that at most one is active afterwards. The methods below
		// pick their slots by testing activeSelf in order 1 to 4.
		Collect_1.SetActive (false);
		Collect_2.SetActive (false);
		Collect_3.SetActive (false);
		Collect_4.SetActive (false);

		ScoreObj.SetActive (false);

		isGameClear = true;

		// Kept by reference for GetCollectCount and GetCollectCount_Tile, which index it by goal
		// number.
		collectList = _collectList;

		scoringUnsatifiedCount = 0;

		// Collect mode shows entry i in slot i, and the list length chooses the layout. A null
		// list returns here with every slot hidden. A list with zero or more than four entries
		// matches none of the branches below and also leaves every slot hidden.
		if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_COLLECT) {
			if (collectList == null) {
				return;
			}

			// One goal: the single-slot layout, with the entry's icon, count and destination on
			// col1.
			if (collectList.Count == 1) {
				Collect_1.SetActive (true);

				if (collectList.Count > 0) {
					col1.sprite = GetImageName (collectList [0].collectObjectType.blockType, collectList [0].collectObjectType.colorType, collectList [0].collectObjectType.obstacleType);

					// A pocket ball goal takes its target from GameGlobalData.pocketBallCount
					// instead of the level data. The entry itself is overwritten, so the label and
					// counter written after this block read the new value. For example, a level
					// entry of 10 with pocketBallCount 6 shows 6.
					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [0].collectCount = (short) GameGlobalData.pocketBallCount;
						colT1.text = (collectList [0].collectCount).ToString ();
						colCount [0] = collectList [0].collectCount;
						// The slot's RectTransform is published as the place pocket balls fly to,
						// and pocketBallIndex records the slot for ChangeGoalTextForPockeBall.
						GameGlobalData.PocketBallDestinationPosition = col1.GetComponent<RectTransform>();
						pocketBallIndex = 0;
					}

					// Top spin and pierrot goals only record their destination and slot index;
					// their counts come unchanged from the level entry.
					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col1.GetComponent<RectTransform>();
						topSpinIndex = 0;
					}

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col1.GetComponent<RectTransform>();
						jackIndex = 0;
					}

					// Written after the type-specific blocks so that label and counter agree for
					// every goal kind, including the pocket ball override.
					colT1.text = (collectList [0].collectCount).ToString ();
					colCount [0] = collectList [0].collectCount;

					// A hidden mark and a non-empty label are what the flight callbacks and
					// ChangeGoalText treat as an open slot.
					check1.SetActive (false);
				}
			}

			// Two goals: slot 1 shows entry 0 and slot 2 shows entry 1, with colCount[0] and
			// colCount[1] as their counters.
			if (collectList.Count == 2) {
				Collect_2.SetActive (true);

				if (collectList.Count > 1) {
					col2_1.sprite = GetImageName (collectList [0].collectObjectType.blockType, collectList [0].collectObjectType.colorType, collectList [0].collectObjectType.obstacleType);
					col2_2.sprite = GetImageName (collectList [1].collectObjectType.blockType, collectList [1].collectObjectType.colorType, collectList [1].collectObjectType.obstacleType);

					// Each entry is tested separately, so two entries of the same kind both get
					// updated, and the destination and index end on the later slot. For example,
					// pocket balls at entries 0 and 1 both receive pocketBallCount and leave
					// pocketBallIndex at 1 with the destination on col2_2.
					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [0].collectCount = (short) GameGlobalData.pocketBallCount;
						GameGlobalData.PocketBallDestinationPosition = col2_1.GetComponent<RectTransform>();
						colT2_1.text = (collectList [0].collectCount).ToString ();
						colCount [0] = collectList [0].collectCount;
						pocketBallIndex = 0;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [1].collectCount = (short) GameGlobalData.pocketBallCount;
						GameGlobalData.PocketBallDestinationPosition = col2_2.GetComponent<RectTransform>();
						colT2_2.text = (collectList [1].collectCount).ToString ();
						colCount [1] = collectList [1].collectCount;
						pocketBallIndex = 1;
					}

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col2_1.GetComponent<RectTransform>();
						topSpinIndex = 0;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col2_2.GetComponent<RectTransform>();
						topSpinIndex = 1;
					}

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col2_1.GetComponent<RectTransform>();
						jackIndex = 0;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col2_2.GetComponent<RectTransform>();
						jackIndex = 1;
					}

					colT2_1.text = (collectList [0].collectCount).ToString ();
					colT2_2.text = (collectList [1].collectCount).ToString ();
					colCount [0] = collectList [0].collectCount;
					colCount [1] = collectList [1].collectCount;

					check2_1.SetActive (false);
					check2_2.SetActive (false);
				}
			}

			// Three goals fill the three-slot layout in list order. The per-kind blocks below
			// repeat the two-slot pattern, with entry 2 mapped to col3_3, colCount[2] and index 2.
			if (collectList.Count == 3) {
				Collect_3.SetActive (true);

				if (collectList.Count > 2) {
					col3_1.sprite = GetImageName (collectList [0].collectObjectType.blockType, collectList [0].collectObjectType.colorType, collectList [0].collectObjectType.obstacleType);
					col3_2.sprite = GetImageName (collectList [1].collectObjectType.blockType, collectList [1].collectObjectType.colorType, collectList [1].collectObjectType.obstacleType);
					col3_3.sprite = GetImageName (collectList [2].collectObjectType.blockType, collectList [2].collectObjectType.colorType, collectList [2].collectObjectType.obstacleType);

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [0].collectCount = (short) GameGlobalData.pocketBallCount;
						GameGlobalData.PocketBallDestinationPosition = col3_1.GetComponent<RectTransform>();
						colT3_1.text = (collectList [0].collectCount).ToString ();
						colCount [0] = collectList [0].collectCount;
						pocketBallIndex = 0;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [1].collectCount = (short) GameGlobalData.pocketBallCount;
						GameGlobalData.PocketBallDestinationPosition = col3_2.GetComponent<RectTransform>();
						colT3_2.text = (collectList [1].collectCount).ToString ();
						colCount [1] = collectList [1].collectCount;
						pocketBallIndex = 1;
					}

					if (collectList [2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [2].collectCount = (short) GameGlobalData.pocketBallCount;
						GameGlobalData.PocketBallDestinationPosition = col3_3.GetComponent<RectTransform>();
						colT3_3.text = (collectList [2].collectCount).ToString ();
						colCount [2] = collectList [2].collectCount;
						pocketBallIndex = 2;
					}

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col3_1.GetComponent<RectTransform>();
						topSpinIndex = 0;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col3_2.GetComponent<RectTransform>();
						topSpinIndex = 1;
					}

					if (collectList [2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col3_3.GetComponent<RectTransform>();
						topSpinIndex = 2;
					}

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col3_1.GetComponent<RectTransform>();
						jackIndex = 0;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col3_2.GetComponent<RectTransform>();
						jackIndex = 1;
					}

					if (collectList [2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col3_3.GetComponent<RectTransform>();
						jackIndex = 2;
					}

					colT3_1.text = (collectList [0].collectCount).ToString ();
					colT3_2.text = (collectList [1].collectCount).ToString ();
					colT3_3.text = (collectList [2].collectCount).ToString ();
					colCount [0] = collectList [0].collectCount;
					colCount [1] = collectList [1].collectCount;
					colCount [2] = collectList [2].collectCount;

					check3_1.SetActive (false);
					check3_2.SetActive (false);
					check3_3.SetActive (false);
				}
			}

			// Four goals fill every slot of the four-slot layout in list order. The per-kind
			// blocks map entry i to col4_(i+1) and index i, which is the largest layout collect
			// mode can show.
			if (collectList.Count == 4) {
				Collect_4.SetActive (true);

				if (collectList.Count > 3) {
					col4_1.sprite = GetImageName (collectList [0].collectObjectType.blockType, collectList [0].collectObjectType.colorType, collectList [0].collectObjectType.obstacleType);
					col4_2.sprite = GetImageName (collectList [1].collectObjectType.blockType, collectList [1].collectObjectType.colorType, collectList [1].collectObjectType.obstacleType);
					col4_3.sprite = GetImageName (collectList [2].collectObjectType.blockType, collectList [2].collectObjectType.colorType, collectList [2].collectObjectType.obstacleType);
					col4_4.sprite = GetImageName (collectList [3].collectObjectType.blockType, collectList [3].collectObjectType.colorType, collectList [3].collectObjectType.obstacleType);

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [0].collectCount = (short) GameGlobalData.pocketBallCount;
						GameGlobalData.PocketBallDestinationPosition = col4_1.GetComponent<RectTransform>();
						colT4_1.text = (collectList [0].collectCount).ToString ();
						colCount [0] = collectList [0].collectCount;
						pocketBallIndex = 0;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [1].collectCount = (short) GameGlobalData.pocketBallCount;
						GameGlobalData.PocketBallDestinationPosition = col4_2.GetComponent<RectTransform>();
						colT4_2.text = (collectList [1].collectCount).ToString ();
						colCount [1] = collectList [1].collectCount;
						pocketBallIndex = 1;
					}

					if (collectList [2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [2].collectCount = (short) GameGlobalData.pocketBallCount;
						GameGlobalData.PocketBallDestinationPosition = col4_3.GetComponent<RectTransform>();
						colT4_3.text = (collectList [2].collectCount).ToString ();
						colCount [2] = collectList [2].collectCount;
						pocketBallIndex = 2;
					}

					if (collectList [3].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [3].collectCount = (short) GameGlobalData.pocketBallCount;
						GameGlobalData.PocketBallDestinationPosition = col4_4.GetComponent<RectTransform>();
						colT4_4.text = (collectList [3].collectCount).ToString ();
						colCount [3] = collectList [3].collectCount;
						pocketBallIndex = 3;
					}

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col4_1.GetComponent<RectTransform>();
						topSpinIndex = 0;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col4_2.GetComponent<RectTransform>();
						topSpinIndex = 1;
					}

					if (collectList [2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col4_3.GetComponent<RectTransform>();
						topSpinIndex = 2;
					}

					if (collectList [3].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col4_4.GetComponent<RectTransform>();
						topSpinIndex = 3;
					}

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col4_1.GetComponent<RectTransform>();
						jackIndex = 0;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col4_2.GetComponent<RectTransform>();
						jackIndex = 1;
					}

					if (collectList [2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col4_3.GetComponent<RectTransform>();
						jackIndex = 2;
					}

					if (collectList [3].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col4_4.GetComponent<RectTransform>();
						jackIndex = 3;
					}

					colT4_1.text = (collectList [0].collectCount).ToString ();
					colT4_2.text = (collectList [1].collectCount).ToString ();
					colT4_3.text = (collectList [2].collectCount).ToString ();
					colT4_4.text = (collectList [3].collectCount).ToString ();
					colCount [0] = collectList [0].collectCount;
					colCount [1] = collectList [1].collectCount;
					colCount [2] = collectList [2].collectCount;
					colCount [3] = collectList [3].collectCount;

					check4_1.SetActive (false);
					check4_2.SetActive (false);
					check4_3.SetActive (false);
					check4_4.SetActive (false);
				}
			}
		} else if(GameGlobalData.GAME_MODE == GameGlobalData.GAME_SCORE){
			ScoreObj.SetActive (true);

			UserScoreText.text = "0";
			UserScoreText.color = new Color (1, 1, 1);
			ScoreGoalText.text = "/" + GameGlobalData.star_point_1;
		} else if(GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC){
			// Pogo mode shows one slot with a fixed goal of 1 and a fixed icon, ignoring the goal
			// list. Its destination is published for pogo flights, and CheckPogoMode later marks
			// the slot done.
			Collect_1.SetActive (true);

			col1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[4];
			colT1.text = "1";
			colCount [0] = 1;
			GameGlobalData.PogoDestinationPosition = col1.GetComponent<RectTransform>();
			check1.SetActive (false);
		}
		else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_TILE) {
			// Cleared before any counting so that a colored tile seen on an earlier board cannot
			// pick the colored icon for this one.
			isColorTile = false;
			if (collectList == null || collectList.Count == 0) {
				// Both totals are taken before branching, because the both-above-zero test below
				// picks the layout. GetColorPaperTile also sets isColorTile when it finds any
				// colored paper.
				whitePaperCount = GetWhitePaperTile();
				colorPaperCount = GetColorPaperTile();

				// Both kinds present: two paper slots with their own icons and counters,
				// colCount[0] for plain paper and colCount[1] for colored paper.
				if(whitePaperCount > 0 && colorPaperCount > 0){
					Collect_2.SetActive(true);

					colT2_1.text = whitePaperCount.ToString ();
					colT2_2.text = colorPaperCount.ToString ();
					colCount [0] = whitePaperCount;
					colCount [1] = colorPaperCount;
					check2_1.SetActive (false);
					check2_2.SetActive (false);

					col2_1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[2];
					col2_2.sprite = Singleton<ImageManager>.Instance.GoalUIImage[6];
				}else{
					// At most one paper kind is present, so a single slot carries whichever total
					// is nonzero. isColorTile selects the colored count and icon, otherwise the
					// plain ones. With no paper at all the slot shows 0 and the plain icon.
					Collect_1.SetActive (true);

					if (isColorTile) {
						colT1.text = (colorPaperCount).ToString ();
						colCount [0] = (colorPaperCount);
						col1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[6];
					} else {
						colT1.text = (whitePaperCount).ToString ();
						colCount [0] = (whitePaperCount);
						col1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[2];
					}

					check1.SetActive (false);
				}
			} else if (collectList.Count == 1) {
				whitePaperCount = GetWhitePaperTile();
				colorPaperCount = GetColorPaperTile();

				if(whitePaperCount > 0 && colorPaperCount > 0){
					Collect_3.SetActive(true);

					if (collectList.Count > 0) {
						col3_1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[2];
						col3_2.sprite = Singleton<ImageManager>.Instance.GoalUIImage[6];
						col3_3.sprite = GetImageName (collectList [0].collectObjectType.blockType, collectList [0].collectObjectType.colorType, collectList [0].collectObjectType.obstacleType);

						// Here the goal sits in the third slot, so its counter is colCount[2] and
						// every recorded index is 2. GetCollectCount_Tile reaches the same counter
						// as idx 0 plus one plus tileOffset 1.
						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
							collectList [0].collectCount = (short) GameGlobalData.pocketBallCount;
							GameGlobalData.PocketBallDestinationPosition = col3_3.GetComponent<RectTransform>();
							colT3_3.text = (collectList [0].collectCount).ToString ();
							colCount [2] = collectList [0].collectCount;
							pocketBallIndex = 2;
						}

						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
							GameGlobalData.TopSpinDestinationPosition = col3_3.GetComponent<RectTransform>();
							topSpinIndex = 2;
						}

						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
							GameGlobalData.PierrotDestinationPosition = col3_3.GetComponent<RectTransform>();
							jackIndex = 2;
						}

						colT3_1.text = (whitePaperCount).ToString ();
						colT3_2.text = (colorPaperCount).ToString ();
						colT3_3.text = (collectList [0].collectCount).ToString ();
						colCount [0] = (whitePaperCount);
						colCount [1] = (colorPaperCount);
						colCount [2] = (collectList [0].collectCount);

						check3_1.SetActive (false);
						check3_2.SetActive (false);
						check3_3.SetActive (false);
					}
				}else{
					// Single paper slot at index 0 and the goal at index 1, which matches
					// GetCollectCount_Tile with tileOffset 0.
					Collect_2.SetActive(true);

					if (collectList.Count > 0) {
						col2_2.sprite = GetImageName (collectList [0].collectObjectType.blockType, collectList [0].collectObjectType.colorType, collectList [0].collectObjectType.obstacleType);

						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
							collectList [0].collectCount = (short) GameGlobalData.pocketBallCount;
							GameGlobalData.PocketBallDestinationPosition = col2_2.GetComponent<RectTransform>();
							colT2_2.text = (collectList [0].collectCount).ToString ();
							colCount [1] = collectList [0].collectCount;
							pocketBallIndex = 1;
						}

						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
							GameGlobalData.TopSpinDestinationPosition = col2_2.GetComponent<RectTransform>();
							topSpinIndex = 1;
						}

						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
							GameGlobalData.PierrotDestinationPosition = col2_2.GetComponent<RectTransform>();
							jackIndex = 1;
						}

						// GetSandTileCount counts plain and colored paper together. Since at most
						// one kind exists on this path, the result equals whichever total is
						// nonzero, or 0. It runs once for the label and again for the counter, and
						// each run can set isColorTile, which the icon choice below reads.
						colT2_1.text = (GetSandTileCount()).ToString ();
						colT2_2.text = (collectList [0].collectCount).ToString ();
						colCount [0] = GetSandTileCount();
						colCount [1] = (collectList [0].collectCount);

						check2_1.SetActive (false);
						check2_2.SetActive (false);

						// The paper icon is chosen after the counting, so isColorTile reflects
						// this board.
						if (isColorTile) {
							col2_1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[6];
						} else {
							col2_1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[2];
						}
					}
				}
			} else if (collectList.Count == 2) {
				whitePaperCount = GetWhitePaperTile();
				colorPaperCount = GetColorPaperTile();

				if(whitePaperCount > 0 && colorPaperCount > 0){
					Collect_4.SetActive (true);

					if (collectList.Count > 1) {
						col4_1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[2];
						col4_2.sprite = Singleton<ImageManager>.Instance.GoalUIImage[6];
						col4_3.sprite = GetImageName (collectList [0].collectObjectType.blockType, collectList [0].collectObjectType.colorType, collectList [0].collectObjectType.obstacleType);
						col4_4.sprite = GetImageName (collectList [1].collectObjectType.blockType, collectList [1].collectObjectType.colorType, collectList [1].collectObjectType.obstacleType);

						// With two paper slots ahead of them, the entries occupy slots 3 and 4, so
						// their counters are colCount[2] and colCount[3] and the recorded indices
						// are 2 and 3.
						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
							collectList [0].collectCount = (short) GameGlobalData.pocketBallCount;
							GameGlobalData.PocketBallDestinationPosition = col4_3.GetComponent<RectTransform>();
							colT4_3.text = (collectList [0].collectCount).ToString ();
							colCount [2] = collectList [0].collectCount;
							pocketBallIndex = 2;
						}

						if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
							collectList [1].collectCount = (short) GameGlobalData.pocketBallCount;
							GameGlobalData.PocketBallDestinationPosition = col4_4.GetComponent<RectTransform>();
							colT4_4.text = (collectList [1].collectCount).ToString ();
							colCount [3] = collectList [1].collectCount;
							pocketBallIndex = 3;
						}

						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
							GameGlobalData.TopSpinDestinationPosition = col4_3.GetComponent<RectTransform>();
							topSpinIndex = 2;
						}

						if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
							GameGlobalData.TopSpinDestinationPosition = col4_4.GetComponent<RectTransform>();
							topSpinIndex = 3;
						}

						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
							GameGlobalData.PierrotDestinationPosition = col4_3.GetComponent<RectTransform>();
							jackIndex = 2;
						}

						if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
							GameGlobalData.PierrotDestinationPosition = col4_4.GetComponent<RectTransform>();
							jackIndex = 3;
						}

						colT4_1.text = (whitePaperCount).ToString ();
						colT4_2.text = (colorPaperCount).ToString ();
						colT4_3.text = (collectList [0].collectCount).ToString ();
						colT4_4.text = (collectList [1].collectCount).ToString ();
						colCount [0] = (whitePaperCount);
						colCount [1] = (colorPaperCount);
						colCount [2] = (collectList [0].collectCount);
						colCount [3] = (collectList [1].collectCount);

						check4_1.SetActive (false);
						check4_2.SetActive (false);
						check4_3.SetActive (false);
						check4_4.SetActive (false);
					}
				}else{
					// One paper slot at index 0 and the two goals at indices 1 and 2, so the
					// recorded indices are one higher than in collect mode.
					Collect_3.SetActive(true);

					if (collectList.Count > 1) {
						col3_2.sprite = GetImageName (collectList [0].collectObjectType.blockType, collectList [0].collectObjectType.colorType, collectList [0].collectObjectType.obstacleType);
						col3_3.sprite = GetImageName (collectList [1].collectObjectType.blockType, collectList [1].collectObjectType.colorType, collectList [1].collectObjectType.obstacleType);

						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
							collectList [0].collectCount = (short) GameGlobalData.pocketBallCount;
							colT3_2.text = (collectList [0].collectCount).ToString ();
							colCount [1] = collectList [0].collectCount;
							GameGlobalData.PocketBallDestinationPosition = col3_2.GetComponent<RectTransform>();
							pocketBallIndex = 1;
						}

						if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
							collectList [1].collectCount = (short) GameGlobalData.pocketBallCount;
							colT3_3.text = (collectList [1].collectCount).ToString ();
							GameGlobalData.PocketBallDestinationPosition = col3_3.GetComponent<RectTransform>();
							colCount [2] = (collectList [1].collectCount);
							pocketBallIndex = 2;
						}

						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
							GameGlobalData.TopSpinDestinationPosition = col3_2.GetComponent<RectTransform>();
							topSpinIndex = 1;
						}

						if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
							GameGlobalData.TopSpinDestinationPosition = col3_3.GetComponent<RectTransform>();
							topSpinIndex = 2;
						}

						if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
							GameGlobalData.PierrotDestinationPosition = col3_2.GetComponent<RectTransform>();
							jackIndex = 1;
						}

						if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
							GameGlobalData.PierrotDestinationPosition = col3_3.GetComponent<RectTransform>();
							jackIndex = 2;
						}

						colT3_1.text = (GetSandTileCount()).ToString ();
						colT3_2.text = (collectList [0].collectCount).ToString ();
						colT3_3.text = (collectList [1].collectCount).ToString ();
						colCount [0] = (GetSandTileCount());
						colCount [1] = (collectList [0].collectCount);
						colCount [2] = (collectList [1].collectCount);

						check3_1.SetActive (false);
						check3_2.SetActive (false);
						check3_3.SetActive (false);

						if (isColorTile) {
							col3_1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[6];
						} else {
							col3_1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[2];
						}
					}
				}
			} else if (collectList.Count == 3) {
				whitePaperCount = GetWhitePaperTile();
				colorPaperCount = GetColorPaperTile();

				// This layout has a single paper slot, so every paper tile counts against it.
				if(whitePaperCount > 0 && colorPaperCount > 0){
					// For example, 5 plain and 3 colored become 8 and 0. GetRequiredObjectCount
					// still sums to 8, and CheckSandTile and CollectCheck then take their
					// single-paper paths because colorPaperCount is now zero.
					whitePaperCount += colorPaperCount;
					colorPaperCount = 0;
				}

				Collect_4.SetActive (true);

				if (collectList.Count > 2) {
					col4_2.sprite = GetImageName (collectList [0].collectObjectType.blockType, collectList [0].collectObjectType.colorType, collectList [0].collectObjectType.obstacleType);
					col4_3.sprite = GetImageName (collectList [1].collectObjectType.blockType, collectList [1].collectObjectType.colorType, collectList [1].collectObjectType.obstacleType);
					col4_4.sprite = GetImageName (collectList [2].collectObjectType.blockType, collectList [2].collectObjectType.colorType, collectList [2].collectObjectType.obstacleType);

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [0].collectCount = (short) GameGlobalData.pocketBallCount;
						colT4_2.text = (collectList [0].collectCount).ToString ();
						colCount [1] = (collectList [0].collectCount);
						GameGlobalData.PocketBallDestinationPosition = col4_2.GetComponent<RectTransform>();
						pocketBallIndex = 1;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [1].collectCount = (short) GameGlobalData.pocketBallCount;
						colT4_3.text = (collectList [1].collectCount).ToString ();
						colCount [2] = (collectList [1].collectCount);
						GameGlobalData.PocketBallDestinationPosition = col4_3.GetComponent<RectTransform>();
						pocketBallIndex = 2;
					}

					if (collectList [2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.PocketBall) {
						collectList [2].collectCount = (short) GameGlobalData.pocketBallCount;
						colT4_4.text = (collectList [2].collectCount).ToString ();
						colCount [3] = (collectList [2].collectCount);
						GameGlobalData.PocketBallDestinationPosition = col4_4.GetComponent<RectTransform>();
						pocketBallIndex = 3;
					}

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col4_2.GetComponent<RectTransform>();
						topSpinIndex = 1;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col4_3.GetComponent<RectTransform>();
						topSpinIndex = 2;
					}

					if (collectList [2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.TopSpin) {
						GameGlobalData.TopSpinDestinationPosition = col4_4.GetComponent<RectTransform>();
						topSpinIndex = 3;
					}

					if (collectList [0].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col4_2.GetComponent<RectTransform>();
						jackIndex = 1;
					}

					if (collectList [1].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col4_3.GetComponent<RectTransform>();
						jackIndex = 2;
					}

					if (collectList [2].collectObjectType.obstacleType == HexaObjectDefine.ObstacleType.Pierrot) {
						GameGlobalData.PierrotDestinationPosition = col4_4.GetComponent<RectTransform>();
						jackIndex = 3;
					}

					// The paper slot's count comes from GetSandTileCount, which gives the same
					// total as the merged whitePaperCount above.
					colT4_1.text = (GetSandTileCount()).ToString ();
					colT4_2.text = (collectList [0].collectCount).ToString ();
					colT4_3.text = (collectList [1].collectCount).ToString ();
					colT4_4.text = (collectList [2].collectCount).ToString ();
					colCount [0] = (GetSandTileCount());
					colCount [1] = (collectList [0].collectCount);
					colCount [2] = (collectList [1].collectCount);
					colCount [3] = (collectList [2].collectCount);

					check4_1.SetActive (false);
					check4_2.SetActive (false);
					check4_3.SetActive (false);
					check4_4.SetActive (false);

					// isColorTile is set whenever any colored paper exists, so a board with both
					// kinds gets the colored icon here even though the slot counts plain paper as
					// well.
					if (isColorTile) {
						col4_1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[6];
					} else {
						col4_1.sprite = Singleton<ImageManager>.Instance.GoalUIImage[2];
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the score and pops the label: a 0.2 s grow to 1.1, then a 0.2 s return to 1 once the
	/// first tween completes. Reaching star_point_1 turns the text light blue. Nothing here turns
	/// it back; Init resets it to white for the next level.
	/// </summary>
	public void SetScoreModeText (int score) {
		UserScoreText.text = score.ToString ();
		UserScoreText.GetComponent<RectTransform> ().DOScale (new Vector3 (1.1f, 1.1f, 1.1f), 0.2f).OnComplete(
			delegate() {
				UserScoreText.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
			}
		);


		if (score >= GameGlobalData.star_point_1) {
			UserScoreText.color = new Color (0.619f, 0.874f, 1);
		}
	}

	/// <summary>
	/// Counts every paper tile on the board: plain tiles at levels 1 to 4, and colored level-1
	/// tiles of both sand and pogo kinds. It sets isColorTile if any colored one is found. Cells
	/// with no tile data are skipped.
	/// </summary>
	public int GetSandTileCount() {
		int count = 0;

		// Rows run from 0 to maxPositionY inclusive over five columns. For example, a maxPositionY
		// of 8 visits 9 × 5 = 45 cells.
		for (int y = 0; y < Singleton<CreateManager>.Instance.maxPositionY + 1; y++) {
			for (int x = 0; x < 5; x++) {
				var tileData = Singleton<CreateManager>.Instance.SelectTileData(x,y);

				if (tileData != null) {
					// Plain tiles count at any of the four levels but leave isColorTile as it is.
					if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 || tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 || tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 || tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4) {
						count++;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1) {
						count++;
						isColorTile = true;
					}
				}
			}
		}

		return count;
	}

	/// <summary>
	/// Same board scan as GetSandTileCount, counting only the plain level 1 to 4 tiles. It never
	/// touches isColorTile, so calling it alone cannot change the icon choice.
	/// </summary>
	public int GetWhitePaperTile() {
		int count = 0;

		for (int y = 0; y < Singleton<CreateManager>.Instance.maxPositionY + 1; y++) {
			for (int x = 0; x < 5; x++) {
				var tileData = Singleton<CreateManager>.Instance.SelectTileData(x,y);

				if (tileData != null) {
					if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv1 || tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv2 || tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv3 || tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_Lv4) {
						count++;
					}
				}
			}
		}

		return count;
	}

	/// <summary>
	/// Same board scan, counting only colored level-1 paper, sand and pogo kinds, in seven colors
	/// each. Every hit sets isColorTile. For any board, GetWhitePaperTile plus this method equals
	/// GetSandTileCount.
	/// </summary>
	public int GetColorPaperTile() {
		int count = 0;

		for (int y = 0; y < Singleton<CreateManager>.Instance.maxPositionY + 1; y++) {
			for (int x = 0; x < 5; x++) {
				var tileData = Singleton<CreateManager>.Instance.SelectTileData(x,y);

				if (tileData != null) {
					if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_RED_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_ORANGE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_YELLOW_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_GREEN_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_BLUE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PURPLE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Sand_Tile_PINK_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_RED_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_ORANGE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_YELLOW_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_GREEN_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_BLUE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PURPLE_Lv1) {
						count++;
						isColorTile = true;
					} else if (tileData.tileObjectAttribute.tileType == TileObjectDefine.TileType.Pogo_Tile_Sand_PINK_Lv1) {
						count++;
						isColorTile = true;
					}
				}
			}
		}

		return count;
	}

	/// <summary>
	/// Euclidean distance between two points, used to time flights. For example, (0,0) to (3,4)
	/// gives 5. The callers divide by 8 and add 0.3, so that flight lasts 5/8 + 0.3 = 0.925 s.
	/// </summary>
	double CalculateDistanceDestination(float _x1,float _y1, float _x,float _y)
	{
		double xValue = Math.Pow(_x1 - _x, 2);
		double yValue = Math.Pow(_y1 - _y, 2);
		return Math.Sqrt(xValue + yValue);
	}

	/// <summary>
	/// In tile mode, plays a paper-plane effect over a tile and nothing more: no counter or label
	/// changes. The effect goes back to the pool after 367 ms. If colCount[0] has gone negative, it
	/// is reset to zero and no effect plays.
	/// </summary>
	public void CheckSandTile_Collect (TileObject tile, int color) {
		if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_TILE) {
			if (colCount [0] < 0) {
				colCount [0] = 0;
				return;
			}

			Transform sandTile = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_PaperPlane");


			// Color 0 uses GoalUIImage[2], the icon Init puts on a plain paper slot. Colors 1 to 7
			// map in order to GoalUIImage[7] to [13]; for example, color 3 uses [9]. Any other
			// value keeps the prefab's own sprite.
			if (color == 0) {
				sandTile.Find("PaperPlane").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[2];
			} else if (color == 1) {
				sandTile.Find("PaperPlane").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[7];
			} else if (color == 2) {
				sandTile.Find("PaperPlane").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[8];
			} else if (color == 3) {
				sandTile.Find("PaperPlane").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[9];
			} else if (color == 4) {
				sandTile.Find("PaperPlane").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[10];
			} else if (color == 5) {
				sandTile.Find("PaperPlane").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[11];
			} else if (color == 6) {
				sandTile.Find("PaperPlane").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[12];
			} else if (color == 7) {
				sandTile.Find("PaperPlane").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[13];
			}

			// GetPosFX turns the tile's grid coordinates into the effect's local position.
			sandTile.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y);

			// Despawn runs only if the pool still reports the effect as spawned, so an effect
			// already returned to the pool is left alone.
			Observable.Timer(TimeSpan.FromSeconds(367f/1000)).Subscribe(_ => {
				if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (sandTile.transform)) {
					PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (sandTile.transform);
				}
			});
		}
	}

	/// <summary>
	/// In tile mode, counts one cleared paper tile and flies a copy of its icon to the paper slot.
	/// The colCount entry drops at once; the label drops only when the flight lands. With both
	/// paper kinds, a tile whose color is above zero counts against colCount[1] and color 0 against
	/// colCount[0]; otherwise every tile counts against colCount[0].
	/// </summary>
	public void CheckSandTile (TileObject tile, int color) {
		if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_TILE) {
			if(whitePaperCount > 0 && colorPaperCount > 0){
				if (color > 0) {
					// Decrement first, then test. A counter already at 0 goes to -1, is set back
					// to 0 and the method returns, so a tile cleared after its slot is finished
					// launches no flight and leaves the label alone.
					colCount [1] = colCount [1] - 1;
					if (colCount [1] < 0) {
						colCount [1] = 0;
						return;
					}
				} else {
					colCount [0] = colCount [0] - 1;
					if (colCount [0] < 0) {
						colCount [0] = 0;
						return;
					}
				}
			}else{
				colCount [0] = colCount [0] - 1;
				if (colCount [0] < 0) {
					colCount [0] = 0;
					return;
				}
			}

			// The effect's sprite follows the same color-to-icon mapping as CheckSandTile_Collect.
			Transform sandTile = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_BlockCollect");
			if (color == 0) {
				sandTile.Find("Block").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[2];
			} else if (color == 1) {
				sandTile.Find("Block").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[7];
			} else if (color == 2) {
				sandTile.Find("Block").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[8];
			} else if (color == 3) {
				sandTile.Find("Block").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[9];
			} else if (color == 4) {
				sandTile.Find("Block").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[10];
			} else if (color == 5) {
				sandTile.Find("Block").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[11];
			} else if (color == 6) {
				sandTile.Find("Block").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[12];
			} else if (color == 7) {
				sandTile.Find("Block").GetComponent<SpriteRenderer>().sprite = Singleton<ImageManager>.Instance.GoalUIImage[13];
			}

			sandTile.localPosition = Singleton<ObjectUtils>.Instance.GetPosFX(tile.tileObjectAttribute.x, tile.tileObjectAttribute.y);
			// A scale of 1.2 applies to the one- and two-slot layouts; the three- and four-slot
			// paths below overwrite it with 1.3.
			sandTile.localScale = new Vector3 (1.2f, 1.2f, 1.2f);

			// The four layout tests are separate ifs, but Init activates at most one layout, so at
			// most one of them runs. In the single-slot layout every tile flies to col1, whatever
			// its color.
			if (Collect_1.activeSelf) {
				Transform jackInBox = null;

				// Flight time grows with distance: distance divided by 8, plus 0.3 s. For example,
				// 2.4 units gives 0.3 + 0.3 = 0.6 s.
				float duration = (float) CalculateDistanceDestination (tile.transform.position.x, tile.transform.position.y, col1.transform.position.x, col1.transform.position.y) / 8 + 0.3f;
				// X and Y move as two tweens of equal length with different eases, and only the Y
				// tween carries the landing callback. The later SetEase with anim1 replaces
				// Ease.Linear on that tween.
				sandTile.DOMoveX (col1.GetComponent<RectTransform>().position.x, duration).SetEase (Ease.InSine);
				// On landing, the plane goes back to the pool, a burst is spawned at the slot, the
				// collect sound plays and the top UI shakes. Then the label is lowered.
				sandTile.DOMoveY (col1.GetComponent<RectTransform>().position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
						if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (sandTile.transform)) {
						PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (sandTile.transform);
					}
					jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
					jackInBox.position = new Vector3 (col1.GetComponent<RectTransform>().position.x, col1.GetComponent<RectTransform>().position.y, col1.GetComponent<RectTransform>().position.z);
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					Singleton<GamePlay>.Instance.ShakeTopUI ();

					colT1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
					
					// The label counts down on its own, one per landed flight, separate from
					// colCount[0]. At zero it is blanked and the check mark is shown.
					colT1.text = (int.Parse (colT1.text) - 1).ToString ();
					if (int.Parse (colT1.text) == 0) {
						if (check1.activeSelf == false) {
							AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
						}
						check1.SetActive (true);
						colT1.text = string.Empty;
					}

					// The burst goes back to the pool two seconds after landing. jackInBox is
					// captured by this closure and was assigned just above, in the same callback.
					Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ => {
						if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned ( jackInBox.transform)) {
							PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jackInBox.transform);
						}
					});
				});
			}

			// Two-slot layout. With both paper kinds, both slots hold paper: colored tiles go to
			// col2_2 and plain ones to col2_1. With one paper kind, col2_2 holds a goal entry, so
			// every tile goes to col2_1.
			if (Collect_2.activeSelf) {
				if (whitePaperCount > 0 && colorPaperCount > 0) {
					if (color > 0) {
						float duration = (float) CalculateDistanceDestination (tile.transform.position.x, tile.transform.position.y, col2_2.transform.position.x, col2_2.transform.position.y) / 8 + 0.3f;
						Transform jackInBox = null;

						sandTile.DOMoveX (col2_2.GetComponent<RectTransform>().position.x, duration).SetEase (Ease.InSine);
						sandTile.DOMoveY (col2_2.GetComponent<RectTransform>().position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
								if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (sandTile.transform)) {
								PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (sandTile.transform);
							}

							jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
							jackInBox.position = new Vector3 (col2_2.GetComponent<RectTransform>().position.x, col2_2.GetComponent<RectTransform>().position.y, col2_2.GetComponent<RectTransform>().position.z);
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							Singleton<GamePlay>.Instance.ShakeTopUI ();

							colT2_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
								delegate () {
									colT2_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
								}
							);
							colT2_2.text = (int.Parse (colT2_2.text) - 1).ToString ();
							if (int.Parse (colT2_2.text) == 0) {
								if (check2_2.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check2_2.SetActive (true);
								colT2_2.text = string.Empty;
							}

							Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ => {
								if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned ( jackInBox.transform)) {
									PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jackInBox.transform);
								}
							});
						});
					} else {
						// Plain tile while both kinds exist: it flies to col2_1 and lowers that
						// label.
						float duration = (float) CalculateDistanceDestination (tile.transform.position.x, tile.transform.position.y, col2_1.transform.position.x, col2_1.transform.position.y) / 8 + 0.3f;
						Transform jackInBox = null;

						sandTile.DOMoveX (col2_1.GetComponent<RectTransform>().position.x, duration).SetEase (Ease.InSine);
						sandTile.DOMoveY (col2_1.GetComponent<RectTransform>().position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
								if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (sandTile.transform)) {
								PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (sandTile.transform);
							}
							jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
							jackInBox.position = new Vector3 (col2_1.GetComponent<RectTransform>().position.x, col2_1.GetComponent<RectTransform>().position.y, col2_1.GetComponent<RectTransform>().position.z);
							colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
								delegate () {
									colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
								}
							);
							Singleton<GamePlay>.Instance.ShakeTopUI ();
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							colT2_1.text = (int.Parse (colT2_1.text) - 1).ToString ();
							if (int.Parse (colT2_1.text) == 0) {
								if (check2_1.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check2_1.SetActive (true);
								colT2_1.text = string.Empty;
							}

							Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ => {
								if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned ( jackInBox.transform)) {
									PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jackInBox.transform);
								}
							});
						});
					}
				}else{
					// Single paper kind: col2_1 is the only paper slot, so it receives every tile.
					float duration = (float) CalculateDistanceDestination (tile.transform.position.x, tile.transform.position.y, col2_1.transform.position.x, col2_1.transform.position.y) / 8 + 0.3f;
					Transform jackInBox = null;

					sandTile.DOMoveX (col2_1.GetComponent<RectTransform>().position.x, duration).SetEase (Ease.InSine);
					sandTile.DOMoveY (col2_1.GetComponent<RectTransform>().position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
						if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (sandTile.transform)) {
							PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (sandTile.transform);
						}
						jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
						jackInBox.position = new Vector3 (col2_1.GetComponent<RectTransform>().position.x, col2_1.GetComponent<RectTransform>().position.y, col2_1.GetComponent<RectTransform>().position.z);
						colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
							delegate () {
								colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
							}
						);
						Singleton<GamePlay>.Instance.ShakeTopUI ();
						AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
						colT2_1.text = (int.Parse (colT2_1.text) - 1).ToString ();
						if (int.Parse (colT2_1.text) == 0) {
							if (check2_1.activeSelf == false) {
								AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
							}
							check2_1.SetActive (true);
							colT2_1.text = string.Empty;
						}

						Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ => {
							if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned ( jackInBox.transform)) {
								PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jackInBox.transform);
							}
						});
					});
				}
			}

			// Three-slot layout, with the same routing: colored tiles to col3_2 and plain ones to
			// col3_1 when both kinds exist, otherwise all tiles to col3_1.
			if (Collect_3.activeSelf) {
				if (whitePaperCount > 0 && colorPaperCount > 0) {
					if (color > 0) {
						float duration = (float) CalculateDistanceDestination (tile.transform.position.x, tile.transform.position.y, col3_2.transform.position.x, col3_2.transform.position.y) / 8 + 0.3f;
						Transform jackInBox = null;

						sandTile.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
						sandTile.DOMoveX (col3_2.GetComponent<RectTransform>().position.x, duration).SetEase (Ease.InSine);
						sandTile.DOMoveY (col3_2.GetComponent<RectTransform>().position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
							if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (sandTile.transform)) {
								PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (sandTile.transform);
							}

							jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
							jackInBox.position = new Vector3 (col3_2.GetComponent<RectTransform>().position.x, col3_2.GetComponent<RectTransform>().position.y, col3_2.GetComponent<RectTransform>().position.z);
							Singleton<GamePlay>.Instance.ShakeTopUI ();
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							colT3_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
								delegate () {
									colT3_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
								}
							);

							colT3_2.text = (int.Parse (colT3_2.text) - 1).ToString ();
							if (int.Parse (colT3_2.text) == 0) {
								if (check3_2.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check3_2.SetActive (true);
								colT3_2.text = string.Empty;
							}

							Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ => {
								if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned ( jackInBox.transform)) {
									PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jackInBox.transform);
								}
							});
						});
					} else {
						// Plain tile while both kinds exist: it flies to col3_1, the plain paper
						// slot.
						float duration = (float) CalculateDistanceDestination (tile.transform.position.x, tile.transform.position.y, col3_1.transform.position.x, col3_1.transform.position.y) / 8 + 0.3f;
						Transform jackInBox = null;
						sandTile.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
						sandTile.DOMoveX (col3_1.GetComponent<RectTransform>().position.x, duration).SetEase (Ease.InSine);
						sandTile.DOMoveY (col3_1.GetComponent<RectTransform>().position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
							if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (sandTile.transform)) {
								PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (sandTile.transform);
							}
							jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
							jackInBox.position = new Vector3 (col3_1.GetComponent<RectTransform>().position.x, col3_1.GetComponent<RectTransform>().position.y, col3_1.GetComponent<RectTransform>().position.z);
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							Singleton<GamePlay>.Instance.ShakeTopUI ();
							colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
								delegate () {
									colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
								}
							);

							colT3_1.text = (int.Parse (colT3_1.text) - 1).ToString ();
							if (int.Parse (colT3_1.text) == 0) {
								if (check3_1.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check3_1.SetActive (true);
								colT3_1.text = string.Empty;
							}

							Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ => {
								if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned ( jackInBox.transform)) {
									PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jackInBox.transform);
								}
							});
						});
					}
				}else{
					// Single paper kind: the goal entries fill col3_2 and col3_3, so paper always
					// lands on col3_1.
					float duration = (float) CalculateDistanceDestination (tile.transform.position.x, tile.transform.position.y, col3_1.transform.position.x, col3_1.transform.position.y) / 8 + 0.3f;
					Transform jackInBox = null;
					sandTile.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
					sandTile.DOMoveX (col3_1.GetComponent<RectTransform>().position.x, duration).SetEase (Ease.InSine);
					sandTile.DOMoveY (col3_1.GetComponent<RectTransform>().position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
						if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (sandTile.transform)) {
							PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (sandTile.transform);
						}
						jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
						jackInBox.position = new Vector3 (col3_1.GetComponent<RectTransform>().position.x, col3_1.GetComponent<RectTransform>().position.y, col3_1.GetComponent<RectTransform>().position.z);
						AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
						Singleton<GamePlay>.Instance.ShakeTopUI ();
						colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
							delegate () {
								colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
							}
						);

						colT3_1.text = (int.Parse (colT3_1.text) - 1).ToString ();
						if (int.Parse (colT3_1.text) == 0) {
							if (check3_1.activeSelf == false) {
								AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
							}
							check3_1.SetActive (true);
							colT3_1.text = string.Empty;
						}

						Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ => {
							if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned ( jackInBox.transform)) {
								PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jackInBox.transform);
							}
						});
					});
				}
			}

			// Four-slot layout: colored tiles to col4_2 and plain ones to col4_1 when both kinds
			// exist, otherwise all tiles to col4_1. These callbacks lower the label without the
			// scale pop the other layouts play.
			if (Collect_4.activeSelf) {
				if (whitePaperCount > 0 && colorPaperCount > 0) {
					if (color > 0) {
						float duration = (float) CalculateDistanceDestination (tile.transform.position.x, tile.transform.position.y, col4_2.transform.position.x, col4_2.transform.position.y) / 8 + 0.3f;
						Transform jackInBox = null;
						sandTile.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
						sandTile.DOMoveX (col4_2.GetComponent<RectTransform>().position.x, duration).SetEase (Ease.InSine);
						sandTile.DOMoveY (col4_2.GetComponent<RectTransform>().position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
							if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (sandTile.transform)) {
								PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (sandTile.transform);
							}
							jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
							jackInBox.position = new Vector3 (col4_2.GetComponent<RectTransform>().position.x, col4_2.GetComponent<RectTransform>().position.y, col4_2.GetComponent<RectTransform>().position.z);
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							Singleton<GamePlay>.Instance.ShakeTopUI ();
							colT4_2.text = (int.Parse (colT4_2.text) - 1).ToString ();
							if (int.Parse (colT4_2.text) == 0) {
								if (check4_2.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check4_2.SetActive (true);
								colT4_2.text = string.Empty;
							}

							Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ => {
								if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned ( jackInBox.transform)) {
									PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jackInBox.transform);
								}
							});
						});
					} else {
						// Plain tile while both kinds exist: it flies to col4_1.
						float duration = (float) CalculateDistanceDestination (tile.transform.position.x, tile.transform.position.y, col4_1.transform.position.x, col4_1.transform.position.y) / 8 + 0.3f;
						Transform jackInBox = null;
						sandTile.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
						sandTile.DOMoveX (col4_1.GetComponent<RectTransform>().position.x, duration).SetEase (Ease.InSine);
						sandTile.DOMoveY (col4_1.GetComponent<RectTransform>().position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
							if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (sandTile.transform)) {
								PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (sandTile.transform);
							}
							jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
							jackInBox.position = new Vector3 (col4_1.GetComponent<RectTransform>().position.x, col4_1.GetComponent<RectTransform>().position.y, col4_1.GetComponent<RectTransform>().position.z);
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							Singleton<GamePlay>.Instance.ShakeTopUI ();
							colT4_1.text = (int.Parse (colT4_1.text) - 1).ToString ();
							if (int.Parse (colT4_1.text) == 0) {
								if (check4_1.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check4_1.SetActive (true);
								colT4_1.text = string.Empty;
							}

							Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ => {
								if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned ( jackInBox.transform)) {
									PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jackInBox.transform);
								}
							});
						});

					}
				}else{
					// Single paper kind, which includes the three-entry layout where Init merged
					// colored paper into plain: all tiles fly to col4_1.
					float duration = (float) CalculateDistanceDestination (tile.transform.position.x, tile.transform.position.y, col4_1.transform.position.x, col4_1.transform.position.y) / 8 + 0.3f;
					Transform jackInBox = null;
					sandTile.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
					sandTile.DOMoveX (col4_1.GetComponent<RectTransform>().position.x, duration).SetEase (Ease.InSine);
					sandTile.DOMoveY (col4_1.GetComponent<RectTransform>().position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
						if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (sandTile.transform)) {
							PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (sandTile.transform);
						}
						jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
						jackInBox.position = new Vector3 (col4_1.GetComponent<RectTransform>().position.x, col4_1.GetComponent<RectTransform>().position.y, col4_1.GetComponent<RectTransform>().position.z);
						AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
						Singleton<GamePlay>.Instance.ShakeTopUI ();
						colT4_1.text = (int.Parse (colT4_1.text) - 1).ToString ();
						if (int.Parse (colT4_1.text) == 0) {
							if (check4_1.activeSelf == false) {
								AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
							}
							check4_1.SetActive (true);
							colT4_1.text = string.Empty;
						}

						Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ => {
							if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned ( jackInBox.transform)) {
								PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jackInBox.transform);
							}
						});
					});
				}
			}
		}
	}

	/// <summary>
	/// Flies a pooled copy of a collected block to the slot str, and on landing lowers cText by
	/// one, showing checkObj when it reaches zero. Pack and Bunny wait 700 ms before flying; every
	/// other kind flies at once. Only the UI changes here; callers adjust colCount themselves.
	/// </summary>
	void AnimateCollect(HexaObject block, RectTransform str, Text cText, GameObject checkObj, HexaObjectDefine.ObstacleType obstacleType, int idx) {
		Transform jewelTrs = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_BlockCollect");
		Transform jackInBox = null;

		// Sprite source per kind: the layer image for Tick and Bubble, the idle child's sprite for
		// Lego, the shared bunny image for Bunny, and the block's own image for everything else.
		if (obstacleType == HexaObjectDefine.ObstacleType.Tick) {
			jewelTrs.Find ("Block").GetComponent<SpriteRenderer> ().sprite = block.LayerImg.sprite;
		} else if (obstacleType == HexaObjectDefine.ObstacleType.Bubble) {
			jewelTrs.Find ("Block").GetComponent<SpriteRenderer> ().sprite = block.LayerImg.sprite;
		} else if (obstacleType == HexaObjectDefine.ObstacleType.Lego) {
			jewelTrs.Find ("Block").GetComponent<SpriteRenderer> ().sprite = block.IdleObj.GetComponent<SpriteRenderer> ().sprite;
		} else if (obstacleType == HexaObjectDefine.ObstacleType.Bunny) {
			jewelTrs.Find ("Block").GetComponent<SpriteRenderer> ().sprite = Singleton<ImageManager>.Instance.BunnyImage;
		} else {
			jewelTrs.Find ("Block").GetComponent<SpriteRenderer> ().sprite = block.objImg.sprite;
		}

		// Pack and Bunny effects are enlarged to 1.5 and their Animator is switched off. Bunny is
		// also hidden until its delayed flight starts.
		if (obstacleType == HexaObjectDefine.ObstacleType.Pack) {
			jewelTrs.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			jewelTrs.GetComponent<Animator> ().enabled = false;
			jewelTrs.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXForGoal (block.hexaObjectAttribute.x,
				block.hexaObjectAttribute.y);
		} else if (obstacleType == HexaObjectDefine.ObstacleType.Bunny) {
			jewelTrs.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			jewelTrs.GetComponent<Animator> ().enabled = false;
			jewelTrs.gameObject.SetActive (false);
			jewelTrs.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXForGoal (block.hexaObjectAttribute.x,
				block.hexaObjectAttribute.y);
		} else {
			jewelTrs.localScale = new Vector3 (1f, 1f, 1f);
			jewelTrs.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXForGoal (block.hexaObjectAttribute.x,
				block.hexaObjectAttribute.y);
		}

		// The collect sound plays at spawn time, before any delay.
		AudioManager.PlayEffect (SoundCommon.BLOCK_COLLECT);

		if (obstacleType == HexaObjectDefine.ObstacleType.Pack) {
			// After the 700 ms delay, the start position is taken again from the block's grid
			// coordinates, and the distance from the block's current world position. Both
			// therefore use values as they are when the delay ends.
			Observable.Timer (TimeSpan.FromSeconds (700f / 1000)).Subscribe (_ => {
				float duration = (float) CalculateDistanceDestination (block.transform.position.x, block.transform.position.y, str.position.x, str.position.y) / 8 + 0.3f;
				jewelTrs.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXForGoal (block.hexaObjectAttribute.x,
					block.hexaObjectAttribute.y);
				jewelTrs.DOMoveX (str.position.x, duration).SetEase (Ease.InSine);
				jewelTrs.DOMoveY (str.position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
					if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (jewelTrs.transform)) {
						PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jewelTrs.transform);
					}

					jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
					jackInBox.position = new Vector3 (str.position.x, str.position.y, str.position.z);
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					Singleton<GamePlay>.Instance.ShakeTopUI ();
					cText.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							cText.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);

					// An empty label means the slot is already finished. It stays empty, so a
					// flight that lands after completion still plays its burst, sound and shake
					// but changes no count.
					if (cText.text != string.Empty) {
						cText.text = (int.Parse (cText.text) - 1).ToString ();

						if (int.Parse (cText.text) == 0) {
							if (checkObj.activeSelf == false) {
								AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
							}
							checkObj.SetActive (true);
							cText.text = string.Empty;
						}
					}
				});
			});
		} else if (obstacleType == HexaObjectDefine.ObstacleType.Bunny) {
			Observable.Timer (TimeSpan.FromSeconds (700f / 1000)).Subscribe (_ => {
				// Shown only now, so the bunny copy does not sit visible at the block during the
				// delay.
				jewelTrs.gameObject.SetActive (true);
				float duration = (float) CalculateDistanceDestination (block.transform.position.x, block.transform.position.y, str.position.x, str.position.y) / 8 + 0.3f;
				jewelTrs.localPosition = Singleton<ObjectUtils>.Instance.GetPosFXForGoal (block.hexaObjectAttribute.x,
					block.hexaObjectAttribute.y);
				jewelTrs.DOMoveX (str.position.x, duration).SetEase (Ease.InSine);
				jewelTrs.DOMoveY (str.position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
					if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (jewelTrs.transform)) {
						PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jewelTrs.transform);
					}

					jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
					jackInBox.position = new Vector3 (str.position.x, str.position.y, str.position.z);
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					Singleton<GamePlay>.Instance.ShakeTopUI ();
					cText.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							cText.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);

					if (cText.text != string.Empty) {
						cText.text = (int.Parse (cText.text) - 1).ToString ();

						if (int.Parse (cText.text) == 0) {
							if (checkObj.activeSelf == false) {
								AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
							}
							checkObj.SetActive (true);
							cText.text = string.Empty;
						}
					}
				});
			});
		} else {
			// Kinds without a delay start from the position set above and fly at once, on the same
			// timing formula as the delayed ones.
			float duration = (float) CalculateDistanceDestination (block.transform.position.x, block.transform.position.y, str.position.x, str.position.y) / 8 + 0.3f;
			jewelTrs.DOMoveX (str.position.x, duration).SetEase (Ease.InSine);
			jewelTrs.DOMoveY (str.position.y, duration).SetEase (Ease.Linear).SetEase (anim1).OnComplete (delegate {
				if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (jewelTrs.transform)) {
					PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jewelTrs.transform);
				}

				jackInBox = PoolManager.Pools ["PoolManager_CollectEffect"].Spawn ("FX_JackInTheBoxCollet");
				jackInBox.position = new Vector3 (str.position.x, str.position.y, str.position.z);
				AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
				Singleton<GamePlay>.Instance.ShakeTopUI ();
				cText.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
					delegate () {
						cText.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
					}
				);

				if (cText.text != string.Empty) {
					cText.text = (int.Parse (cText.text) - 1).ToString ();

					if (int.Parse (cText.text) == 0) {
						if (checkObj.activeSelf == false) {
							AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
						}
						checkObj.SetActive (true);
						cText.text = string.Empty;
					}
				}
			});
		}

		Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ => {
			if (PoolManager.Pools ["PoolManager_CollectEffect"].IsSpawned (jackInBox)) {
				PoolManager.Pools ["PoolManager_CollectEffect"].Despawn (jackInBox);
			}
		});
	}

	/// <summary>
	/// Decides whether a cleared block or obstacle counts toward collect-mode slot idx. If it does,
	/// colCount[idx] drops by one, with a floor of zero, and an AnimateCollect flight may start
	/// toward that slot. A Normal goal matches by color, an obstacle goal by obstacle kind, a
	/// color-less special goal by block kind with the three stripes treated as one, and a colored
	/// goal only when both goal and block are Rainbow. CollectCheck calls this once per slot, so
	/// one block can count toward several slots.
	/// </summary>
	void GetCollectCount (int idx, HexaObjectDefine.BlockType blockType, HexaObjectDefine.ColorType colColor, HexaObjectDefine.ObstacleType obstacleType, HexaObject block) {
		// A Normal goal ignores the incoming blockType, so a special block of the goal's color
		// counts toward it too.
		if (collectList[idx].collectObjectType.blockType == HexaObjectDefine.BlockType.Normal) {
			if (collectList [idx].collectObjectType.colorType == colColor) {
				// The flight plays only while the counter is above zero. The decrement below runs
				// in any case and is then floored, so matches after completion change nothing.
				if (colCount [idx] > 0) {
					// The slot is chosen from the list length, which in collect mode matches the
					// layout Init showed. For example, idx 1 in a three-entry list flies to col3_2
					// with colT3_2.
					if (collectList.Count == 1) {
						if (idx == 0) {
							AnimateCollect (block, col1.GetComponent<RectTransform>(), colT1, check1, obstacleType, idx);
						}
					} else if (collectList.Count == 2) {
						if (idx == 0) {
							AnimateCollect (block, col2_1.GetComponent<RectTransform>(), colT2_1, check2_1, obstacleType, idx);
						} else if (idx == 1) {
							AnimateCollect (block, col2_2.GetComponent<RectTransform>(), colT2_2, check2_2, obstacleType, idx);
						}
					} else if (collectList.Count == 3) {
						if (idx == 0) {
							AnimateCollect (block, col3_1.GetComponent<RectTransform>(), colT3_1, check3_1, obstacleType, idx);
						} else if (idx == 1) {
							AnimateCollect (block, col3_2.GetComponent<RectTransform>(), colT3_2, check3_2, obstacleType, idx);
						} else if (idx == 2) {
							AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
						}
					} else if (collectList.Count == 4) {
						if (idx == 0) {
							AnimateCollect (block, col4_1.GetComponent<RectTransform>(), colT4_1, check4_1, obstacleType, idx);
						} else if (idx == 1) {
							AnimateCollect (block, col4_2.GetComponent<RectTransform>(), colT4_2, check4_2, obstacleType, idx);
						} else if (idx == 2) {
							AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
						} else if (idx == 3) {
							AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
						}
					}
				}

				colCount [idx] = colCount [idx] - 1;

				if (colCount [idx] < 0) {
					colCount [idx] = 0;
				}
			}
		} else {
			// Obstacle goal: it counts only when the cleared object's obstacle kind equals the
			// goal's kind.
			if (collectList [idx].collectObjectType.obstacleType != HexaObjectDefine.ObstacleType.None) {
				if (collectList [idx].collectObjectType.obstacleType == obstacleType) {
					// Only these six obstacle kinds get a flight from here. Pierrot, pocket ball
					// and top spin goals still lose a count below, but their labels are left to
					// other methods, such as the ChangeGoalTextFor ones that use the slot index
					// Init stored.
					if (obstacleType == HexaObjectDefine.ObstacleType.Tick || obstacleType == HexaObjectDefine.ObstacleType.Pack || obstacleType == HexaObjectDefine.ObstacleType.Lego || obstacleType == HexaObjectDefine.ObstacleType.Cushion || obstacleType == HexaObjectDefine.ObstacleType.Bubble || obstacleType == HexaObjectDefine.ObstacleType.Bunny) {
						// The counter is floored, so this test is true at zero as well and the
						// flight plays even after the goal is met. AnimateCollect then leaves the
						// empty label alone.
						if (colCount [idx] >= 0) {
							if (collectList.Count == 1) {
								if (idx == 0) {
									AnimateCollect (block, col1.GetComponent<RectTransform>(), colT1, check1, obstacleType, idx);
								}
							} else if (collectList.Count == 2) {
								if (idx == 0) {
									AnimateCollect (block, col2_1.GetComponent<RectTransform>(), colT2_1, check2_1, obstacleType, idx);
								} else if (idx == 1) {
									AnimateCollect (block, col2_2.GetComponent<RectTransform>(), colT2_2, check2_2, obstacleType, idx);
								}
							} else if (collectList.Count == 3) {
								if (idx == 0) {
									AnimateCollect (block, col3_1.GetComponent<RectTransform>(), colT3_1, check3_1, obstacleType, idx);
								} else if (idx == 1) {
									AnimateCollect (block, col3_2.GetComponent<RectTransform>(), colT3_2, check3_2, obstacleType, idx);
								} else if (idx == 2) {
									AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
								}
							} else if (collectList.Count == 4) {
								if (idx == 0) {
									AnimateCollect (block, col4_1.GetComponent<RectTransform>(), colT4_1, check4_1, obstacleType, idx);
								} else if (idx == 1) {
									AnimateCollect (block, col4_2.GetComponent<RectTransform>(), colT4_2, check4_2, obstacleType, idx);
								} else if (idx == 2) {
									AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
								} else if (idx == 3) {
									AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
								}
							}
						}
					}

					colCount [idx] = colCount [idx] - 1;
					// A bubble also lowers bubbleCollectCount, floored at zero like the slot
					// counter.
					if(obstacleType == HexaObjectDefine.ObstacleType.Bubble) {
						this.bubbleCollectCount--;
						if (this.bubbleCollectCount < 0) {
							this.bubbleCollectCount = 0;
						}
					}

					if (colCount [idx] < 0) {
						colCount [idx] = 0;
					}
				}
			} else {
				// Color-less special goal. A stripe block of any of the three kinds is first
				// renamed to the goal's stripe kind, so all three count as one. For example, with
				// a Stripe2 goal and a Stripe3 block, blockType becomes Stripe2 and matches.
				// Non-stripe goals compare block kinds as they are.
				if (collectList [idx].collectObjectType.colorType == HexaObjectDefine.ColorType.None) {
					if (collectList [idx].collectObjectType.blockType == HexaObjectDefine.BlockType.Stripe1) {
						if (blockType == HexaObjectDefine.BlockType.Stripe2) {
							blockType = HexaObjectDefine.BlockType.Stripe1;
						} else if (blockType == HexaObjectDefine.BlockType.Stripe3) {
							blockType = HexaObjectDefine.BlockType.Stripe1;
						}
					} else if (collectList [idx].collectObjectType.blockType == HexaObjectDefine.BlockType.Stripe2) {
						if (blockType == HexaObjectDefine.BlockType.Stripe1) {
							blockType = HexaObjectDefine.BlockType.Stripe2;
						} else if (blockType == HexaObjectDefine.BlockType.Stripe3) {
							blockType = HexaObjectDefine.BlockType.Stripe2;
						}
					} else if (collectList [idx].collectObjectType.blockType == HexaObjectDefine.BlockType.Stripe3) {
						if (blockType == HexaObjectDefine.BlockType.Stripe2) {
							blockType = HexaObjectDefine.BlockType.Stripe3;
						} else if (blockType == HexaObjectDefine.BlockType.Stripe1) {
							blockType = HexaObjectDefine.BlockType.Stripe3;
						}
					}

					if (collectList [idx].collectObjectType.blockType == blockType) {
						if (colCount [idx] > 0) {
							if (collectList.Count == 1) {
								if (idx == 0) {
									AnimateCollect (block, col1.GetComponent<RectTransform>(), colT1, check1, obstacleType, idx);
								}
							} else if (collectList.Count == 2) {
								if (idx == 0) {
									AnimateCollect (block, col2_1.GetComponent<RectTransform>(), colT2_1, check2_1, obstacleType, idx);
								} else if (idx == 1) {
									AnimateCollect (block, col2_2.GetComponent<RectTransform>(), colT2_2, check2_2, obstacleType, idx);
								}
							} else if (collectList.Count == 3) {
								if (idx == 0) {
									AnimateCollect (block, col3_1.GetComponent<RectTransform>(), colT3_1, check3_1, obstacleType, idx);
								} else if (idx == 1) {
									AnimateCollect (block, col3_2.GetComponent<RectTransform>(), colT3_2, check3_2, obstacleType, idx);
								} else if (idx == 2) {
									AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
								}
							} else if (collectList.Count == 4) {
								if (idx == 0) {
									AnimateCollect (block, col4_1.GetComponent<RectTransform>(), colT4_1, check4_1, obstacleType, idx);
								} else if (idx == 1) {
									AnimateCollect (block, col4_2.GetComponent<RectTransform>(), colT4_2, check4_2, obstacleType, idx);
								} else if (idx == 2) {
									AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
								} else if (idx == 3) {
									AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
								}
							}
						}

						colCount [idx] = colCount [idx] - 1;

						if (colCount [idx] < 0) {
							colCount [idx] = 0;
						}
					}
				} else {
					// Colored goal with no obstacle: only a Rainbow goal can match, and only
					// against a Rainbow block, whatever the block's color. Colored special goals
					// of any other kind are not counted by this method.
					if (collectList [idx].collectObjectType.blockType == HexaObjectDefine.BlockType.Rainbow) {
						if (collectList [idx].collectObjectType.blockType == blockType) {
							if (colCount [idx] > 0) {
								if (collectList.Count == 1) {
									if (idx == 0) {
										AnimateCollect (block, col1.GetComponent<RectTransform>(), colT1, check1, obstacleType, idx);
									}
								} else if (collectList.Count == 2) {
									if (idx == 0) {
										AnimateCollect (block, col2_1.GetComponent<RectTransform>(), colT2_1, check2_1, obstacleType, idx);
									} else if (idx == 1) {
										AnimateCollect (block, col2_2.GetComponent<RectTransform>(), colT2_2, check2_2, obstacleType, idx);
									}
								} else if (collectList.Count == 3) {
									if (idx == 0) {
										AnimateCollect (block, col3_1.GetComponent<RectTransform>(), colT3_1, check3_1, obstacleType, idx);
									} else if (idx == 1) {
										AnimateCollect (block, col3_2.GetComponent<RectTransform>(), colT3_2, check3_2, obstacleType, idx);
									} else if (idx == 2) {
										AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
									}
								} else if (collectList.Count == 4) {
									if (idx == 0) {
										AnimateCollect (block, col4_1.GetComponent<RectTransform>(), colT4_1, check4_1, obstacleType, idx);
									} else if (idx == 1) {
										AnimateCollect (block, col4_2.GetComponent<RectTransform>(), colT4_2, check4_2, obstacleType, idx);
									} else if (idx == 2) {
										AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
									} else if (idx == 3) {
										AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
									}
								}
							}

							colCount [idx] = colCount [idx] - 1;
							if (colCount [idx] < 0) {
								colCount [idx] = 0;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Tile-mode counterpart of GetCollectCount for goal entry idx. The paper slots come first, so
	/// the entry's counter is colCount[idx + 1 + tileOffset], with tileOffset 0 for one paper slot
	/// and 1 for two. For example, with both paper kinds and two entries, idx 1 uses colCount[3]
	/// and col4_4. It returns the counter after the update.
	/// </summary>
	int GetCollectCount_Tile (int idx, HexaObjectDefine.BlockType blockType, HexaObjectDefine.ColorType colColor, HexaObjectDefine.ObstacleType obstacleType, HexaObject block, int tileOffset = 0) {
		int count = colCount [idx + 1 + tileOffset];

		if (collectList[idx].collectObjectType.blockType == HexaObjectDefine.BlockType.Normal) {
			if (collectList [idx].collectObjectType.colorType == colColor) {
				if (colCount [idx + 1 + tileOffset] > 0) {
					// Slot choice. One entry uses col2_2, or col3_3 behind two paper slots. Two
					// entries use col3_2 and col3_3, or col4_3 and col4_4 behind two paper slots.
					// Three entries use col4_2 to col4_4.
					if (collectList.Count == 1) {
						if (idx == 0) {
							if (tileOffset > 0) {
								AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
							} else {
								AnimateCollect (block, col2_2.GetComponent<RectTransform>(), colT2_2, check2_2, obstacleType, idx);
							}
						}
					} else if (collectList.Count == 2) {
						if (idx == 0) {
							if (tileOffset > 0) {
								AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
							} else {
								AnimateCollect (block, col3_2.GetComponent<RectTransform>(), colT3_2, check3_2, obstacleType, idx);
							}
						} else if (idx == 1) {
							if (tileOffset > 0) {
								AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
							} else {
								AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
							}
						}
					} else if (collectList.Count == 3) {
						// Three entries only occur with Init's merged single paper slot, so
						// tileOffset is 0 here and no offset test is needed.
						if (idx == 0) {
							AnimateCollect (block, col4_2.GetComponent<RectTransform>(), colT4_2, check4_2, obstacleType, idx);
						} else if (idx == 1) {
							AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
						} else if (idx == 2) {
							AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
						}
					}
				}

				colCount [idx + 1 + tileOffset] = colCount [idx + 1 + tileOffset] - 1;

				if (colCount [idx + 1 + tileOffset] < 0) {
					colCount [idx + 1 + tileOffset] = 0;
				}
			}
		} else {
			if (collectList [idx].collectObjectType.obstacleType != HexaObjectDefine.ObstacleType.None) {
				if (collectList [idx].collectObjectType.obstacleType == obstacleType) {
					// Unlike GetCollectCount, an obstacle flight here needs the counter above
					// zero, so no flight plays once the slot is finished.
					if (colCount [idx + 1 + tileOffset] > 0) {
						if (obstacleType == HexaObjectDefine.ObstacleType.Tick || obstacleType == HexaObjectDefine.ObstacleType.Pack || obstacleType == HexaObjectDefine.ObstacleType.Lego || obstacleType == HexaObjectDefine.ObstacleType.Cushion || obstacleType == HexaObjectDefine.ObstacleType.Bubble || obstacleType == HexaObjectDefine.ObstacleType.Bunny) {
							if (collectList.Count == 1) {
								if (idx == 0) {
									if (tileOffset > 0) {
										AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
									} else {
										AnimateCollect (block, col2_2.GetComponent<RectTransform>(), colT2_2, check2_2, obstacleType, idx);
									}
								}
							} else if (collectList.Count == 2) {
								if (idx == 0) {
									if (tileOffset > 0) {
										AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
									} else {
										AnimateCollect (block, col3_2.GetComponent<RectTransform>(), colT3_2, check3_2, obstacleType, idx);
									}
								} else if (idx == 1) {
									if (tileOffset > 0) {
										AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
									} else {
										AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
									}
								}
							} else if (collectList.Count == 3) {
								if (idx == 0) {
									AnimateCollect (block, col4_2.GetComponent<RectTransform>(), colT4_2, check4_2, obstacleType, idx);
								} else if (idx == 1) {
									AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
								} else if (idx == 2) {
									AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
								}
							}
						}
					}

					colCount [idx + 1 + tileOffset] = colCount [idx + 1 + tileOffset] - 1;
					if (colCount [idx + 1 + tileOffset] < 0) {
						colCount [idx + 1 + tileOffset] = 0;
					}

					if(obstacleType == HexaObjectDefine.ObstacleType.Bubble) {
						this.bubbleCollectCount--;
						if (this.bubbleCollectCount < 0) {
							this.bubbleCollectCount = 0;
						}
					}
				}
			} else {
				// Stripe kinds are merged into the goal's stripe kind here just as in
				// GetCollectCount before the block kinds are compared.
				if (collectList [idx].collectObjectType.colorType == HexaObjectDefine.ColorType.None) {
					if (collectList [idx].collectObjectType.blockType == HexaObjectDefine.BlockType.Stripe1) {
						if (blockType == HexaObjectDefine.BlockType.Stripe2) {
							blockType = HexaObjectDefine.BlockType.Stripe1;
						} else if (blockType == HexaObjectDefine.BlockType.Stripe3) {
							blockType = HexaObjectDefine.BlockType.Stripe1;
						}
					} else if (collectList [idx].collectObjectType.blockType == HexaObjectDefine.BlockType.Stripe2) {
						if (blockType == HexaObjectDefine.BlockType.Stripe1) {
							blockType = HexaObjectDefine.BlockType.Stripe2;
						} else if (blockType == HexaObjectDefine.BlockType.Stripe3) {
							blockType = HexaObjectDefine.BlockType.Stripe2;
						}
					} else if (collectList [idx].collectObjectType.blockType == HexaObjectDefine.BlockType.Stripe3) {
						if (blockType == HexaObjectDefine.BlockType.Stripe2) {
							blockType = HexaObjectDefine.BlockType.Stripe3;
						} else if (blockType == HexaObjectDefine.BlockType.Stripe1) {
							blockType = HexaObjectDefine.BlockType.Stripe3;
						}
					}

					if (collectList [idx].collectObjectType.blockType == blockType) {
						if (colCount [idx + 1 + tileOffset] > 0) {
							if (collectList.Count == 1) {
								if (idx == 0) {
									if (tileOffset > 0) {
										AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
									} else {
										AnimateCollect (block, col2_2.GetComponent<RectTransform>(), colT2_2, check2_2, obstacleType, idx);
									}
								}
							} else if (collectList.Count == 2) {
								if (idx == 0) {
									if (tileOffset > 0) {
										AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
									} else {
										AnimateCollect (block, col3_2.GetComponent<RectTransform>(), colT3_2, check3_2, obstacleType, idx);
									}
								} else if (idx == 1) {
									if (tileOffset > 0) {
										AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
									} else {
										AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
									}
								}
							} else if (collectList.Count == 3) {
								if (idx == 0) {
									AnimateCollect (block, col4_2.GetComponent<RectTransform>(), colT4_2, check4_2, obstacleType, idx);
								} else if (idx == 1) {
									AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
								} else if (idx == 2) {
									AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
								}
							}
						}

						colCount [idx + 1 + tileOffset] = colCount [idx + 1 + tileOffset] - 1;

						if (colCount [idx + 1 + tileOffset] < 0) {
							colCount [idx + 1 + tileOffset] = 0;
						}
					}
				} else {
					// As in GetCollectCount, a colored goal matches only when both goal and block
					// are Rainbow.
					if (collectList [idx].collectObjectType.blockType == HexaObjectDefine.BlockType.Rainbow) {
						if (collectList [idx].collectObjectType.blockType == blockType) {
							if (colCount [idx + 1 + tileOffset] > 0) {
								if (collectList.Count == 1) {
									if (idx == 0) {
										if (tileOffset > 0) {
											AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
										} else {
											AnimateCollect (block, col2_2.GetComponent<RectTransform>(), colT2_2, check2_2, obstacleType, idx);
										}
									}
								} else if (collectList.Count == 2) {
									if (idx == 0) {
										if (tileOffset > 0) {
											AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
										} else {
											AnimateCollect (block, col3_2.GetComponent<RectTransform>(), colT3_2, check3_2, obstacleType, idx);
										}
									} else if (idx == 1) {
										if (tileOffset > 0) {
											AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
										} else {
											AnimateCollect (block, col3_3.GetComponent<RectTransform>(), colT3_3, check3_3, obstacleType, idx);
										}
									}
								} else if (collectList.Count == 3) {
									if (idx == 0) {
										AnimateCollect (block, col4_2.GetComponent<RectTransform>(), colT4_2, check4_2, obstacleType, idx);
									} else if (idx == 1) {
										AnimateCollect (block, col4_3.GetComponent<RectTransform>(), colT4_3, check4_3, obstacleType, idx);
									} else if (idx == 2) {
										AnimateCollect (block, col4_4.GetComponent<RectTransform>(), colT4_4, check4_4, obstacleType, idx);
									}
								}
							}

							colCount [idx + 1 + tileOffset] = colCount [idx + 1 + tileOffset] - 1;
							if (colCount [idx + 1 + tileOffset] < 0) {
								colCount [idx + 1 + tileOffset] = 0;
							}
						}
					}
				}
			}
		}

		// Read again so the caller gets the counter after this hit. For example, 4 before a match
		// returns 3, and 0 stays 0.
		count = colCount [idx + 1 + tileOffset];

		return count;
	}

	/// <summary>
	/// Lowers the pierrot slot's label by one, with the scale pop and collect sound, and shows the
	/// check mark when the label reaches zero. The slot is picked by jackIndex within whichever
	/// layout is active. An empty label, a value not above zero, or an index outside the layout
	/// leaves everything unchanged. Only the label changes; colCount is not touched.
	/// </summary>
	public void ChangeGoalTextForJack () {
		if (Collect_1.activeSelf) {
			// The single-slot layout has only slot 0, so any other jackIndex does nothing here.
			if (jackIndex == 0 && colT1.text != string.Empty) {
				if (int.Parse (colT1.text) > 0) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
					colT1.text = (int.Parse (colT1.text) - 1).ToString ();
					if (int.Parse (colT1.text) == 0) {
						if (check1.activeSelf == false) {
							AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
						}
						check1.SetActive (true);
						colT1.text = string.Empty;
					}
				}
			}
		} else {
			// Layouts are tested in order 1 to 4 as nested else branches, so only the first active
			// one is considered.
			if (Collect_2.activeSelf) {
				if (jackIndex == 0) {
					if (colT2_1.text != string.Empty) {
						if (int.Parse (colT2_1.text) > 0) {
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
								delegate () {
									colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
								}
							);
							colT2_1.text = (int.Parse (colT2_1.text) - 1).ToString ();
							if (int.Parse (colT2_1.text) == 0) {
								if (check2_1.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check2_1.SetActive (true);
								colT2_1.text = string.Empty;
							}
						}
					}
				} else if (jackIndex == 1) {
					if (colT2_2.text != string.Empty) {
						if (int.Parse (colT2_2.text) > 0) {
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							colT2_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
								delegate () {
									colT2_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
								}
							);
							colT2_2.text = (int.Parse (colT2_2.text) - 1).ToString ();
							if (int.Parse (colT2_2.text) == 0) {
								if (check2_2.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check2_2.SetActive (true);
								colT2_2.text = string.Empty;
							}
						}
					}
				}
			} else {
				// In the three-slot layout jackIndex can be 0 to 2; in tile mode Init never gives
				// a goal index 0 here, since a paper slot sits first.
				if (Collect_3.activeSelf) {
					if (jackIndex == 0) {
						if (colT3_1.text != string.Empty) {
							if (int.Parse (colT3_1.text) > 0) {
								AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
								colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
									delegate () {
										colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
									}
								);

								colT3_1.text = (int.Parse (colT3_1.text) - 1).ToString ();
								if (int.Parse (colT3_1.text) == 0) {
									if (check3_1.activeSelf == false) {
										AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
									}
									check3_1.SetActive (true);
									colT3_1.text = string.Empty;
								}
							}
						}
					} else if (jackIndex == 1) {
						if (colT3_2.text != string.Empty) {
							if (int.Parse (colT3_2.text) > 0) {
								AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
								colT3_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
									delegate () {
										colT3_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
									}
								);
								colT3_2.text = (int.Parse (colT3_2.text) - 1).ToString ();
								if (int.Parse (colT3_2.text) == 0) {
									if (check3_2.activeSelf == false) {
										AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
									}
									check3_2.SetActive (true);
									colT3_2.text = string.Empty;
								}
							}
						}
					} else if (jackIndex == 2) {
						if (colT3_3.text != string.Empty) {
							if (int.Parse (colT3_3.text) > 0) {
								AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
								colT3_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
									delegate () {
										colT3_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
									}
								);
								colT3_3.text = (int.Parse (colT3_3.text) - 1).ToString ();
								if (int.Parse (colT3_3.text) == 0) {
									if (check3_3.activeSelf == false) {
										AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
									}
									check3_3.SetActive (true);
									colT3_3.text = string.Empty;
								}
							}
						}
					}
				} else {
					if (Collect_4.activeSelf) {
						if (jackIndex == 0) {
							if (colT4_1.text != string.Empty) {
								if (int.Parse (colT4_1.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_1.text = (int.Parse (colT4_1.text) - 1).ToString ();
									if (int.Parse (colT4_1.text) == 0) {
										if (check4_1.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_1.SetActive (true);
										colT4_1.text = string.Empty;
									}
								}
							}
						} else if (jackIndex == 1) {
							if (colT4_2.text != string.Empty) {
								if (int.Parse (colT4_2.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_2.text = (int.Parse (colT4_2.text) - 1).ToString ();
									if (int.Parse (colT4_2.text) == 0) {
										if (check4_2.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_2.SetActive (true);
										colT4_2.text = string.Empty;
									}
								}
							}
						} else if (jackIndex == 2) {
							if (colT4_3.text != string.Empty) {
								if (int.Parse (colT4_3.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_3.text = (int.Parse (colT4_3.text) - 1).ToString ();
									if (int.Parse (colT4_3.text) == 0) {
										if (check4_3.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_3.SetActive (true);
										colT4_3.text = string.Empty;
									}
								}
							}
						} else if (jackIndex == 3) {
							if (colT4_4.text != string.Empty) {
								if (int.Parse (colT4_4.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_4.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_4.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_4.text = (int.Parse (colT4_4.text) - 1).ToString ();
									if (int.Parse (colT4_4.text) == 0) {
										if (check4_4.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_4.SetActive (true);
										colT4_4.text = string.Empty;
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same label decrement as ChangeGoalTextForJack, aimed at the slot in pocketBallIndex, the
	/// slot whose starting count Init took from pocketBallCount.
	/// </summary>
	public void ChangeGoalTextForPockeBall () {
		if (Collect_1.activeSelf) {
			if (pocketBallIndex == 0 && colT1.text != string.Empty) {
				if (int.Parse (colT1.text) > 0) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
					colT1.text = (int.Parse (colT1.text) - 1).ToString ();
					if (int.Parse (colT1.text) == 0) {
						if (check1.activeSelf == false) {
							AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
						}
						check1.SetActive (true);
						colT1.text = string.Empty;
					}
				}
			}
		} else {
			// The two-slot layout covers pocketBallIndex 0 and 1; an index left from a larger
			// layout matches nothing here.
			if (Collect_2.activeSelf) {
				if (pocketBallIndex == 0) {
					if (colT2_1.text != string.Empty) {
						if (int.Parse (colT2_1.text) > 0) {
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
								delegate () {
									colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
								}
							);
							colT2_1.text = (int.Parse (colT2_1.text) - 1).ToString ();
							if (int.Parse (colT2_1.text) == 0) {
								if (check2_1.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check2_1.SetActive (true);
								colT2_1.text = string.Empty;
							}
						}
					}
				} else if (pocketBallIndex == 1) {
					if (colT2_2.text != string.Empty) {
						if (int.Parse (colT2_2.text) > 0) {
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							colT2_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
								delegate () {
									colT2_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
								}
							);
							colT2_2.text = (int.Parse (colT2_2.text) - 1).ToString ();
							if (int.Parse (colT2_2.text) == 0) {
								if (check2_2.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check2_2.SetActive (true);
								colT2_2.text = string.Empty;
							}
						}
					}
				}
			} else {
				if (Collect_3.activeSelf) {
					if (pocketBallIndex == 0) {
						if (colT3_1.text != string.Empty) {
							if (int.Parse (colT3_1.text) > 0) {
								AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
								colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
									delegate () {
										colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
									}
								);
								colT3_1.text = (int.Parse (colT3_1.text) - 1).ToString ();
								if (int.Parse (colT3_1.text) == 0) {
									if (check3_1.activeSelf == false) {
										AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
									}
									check3_1.SetActive (true);
									colT3_1.text = string.Empty;
								}
							}
						}
					} else if (pocketBallIndex == 1) {
						if (colT3_2.text != string.Empty) {
							if (int.Parse (colT3_2.text) > 0) {
								AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
								colT3_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
									delegate () {
										colT3_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
									}
								);
								colT3_2.text = (int.Parse (colT3_2.text) - 1).ToString ();
								if (int.Parse (colT3_2.text) == 0) {
									if (check3_2.activeSelf == false) {
										AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
									}
									check3_2.SetActive (true);
									colT3_2.text = string.Empty;
								}
							}
						}
					} else if (pocketBallIndex == 2) {
						if (colT3_3.text != string.Empty) {
							if (int.Parse (colT3_3.text) > 0) {
								AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
								colT3_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
									delegate () {
										colT3_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
									}
								);
								colT3_3.text = (int.Parse (colT3_3.text) - 1).ToString ();
								if (int.Parse (colT3_3.text) == 0) {
									if (check3_3.activeSelf == false) {
										AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
									}
									check3_3.SetActive (true);
									colT3_3.text = string.Empty;
								}
							}
						}
					}
				} else {
					if (Collect_4.activeSelf) {
						if (pocketBallIndex == 0) {
							if (colT4_1.text != string.Empty) {
								if (int.Parse (colT4_1.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_1.text = (int.Parse (colT4_1.text) - 1).ToString ();
									if (int.Parse (colT4_1.text) == 0) {
										if (check4_1.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_1.SetActive (true);
										colT4_1.text = string.Empty;
									}
								}
							}
						} else if (pocketBallIndex == 1) {
							if (colT4_2.text != string.Empty) {
								if (int.Parse (colT4_2.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_2.text = (int.Parse (colT4_2.text) - 1).ToString ();
									if (int.Parse (colT4_2.text) == 0) {
										if (check4_2.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_2.SetActive (true);
										colT4_2.text = string.Empty;
									}
								}
							}
						} else if (pocketBallIndex == 2) {
							if (colT4_3.text != string.Empty) {
								if (int.Parse (colT4_3.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_3.text = (int.Parse (colT4_3.text) - 1).ToString ();
									if (int.Parse (colT4_3.text) == 0) {
										if (check4_3.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_3.SetActive (true);
										colT4_3.text = string.Empty;
									}
								}
							}
						} else if (pocketBallIndex == 3) {
							if (colT4_4.text != string.Empty) {
								if (int.Parse (colT4_4.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_4.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_4.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_4.text = (int.Parse (colT4_4.text) - 1).ToString ();
									if (int.Parse (colT4_4.text) == 0) {
										if (check4_4.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_4.SetActive (true);
										colT4_4.text = string.Empty;
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same label decrement again, aimed at the slot in topSpinIndex, which Init set alongside the
	/// top spin destination.
	/// </summary>
	public void ChangeGoalTextForTopSpin () {
		if (Collect_1.activeSelf) {
			if (topSpinIndex == 0 && colT1.text != string.Empty) {
				if (int.Parse (colT1.text) > 0) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
					colT1.text = (int.Parse (colT1.text) - 1).ToString ();
					if (int.Parse (colT1.text) == 0) {
						if (check1.activeSelf == false) {
							AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
						}
						check1.SetActive (true);
						colT1.text = string.Empty;
					}
				}
			}
		} else {
			if (Collect_2.activeSelf) {
				if (topSpinIndex == 0) {
					if (colT2_1.text != string.Empty) {
						if (int.Parse (colT2_1.text) > 0) {
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
								delegate () {
									colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
								}
							);
							colT2_1.text = (int.Parse (colT2_1.text) - 1).ToString ();
							if (int.Parse (colT2_1.text) == 0) {
								if (check2_1.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check2_1.SetActive (true);
								colT2_1.text = string.Empty;
							}
						}
					}
				} else if (topSpinIndex == 1) {
					if (colT2_2.text != string.Empty) {
						if (int.Parse (colT2_2.text) > 0) {
							AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
							colT2_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
								delegate () {
									colT2_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
								}
							);
							colT2_2.text = (int.Parse (colT2_2.text) - 1).ToString ();
							if (int.Parse (colT2_2.text) == 0) {
								if (check2_2.activeSelf == false) {
									AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
								}
								check2_2.SetActive (true);
								colT2_2.text = string.Empty;
							}
						}
					}
				}
			} else {
				// Three-slot layout: topSpinIndex 0 to 2 map to colT3_1 to colT3_3.
				if (Collect_3.activeSelf) {
					if (topSpinIndex == 0) {
						if (colT3_1.text != string.Empty) {
							if (int.Parse (colT3_1.text) > 0) {
								AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
								colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
									delegate () {
										colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
									}
								);
								colT3_1.text = (int.Parse (colT3_1.text) - 1).ToString ();
								if (int.Parse (colT3_1.text) == 0) {
									if (check3_1.activeSelf == false) {
										AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
									}
									check3_1.SetActive (true);
									colT3_1.text = string.Empty;
								}
							}
						}
					} else if (topSpinIndex == 1) {
						if (colT3_2.text != string.Empty) {
							if (int.Parse (colT3_2.text) > 0) {
								AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
								colT3_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
									delegate () {
										colT3_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
									}
								);
								colT3_2.text = (int.Parse (colT3_2.text) - 1).ToString ();
								if (int.Parse (colT3_2.text) == 0) {
									if (check3_2.activeSelf == false) {
										AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
									}
									check3_2.SetActive (true);
									colT3_2.text = string.Empty;
								}
							}
						}
					} else if (topSpinIndex == 2) {
						if (colT3_3.text != string.Empty) {
							if (int.Parse (colT3_3.text) > 0) {
								AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
								colT3_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
									delegate () {
										colT3_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
									}
								);
								colT3_3.text = (int.Parse (colT3_3.text) - 1).ToString ();
								if (int.Parse (colT3_3.text) == 0) {
									if (check3_3.activeSelf == false) {
										AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
									}
									check3_3.SetActive (true);
									colT3_3.text = string.Empty;
								}
							}
						}
					}
				} else {
					if (Collect_4.activeSelf) {
						if (topSpinIndex == 0) {
							if (colT4_1.text != string.Empty) {
								if (int.Parse (colT4_1.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_1.text = (int.Parse (colT4_1.text) - 1).ToString ();
									if (int.Parse (colT4_1.text) == 0) {
										if (check4_1.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_1.SetActive (true);
										colT4_1.text = string.Empty;
									}
								}
							}
						} else if (topSpinIndex == 1) {
							if (colT4_2.text != string.Empty) {
								if (int.Parse (colT4_2.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_2.text = (int.Parse (colT4_2.text) - 1).ToString ();
									if (int.Parse (colT4_2.text) == 0) {
										if (check4_2.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_2.SetActive (true);
										colT4_2.text = string.Empty;
									}
								}
							}
						} else if (topSpinIndex == 2) {
							if (colT4_3.text != string.Empty) {
								if (int.Parse (colT4_3.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_3.text = (int.Parse (colT4_3.text) - 1).ToString ();
									if (int.Parse (colT4_3.text) == 0) {
										if (check4_3.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_3.SetActive (true);
										colT4_3.text = string.Empty;
									}
								}
							}
						} else if (topSpinIndex == 3) {
							if (colT4_4.text != string.Empty) {
								if (int.Parse (colT4_4.text) > 0) {
									AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
									colT4_4.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
										delegate () {
											colT4_4.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
										}
									);
									colT4_4.text = (int.Parse (colT4_4.text) - 1).ToString ();
									if (int.Parse (colT4_4.text) == 0) {
										if (check4_4.activeSelf == false) {
											AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
										}
										check4_4.SetActive (true);
										colT4_4.text = string.Empty;
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Brings slot labels in line with colCount for the active layout. Labels whose number differs
	/// from their counter pop and play the collect sound. Then every label is rewritten from
	/// colCount, and any slot whose counter is zero is blanked and checked. For example, a label of
	/// 3 with colCount[0] at 2 pops and becomes 2. Blank labels are not compared.
	/// </summary>
	public void ChangeGoalText () {
		if (Collect_1.activeSelf) {
			if (colT1.text != string.Empty) {
				// In the single-slot layout the label is rewritten only when it differs, and a
				// blank label stays blank.
				if (int.Parse (colT1.text) != colCount [0]) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
					colT1.text = colCount [0].ToString ();
					if (colCount [0] == 0) {
						if (check1.activeSelf == false) {
							AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
						}
						check1.SetActive (true);
						colT1.text = string.Empty;
					}
				}
			}
		} else if (Collect_2.activeSelf) {
			if (colT2_1.text != string.Empty) {
				if (int.Parse (colT2_1.text) != colCount [0]) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT2_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
				}
			}

			if (colT2_2.text != string.Empty) {
				if (int.Parse (colT2_2.text) != colCount [1]) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT2_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT2_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
				}
			}

			

			// In the multi-slot layouts every label is rewritten, blank or not. A finished slot
			// briefly gets "0" and is blanked again just below; its check mark is already shown,
			// so no sound plays again.
			colT2_1.text = colCount [0].ToString ();
			colT2_2.text = colCount [1].ToString ();

			if (colCount [0] == 0) {
				if (check2_1.activeSelf == false) {
					AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
				}
				check2_1.SetActive (true);
				colT2_1.text = string.Empty;
			}

			if (colCount [1] == 0) {
				if (check2_2.activeSelf == false) {
					AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
				}
				check2_2.SetActive (true);
				colT2_2.text = string.Empty;
			}
		} else if (Collect_3.activeSelf) {
			if (colT3_1.text != string.Empty) {
				if (int.Parse (colT3_1.text) != colCount [0]) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT3_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
				}
			}

			if (colT3_2.text != string.Empty) {
				if (int.Parse (colT3_2.text) != colCount [1]) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT3_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT3_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
				}
			}

			if (colT3_3.text != string.Empty) {
				if (int.Parse (colT3_3.text) != colCount [2]) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT3_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT3_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
				}
			}


			colT3_1.text = colCount [0].ToString ();
			colT3_2.text = colCount [1].ToString ();
			colT3_3.text = colCount [2].ToString ();

			if (colCount [0] == 0) {
				if (check3_1.activeSelf == false) {
					AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
				}
				check3_1.SetActive (true);
				colT3_1.text = string.Empty;
			}

			if (colCount [1] == 0) {
				if (check3_2.activeSelf == false) {
					AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
				}
				check3_2.SetActive (true);
				colT3_2.text = string.Empty;
			}

			if (colCount [2] == 0) {
				if (check3_3.activeSelf == false) {
					AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
				}
				check3_3.SetActive (true);
				colT3_3.text = string.Empty;
			}
		} else if (Collect_4.activeSelf) {
			if (colT4_1.text != string.Empty) {
				if (int.Parse (colT4_1.text) != colCount [0]) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT4_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT4_1.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
				}
			}

			if (colT4_2.text != string.Empty) {
				if (int.Parse (colT4_2.text) != colCount [1]) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT4_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT4_2.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
				}
			}

			if (colT4_3.text != string.Empty) {
				if (int.Parse (colT4_3.text) != colCount [2]) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT4_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT4_3.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
				}
			}

			if (colT4_4.text != string.Empty) {
				if (int.Parse (colT4_4.text) != colCount [3]) {
					AudioManager.PlayEffect (SoundCommon.COLLECT_UI);
					colT4_4.GetComponent<RectTransform> ().DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (
						delegate () {
							colT4_4.GetComponent<RectTransform> ().DOScale (new Vector3 (1f, 1f, 1f), 0.2f);
						}
					);
				}
			}


			colT4_1.text = colCount [0].ToString ();
			colT4_2.text = colCount [1].ToString ();
			colT4_3.text = colCount [2].ToString ();
			colT4_4.text = colCount [3].ToString ();

			if (colCount [0] == 0) {
				if (check4_1.activeSelf == false) {
					AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
				}
				check4_1.SetActive (true);
				colT4_1.text = string.Empty;
			}

			if (colCount [1] == 0) {
				if (check4_2.activeSelf == false) {
					AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
				}
				check4_2.SetActive (true);
				colT4_2.text = string.Empty;
			}

			if (colCount [2] == 0) {
				if (check4_3.activeSelf == false) {
					AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
				}
				check4_3.SetActive (true);
				colT4_3.text = string.Empty;
			}

			if (colCount [3] == 0) {
				if (check4_4.activeSelf == false) {
					AudioManager.PlayEffect (SoundCommon.GOAL_COMPLETE);
				}
				check4_4.SetActive (true);
				colT4_4.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Entry point for a cleared block or obstacle. In collect mode, each slot of the active layout
	/// is offered the hit through GetCollectCount, with the slot number equal to the list index. In
	/// tile mode the paper slots are skipped and only goal entries are offered, through
	/// GetCollectCount_Tile, with tileOffset 1 when two paper slots are present. Other modes ignore
	/// the call.
	/// </summary>
	public void CollectCheck (HexaObjectDefine.BlockType blockType, HexaObjectDefine.ColorType colColor, HexaObjectDefine.ObstacleType obstacleType, HexaObject block) {
		if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_COLLECT) {
			if (Collect_1.activeSelf) {
				GetCollectCount (0, blockType, colColor, obstacleType, block);
			} else if (Collect_2.activeSelf) {
				GetCollectCount (0, blockType, colColor, obstacleType, block);
				GetCollectCount (1, blockType, colColor, obstacleType, block);
			} else if (Collect_3.activeSelf) {
				GetCollectCount (0, blockType, colColor, obstacleType, block);
				GetCollectCount (1, blockType, colColor, obstacleType, block);
				GetCollectCount (2, blockType, colColor, obstacleType, block);
			} else if (Collect_4.activeSelf) {
				GetCollectCount (0, blockType, colColor, obstacleType, block);
				GetCollectCount (1, blockType, colColor, obstacleType, block);
				GetCollectCount (2, blockType, colColor, obstacleType, block);
				GetCollectCount (3, blockType, colColor, obstacleType, block);
			}
		}

		if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_TILE) {
			// The single-slot tile layout holds only paper, so there is no goal entry to offer.
			if (Collect_1.activeSelf) {

			} else if (Collect_2.activeSelf) {
				// With both paper kinds, both slots of the two-slot layout hold paper and no entry
				// is shown. With one kind, slot 2 holds entry 0.
				if(whitePaperCount > 0 && colorPaperCount > 0){
				}else{
					GetCollectCount_Tile (0, blockType, colColor, obstacleType, block);
				}
			} else if (Collect_3.activeSelf) {
				// With both paper kinds, entry 0 is the third slot, which tileOffset 1 turns into
				// colCount[2].
				if(whitePaperCount > 0 && colorPaperCount > 0){
					GetCollectCount_Tile (0, blockType, colColor, obstacleType, block, 1);
				}else{
					GetCollectCount_Tile (0, blockType, colColor, obstacleType, block);
					GetCollectCount_Tile (1, blockType, colColor, obstacleType, block);
				}
			} else if (Collect_4.activeSelf) {
				// With both paper kinds, the two entries are slots 3 and 4. Otherwise, a single
				// paper slot is followed by three entries.
				if(whitePaperCount > 0 && colorPaperCount > 0){
					GetCollectCount_Tile (0, blockType, colColor, obstacleType, block, 1);
					GetCollectCount_Tile (1, blockType, colColor, obstacleType, block, 1);
				}else{
					GetCollectCount_Tile (0, blockType, colColor, obstacleType, block);
					GetCollectCount_Tile (1, blockType, colColor, obstacleType, block);
					GetCollectCount_Tile (2, blockType, colColor, obstacleType, block);
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Reports whether the level's goals are met. Score mode compares the current score with
	/// star_point_1. Collect, tile and pogo modes need all four colCount entries at zero. A met
	/// goal still fails when the score is below star_point_1, unless GameGlobalData.isTreauseLevel
	/// is set, and that failure raises scoringUnsatifiedCount. Any other mode returns false.
	/// </summary>
	public bool isMissionSuccess () {
		bool isSuccess = false;

		if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_SCORE) {
			if (Singleton<ScoreManager>.Instance.currentScore >= GameGlobalData.star_point_1) {
				isSuccess = true;
			}
		} else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_COLLECT) {
			bool allCollected = true;

			// The loop walks all four entries, including slots the layout does not show.
			for (int i = 0; i < this.colCount.Length; i++) {
				if (colCount [i] != 0) {
					allCollected = false;
				}
			}

			isSuccess = allCollected;
		} else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_TILE) {
			bool allCollected = true;

			for (int i = 0; i < this.colCount.Length; i++) {
				if (colCount [i] != 0) {
					allCollected = false;
				}
			}

			isSuccess = allCollected;
		} else if (GameGlobalData.GAME_MODE == GameGlobalData.GAME_POGOSTIC) {
			bool allCollected = true;

			for (int i = 0; i < this.colCount.Length; i++) {
				if (colCount [i] != 0) {
					allCollected = false;
				}
			}

			isSuccess = allCollected;
		}

		// For example, in collect mode with every counter at zero, a score of 3000 against a
		// star_point_1 of 5000 returns false unless the level is a treasure level.
		if (isSuccess) {
			if (Singleton<ScoreManager>.Instance.currentScore < GameGlobalData.star_point_1 && !GameGlobalData.isTreauseLevel) {
				isSuccess = false;
				scoringUnsatifiedCount++;
			}
		}

		return isSuccess;
	}

	/// <summary>
	/// Marks the single pogo slot done: blank label, counter at 0, check mark shown. It does not
	/// check the game mode or the active layout, and it plays no sound.
	/// </summary>
	public void CheckPogoMode() {
		colT1.text = string.Empty;
		colCount [0] = 0;
		check1.SetActive (true);
	}

	/// <summary>
	/// Total number of objects the level asks for. The list's collectCount values are summed, and a
	/// null list adds nothing. Tile mode adds the paper totals Init stored, collect mode uses the
	/// sum alone, pogo mode asks GameManager for its tile count, and other modes return 0. For
	/// example, tile mode with 6 plain, 4 colored and entries of 10 and 5 gives 25.
	/// </summary>
	public int GetRequiredObjectCount(int _gameMode, List<CollectObject> _collectLists) {
		int count = 0;

		if (_collectLists != null) {
			int n = _collectLists.Count;
			for (int i = 0; i < n; i++) {
				// If this is the same list passed to Init, pocket ball entries already hold
				// pocketBallCount rather than the level value.
				count += _collectLists [i].collectCount;
			}
		}

		if (_gameMode == GameGlobalData.GAME_TILE) {
			return (whitePaperCount + colorPaperCount + count);
		} else if (_gameMode == GameGlobalData.GAME_COLLECT) {
			return count;
		} else if (_gameMode == GameGlobalData.GAME_POGOSTIC) {
			return Singleton<GameManager>.Instance.pogoTileCount;
		}

		return 0;
	}

	/// <summary>
	/// Objects still to collect: the sum of all four colCount entries in tile and collect modes, or
	/// pogo tiles minus pogo moves from GameManager. Other modes return 0.
	/// </summary>
	public int GetLeftObjectCount(int _gameMode) {
		if (_gameMode == GameGlobalData.GAME_TILE || _gameMode == GameGlobalData.GAME_COLLECT) {
			int count = 0;

			int n = colCount.Length;
			for (int i = 0; i < n; i++) {
				count += colCount [i];
			}

			return count;
		} else if (_gameMode == GameGlobalData.GAME_POGOSTIC) {
			return (Singleton<GameManager>.Instance.pogoTileCount - Singleton<GameManager>.Instance.pogoMoveCount);
		}

		return 0;
	}

	/// <summary>
	/// The cast truncates toward zero, so 66.67 becomes 66.
	/// </summary>
	public int GetProgressRatioPercentile(int _gameMode, List<CollectObject> _collectLists) {
		return ((int) GetProgressRatioFloat(_gameMode, _collectLists));
	}

	/// <summary>
	/// Percentage of required objects already collected, from the two counts above. For example, 25
	/// required and 10 left gives 15 done, and 100 × 15 / 25 = 60. A zero total returns 0 instead
	/// of dividing. The arithmetic is done in float, so 1 of 3 gives 33.33 rather than 33.
	/// </summary>
	public float GetProgressRatioFloat(int _gameMode, List<CollectObject> _collectLists) {
		int leftCount = GetLeftObjectCount(_gameMode);
		int totalCount = GetRequiredObjectCount (_gameMode, _collectLists);
		int actualCount = totalCount - leftCount;

		if (totalCount > 0) {
			return ((float) 100 * actualCount / totalCount);
		}

		return 0;
	}
}
