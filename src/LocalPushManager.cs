/*
 * Schedules, cancels and reports clicks on the game's local notifications through the
 * UTNotifications manager, keyed by the integer push-type constants below. Start initializes the
 * manager and hooks the click handler, and only after that does isInitialized let scheduling and
 * cancelling run. When the app loses focus or quits, pending notifications are cancelled and a
 * fixed set of return reminders is scheduled again, and regaining focus cancels them. Each
 * notification's text comes from LocaleManager when a localized string exists, with built-in
 * English otherwise. Losing focus in the lobby or in-game scene also makes NetworkManager save its
 * data.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using System.Collections.Generic;
using JsonFx.Json;
using System;

public class LocalPushManager : Singleton<LocalPushManager>
{
	/// <summary>
	/// Each id is passed as the notification id when scheduling, so a clicked notification hands
	/// the same number back to SendLocalPushAppEvent.
	/// </summary>
	const int FullLife = 1;
	const int AppExitAfter24H = 2;
	const int AppExitAfter48H = 3;
	/// <summary>
	/// Despite the name, this type is scheduled 259200 seconds (72 hours) out and maps to
	/// RETENTION_72HOUR.
	/// </summary>
	const int AppExitAfter96H = 4;
	const int OneLife = 5;
	/// <summary>
	/// Test has no case in SendLocalPushAppEvent, so a click on it is reported as "Unknown".
	/// </summary>
	const int Test = 6;
	const int FirstLaunchAfter4H = 7;
	const int MissGetQuestReward = 8;
	const int StartLeague = 9;
	const int EndLeagueBefore2Hours = 10;
	const int EndLeague = 11;
	const int VIP_AppExitAfter48H = 12;
	const int FreeGachaForget = 13;
	const int FreeGachaRechargeComplete = 14;
	
	float startedTime;
	/// <summary>
	/// Set from Time.realtimeSinceStartup on focus loss; until the first focus loss it stays 0, so
	/// the first focus gain measures from app start.
	/// </summary>
	float pausedTime;
	float resumedTime;
	
	/// <summary>
	/// Guards ShowLocalNotification and AllCancelNoti; until it is true both return without
	/// touching UTNotifications.
	/// </summary>
	public bool isInitialized = false;
	
	protected LocalPushManager()
	{
	}
	
	void Start()
	{
		Initialize();
	}
	
// 플랫폼별 로컬 푸쉬 클래스 초기화
	public void Initialize()
	{
		InitAOS();
		// The flag is set only after InitAOS returns, so an exception there leaves scheduling and
		// cancelling disabled.
		isInitialized = true;
	}
	
	void InitAOS()
	{
		UTNotifications.Manager.Instance.OnNotificationClicked += OnNotificationClicked;
		UTNotifications.Manager.Instance.Initialize(true, 0, false);
	}
	
	
	void OnNotificationClicked(UTNotifications.ReceivedNotification notification)
	{
		Debug.LogFormat("[TP PUSH] LocalClick Title {0}  Text {1}  id {2}  userData{3}", notification.title, notification.text, notification.id, notification.userData);
		// The id is the pushType given at scheduling time, which lets the switch name the push.
		SendLocalPushAppEvent( notification.id, notification.text );
	}
	
	void SendLocalPushAppEvent( int id, string msg )
	{
		Dictionary<string, object> eventValue = new Dictionary<string, object>();
		string pushid = string.Empty;
		// Example: id 3 gives "RETENTION_48HOUR"; id 6 or any value outside the listed cases gives
		// "Unknown".
		switch( id )
		{
		case FullLife:					pushid = "LIFE_LEFT_FULL"; break;
		case AppExitAfter24H:			pushid = "RETENTION_24HOUR"; break;
		case AppExitAfter48H:			pushid = "RETENTION_48HOUR"; break;
		case AppExitAfter96H:			pushid = "RETENTION_72HOUR"; break;
		case OneLife:					pushid = "LIFE_LEFT_1"; break;
		case FirstLaunchAfter4H:		pushid = "FirstLaunchAfter4H"; break;
		case MissGetQuestReward:		pushid = "QUEST_BEFORE_REWARD"; break;
		case StartLeague:				pushid = "LEAGUE_START"; break;
		case EndLeagueBefore2Hours:		pushid = "LEAGUE_BEFORE_END"; break;
		case EndLeague:					pushid = "LEAGUE_END"; break;
		case VIP_AppExitAfter48H:		pushid = "VIP_48HOUR"; break;
		case FreeGachaForget:			pushid = "FORGET_GACHA"; break;
		case FreeGachaRechargeComplete:	pushid = "CHARGE_GACHA"; break;
		default:						pushid = "Unknown"; break;
		}
		
		eventValue["PUSH_ID"] = pushid;
		eventValue["PUSH_MESSAGE"] = msg;
	}
	
	void OnApplicationFocus(bool focusStatus)
	{
		// On focus loss the pending set is cleared before rescheduling, so only one set of
		// reminders counts from this moment.
		if(!focusStatus)
		{
			pausedTime = Time.realtimeSinceStartup;
			
			AllCancelNoti();
			SetLocalNoti();
			
			// Saving needs both the manager and its userInfo, since SaveTextFileFromJsonData reads
			// userInfo.myItemList.
			if (Singleton<NetworkManager>.Instance != null && Singleton<NetworkManager>.Instance.userInfo != null)
			{
				if(GameGlobalData.CURRENT_SCENE == GameGlobalData.INGAME_SCENE || GameGlobalData.CURRENT_SCENE == GameGlobalData.LOBBY_SCENE)
					Singleton<NetworkManager>.Instance.SaveTextFileFromJsonData();
			}
		}
		else
		{
			resumedTime = Time.realtimeSinceStartup;
			// 21600 seconds is 6 hours; paused at 100 and resumed at 22000 gives 21900, which
			// clears the coin sale flag in the lobby or in-game scene.
			if(resumedTime - pausedTime > 21600f)
			{
				if(GameGlobalData.CURRENT_SCENE == GameGlobalData.LOBBY_SCENE || GameGlobalData.CURRENT_SCENE == GameGlobalData.INGAME_SCENE)
					GameGlobalData.isShowCoinSaleInfo = false;
			}
			
			// Resuming cancels everything, so reminders scheduled on focus loss do not fire while
			// the player is in the game.
			AllCancelNoti();
		}
	}
	
	void OnApplicationQuit()
	{
		// Same cancel-then-schedule step as focus loss, so the set scheduled here replaces any set
		// left from an earlier focus loss.
		AllCancelNoti ();
		SetLocalNoti();
	}
	
	void SetLocalNoti()
	{
		// Delays are in seconds: 14400 is 4 hours, GameConstant.ONE_DAY, 172800 is 48 hours and
		// 259200 is 72 hours; none of them repeat.
		ShowLocalNotification(FirstLaunchAfter4H, 14400);
		ShowLocalNotification(AppExitAfter24H, GameConstant.ONE_DAY);
		ShowLocalNotification(AppExitAfter48H, 172800);
		ShowLocalNotification(AppExitAfter96H, 259200);
		if ( GameGlobalData.localpush4HourFlag && Singleton<LocalDataManager>.Instance != null )
		{
		}
	}
	
	/// <summary>
	/// second is the delay in seconds and, with isRepeat, also the interval; (OneLife, 1800, true)
	/// fires after 30 minutes and then every 30 minutes.
	/// </summary>
	public void ShowLocalNotification(int pushType, int second, bool isRepeat = false)
	{
		if (!isInitialized)
			return;
		
		TimeSpan timeSpanSecond = new TimeSpan(0,0,second);
		
		// Default title; only Test and the two free gacha types replace it.
		string title = "Toy Pop";
		string text = string.Empty;
		
		switch(pushType)
		{
		case OneLife:
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				// GetStringLocalPush serves as an existence check: an empty result selects the
				// English text, otherwise the string is fetched again with GetStr and its
				// placeholders filled with hearts.
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_Local_Life_One") == string.Empty)
					text = "You just got one life! Let's hurry back and play!";
				else
					text = string.Format(Singleton<LocaleManager>.Instance.GetStr("Push_Description_Local_Life_One") , "❤","❤");
			}
			else 
				text = "You just got one life! Let's hurry back and play!";
		}
			break;
			
		case FirstLaunchAfter4H:
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_Local_End_4Hour") == string.Empty)
					text = "Need some fun? :D Let's go Toy Party!";
				else
					text = string.Format(Singleton<LocaleManager>.Instance.GetStr("Push_Description_Local_End_4Hour") , "❤","❤");
			}
			else
				text = "Need some fun? :D Let's go Toy Party!";
		}
			break;
			
		case AppExitAfter24H:
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_Local_End_24Hour") == string.Empty)
					text = "Teddy and Bunny are waiting for you! Hurry back and play with them!\uFE0F";
				else
					text = string.Format(Singleton<LocaleManager>.Instance.GetStr("Push_Description_Local_End_24Hour") , "❤","❤");
			}
			else
				text = "Teddy and Bunny are waiting for you! Hurry back and play with them!\uFE0F";
		}
			break;
			
		case AppExitAfter48H:
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_Local_End_48Hour") == string.Empty)
					text = "Bunny can't remember the last time he saw you! Hurry back and play with him!";
				else
					text = string.Format(Singleton<LocaleManager>.Instance.GetStr("Push_Description_Local_End_48Hour") , "❤","❤");
			}
			else
				text = "Bunny can't remember the last time he saw you! Hurry back and play with him!";
		}
			break;
		
			
		case AppExitAfter96H:
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_Local_End_72Hour") == string.Empty)
					text = "Teddy misses you! Hurry back and play with him!";
				else
					text = string.Format(Singleton<LocaleManager>.Instance.GetStr("Push_Description_Local_End_72Hour") , "❤","❤");
			}
			else
				text = "Teddy misses you! Hurry back and play with him!";
		}
			break;
			
			
		case FullLife:
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_Local_Life_Full") == string.Empty)
					text = "You've got a full life! It's time to start the Toy Party!\uFE0F";
				else
					text = string.Format(Singleton<LocaleManager>.Instance.GetStr("Push_Description_Local_Life_Full") , "❤❤❤❤❤");
			}
			else
				text = "You've got a full life! It's time to start the Toy Party!\uFE0F";
		}
			break;
		
		case Test:
			title = "테스터 !!!!❤❤❤✨";
			text = "오레오 제가 안먹었어!!❤❤✨";
			break;
		
		case MissGetQuestReward:
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_Local_Quest_Reward") == string.Empty)
					text = "You forgot to get your Quest Reward! Come claim it now!";
				else
					text = string.Format(Singleton<LocaleManager>.Instance.GetStr("Push_Description_Local_Quest_Reward") , "❤");
			}
			else
				text = "You forgot to get your Quest Reward! Come claim it now!";
		}
			break;
			
			
		case StartLeague:
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				// League texts are used as fetched, without string.Format.
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_League_Started") == string.Empty)
					text = "Contest started! Participate in the Medal Collection Contest!";
				else
					text = Singleton<LocaleManager>.Instance.GetStr("Push_Description_League_Started");
			}
			else
				text = "Contest started! Participate in the Medal Collection Contest!";
		}
			break;
			
		case EndLeagueBefore2Hours:
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_League_Inducement") == string.Empty)
					text = "Contest ends soon! Come collect more medals!";
				else
					text = Singleton<LocaleManager>.Instance.GetStr("Push_Description_League_Inducement");
			}
			else
				text = "Contest ends soon! Come collect more medals!";
		}
			break;
			
		case EndLeague:
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_League_Ended") == string.Empty)
					text = "Contest ended! Check your rankings and rewards!";
				else
					text = Singleton<LocaleManager>.Instance.GetStr("Push_Description_League_Ended");
			}
			else
				text = "Contest ended! Check your rankings and rewards!";
		}
			break;
			
		case VIP_AppExitAfter48H:
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				// The int overload excludes the upper bound, so one of five variants, 1 to 5, is
				// picked.
				int randomVIP48hourIndex = UnityEngine.Random.Range(1,6);
				string str = string.Empty;
				string localeKey = string.Empty;
				// A non-empty first name selects the Facebook key, whose text gets the name in
				// place of {0}; otherwise the Guest key text is used as is.
				if(!string.IsNullOrEmpty(Singleton<NetworkManager>.Instance.userInfo.fname))
				{
					localeKey = string.Format("Push_Description_VIP_Local_Facebook_{0}",randomVIP48hourIndex);
					str = Singleton<LocaleManager>.Instance.GetStringLocalPush(localeKey);
					if (string.IsNullOrEmpty(str))
					{
						text = "Joyce is throwing a tantrum because she misses you! Could you come play?";
						// This break leaves the switch with the English text set and the default
						// title kept.
						break;
					}
					str = Singleton<LocaleManager>.Instance.GetStr(localeKey);
					text = string.Format(str, Singleton<NetworkManager>.Instance.userInfo.fname);
				}
				else
				{
					localeKey = string.Format("Push_Description_VIP_Local_Guest_{0}",randomVIP48hourIndex);
					str = Singleton<LocaleManager>.Instance.GetStringLocalPush(localeKey);
					if (string.IsNullOrEmpty(str))
					{
						text = "Joyce is throwing a tantrum because she misses you! Could you come play?";
						break;
					}
					text = Singleton<LocaleManager>.Instance.GetStr(localeKey);
				}
			}
			else
				text = "Joyce is throwing a tantrum because she misses you! Could you come play?";
		}
			break;
		case FreeGachaForget :
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				// Text and title are looked up separately, so either can fall back to English
				// while the other is localized.
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_Free_Gacha_Forget") == string.Empty)
					text = "Contest ended! Check your rankings and rewards!";
				else
					text = Singleton<LocaleManager>.Instance.GetStr("Push_Description_Free_Gacha_Forget");
				
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Title_Free_Gacha_Forget") == string.Empty)
					title = "Contest ended! Check your rankings and rewards!";
				else
					title = Singleton<LocaleManager>.Instance.GetStr("Push_Title_Free_Gacha_Forget");
						
			}
			else
			{
				text = "Contest ended! Check your rankings and rewards!";
				title = "Contest ended! Check your rankings and rewards!";
			}
		}
		break;
		
		case FreeGachaRechargeComplete :
		{
			if(Singleton<LocaleManager>.Instance != null)
			{
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Description_Free_Gacha_Recharge_Complete") == string.Empty)
					text = "Contest ended! Check your rankings and rewards!";
				else
					text = Singleton<LocaleManager>.Instance.GetStr("Push_Description_Free_Gacha_Recharge_Complete");
				
				if(Singleton<LocaleManager>.Instance.GetStringLocalPush("Push_Title_Free_Gacha_Recharge_Complete") == string.Empty)
					title = "Contest ended! Check your rankings and rewards!";
				else
					title = Singleton<LocaleManager>.Instance.GetStr("Push_Title_Free_Gacha_Recharge_Complete");
			}
			else
			{
				text = "Contest ended! Check your rankings and rewards!";
				title = "Contest ended! Check your rankings and rewards!";
			}
		}
			break;
		}
		
		// Text stays empty for any pushType with no case, such as 0 or 15, and then nothing is
		// scheduled.
		if(string.IsNullOrEmpty(text))
			return;
		
		// pushType goes in as the notification id, which OnNotificationClicked later receives as
		// notification.id.
		if(isRepeat)
			UTNotifications.Manager.Instance.ScheduleNotificationRepeating(second, second, title, text, pushType);
		else	
			UTNotifications.Manager.Instance.ScheduleNotification(second, title, text, pushType);
	}
	
	
	void AllCancelNoti()
	{
		// A focus change before Start runs therefore neither cancels nor schedules anything, since
		// ShowLocalNotification has the same guard.
		if (!isInitialized)
		{
			Debug.Log("AllCancelNoti in not initialized");
			return;
		}
		
		UTNotifications.Manager.Instance.CancelAllNotifications ();
	}
}
