/*
 * Sends game commands to the server as JSON over HTTP POST and applies the replies to shared
 * singletons. Each command is a nested RequestBase subclass with its request parameters, its
 * response type and a static handler. A send_ method fills a request, and Send wraps it in an
 * observable. That observable serializes the request, posts it through SendMessage with retries,
 * parses the reply with FromJson, calls the handler on success and then emits an error code.
 * check_version_auth_option bundles three commands into one post and starts timer-driven retries
 * when auth or options fail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using BestHTTP;
using UniRx;
using JsonFx.Json;

public class ServerProxy
{
	bool temp;
	/// <summary>
	/// Incremented on every retry of any request sent by this proxy and not reset here; it appears
	/// only in log lines and in the count passed to OnSuccess.
	/// </summary>
	int retryCount;
	/// <summary>
	/// Turns on the Debug logging in SendMessage; appevent and appevent_server commands are not
	/// logged even when it is true.
	/// </summary>
	bool bShowLog = false;
	/// <summary>
	/// Command name taken from the last message given to SendMessage, used in logs and passed to
	/// OnSuccess.
	/// </summary>
	string cmd = string.Empty;

	public ServerProxy()
	{
	}

	/// <summary>
	/// Base for one command: cmd and id are serialized by JsonUtility together with the subclass's
	/// public fields, and RESPONSE is the type the reply is parsed into.
	/// </summary>
	public class RequestBase<RESPONSE> where RESPONSE : ResponseBase
	{
		public string cmd;
		public int id;

		public RequestBase()
		{
		}

		public virtual string ToJson()
		{
			return JsonUtility.ToJson(this);
		}
		/// <summary>
		/// Parses through implFromJson and looks only at the first element. A null array gives
		/// EMPTY_RESPONSE, and a first element with success false gives RESULT_FAILED. Both cases
		/// leave response null.
		/// </summary>
		public virtual NETWORK_ERROR_CODE FromJson(string rawJson, out RESPONSE response)
		{
			RESPONSE[] responses = implFromJson(rawJson);

			if (responses == null)
			{
				response = null;
				return NETWORK_ERROR_CODE.EMPTY_RESPONSE;
			}

			if (responses[0].success == false)
			{
				response = null;
				return NETWORK_ERROR_CODE.RESULT_FAILED;
			}

			response = responses[0];
			return NETWORK_ERROR_CODE.SUCCESS;
		}

		/// <summary>
		/// Subclasses override this to parse the reply into an array; the base returns null, which
		/// FromJson reports as EMPTY_RESPONSE.
		/// </summary>
		public virtual RESPONSE[] implFromJson(string rawJson)
		{
			return null;
		}
	}

	/// <summary>
	/// Fields every reply carries; success decides whether FromJson and the handlers accept it.
	/// </summary>
	[Serializable]
	public class ResponseBase
	{
		public bool success;
		public int id;

		public ResponseBase()
		{
		}
	}

	[Serializable]
	public class game_level_rank : RequestBase<game_level_rank.Response>
	{
		public reqParam @params = new game_level_rank.reqParam();

		public game_level_rank(ServerProxy proxy) : base()
		{
		}

		public override Response[] implFromJson(string rawJson)
		{
			return JsonHelper.FromJson<Response>(rawJson);
		}

		/// <summary>
		/// The gid is one-based, so a reply for level 5 writes into levelInfoList[4], and
		/// subscribers of onRankingUpdated then receive 5. A failed reply changes nothing.
		/// </summary>
		public static void ResponeHandler(Response response)
		{
			if (response.success)
			{
				// Kept on the level, where the level-end trophy check reads it.
				Singleton<NetworkManager>.Instance.levelInfoList[response.gid - 1].ranking = response.result.ranking;
				GameGlobalData.onRankingUpdated.OnNext(response.gid);
			}
		}

		[Serializable]
		public class reqParam
		{
			public string ca_uid;
			public int gid;
			public string access_token;

			public reqParam()
			{}
		}

		[Serializable]
		public class Response : ResponseBase
		{
			public RankingResult result;

			public int gid;

			public Response() : base()
			{}
		}

		[Serializable]
		public class RankingResult
		{
			public List<GameRank_Json> ranking;

			public RankingResult()
			{}
		}
	}

	[Serializable]
	public class check_version : RequestBase<check_version.Response>
	{
		public reqParam @params = new check_version.reqParam();

		public check_version(ServerProxy proxy) : base()
		{
		}

		/// <summary>
		/// On success, replaces NetworkManager.forceUpdate with a new object built from the result
		/// and passes lang to LocaleManager. Only after that does it set
		/// InitialVersionCheckSuccessed. A failed reply leaves all of them untouched.
		/// </summary>
		public static void ResponeHandler(Response response)
		{
			if (response.success)
			{
				Singleton<NetworkManager>.Instance.forceUpdate = new ForceUpdate();
				Singleton<NetworkManager>.Instance.forceUpdate.version = response.result.version;
				Singleton<NetworkManager>.Instance.forceUpdate.force = response.result.force_update;

				// Null or empty title, message and link are stored as string.Empty, so readers
				// never see null in these fields.
				Singleton<NetworkManager>.Instance.forceUpdate.title = !string.IsNullOrEmpty(response.result.title) ? response.result.title : string.Empty;
				Singleton<NetworkManager>.Instance.forceUpdate.message = !string.IsNullOrEmpty(response.result.message) ? response.result.message : string.Empty;
				Singleton<NetworkManager>.Instance.forceUpdate.link = !string.IsNullOrEmpty(response.result.link) ? response.result.link : string.Empty;

				//Versioning DownLoad
				Singleton<LocaleManager>.Instance.Initialize_v2(response.lang);

				Singleton<NetworkManager>.Instance.InitialVersionCheckSuccessed = true;
			}
		}

		public override Response[] implFromJson(string rawJson)
		{
			return JsonHelper.FromJson<Response>(rawJson);
		}

		[Serializable]
		public class reqParam
		{
			public string device;
			public string version;
			
			public string locale;
			
			public reqParam()
			{}
		}

		[Serializable]
		public class Response : ResponseBase
		{
			public VersionResult result;

			//Versioning DownLoad
			public LocaleManager.LocaleVersions lang;

			public Response() : base()
			{}
		}

		[Serializable]
		public class VersionResult
		{
			public string seq;
			public string device;
			public int version;
			public int force_update;
			
			public string title;
			public string message;
			public string link;
			//Versioning DownLoad
			public int lang_ko_ver;
			public int lang_ja_ver;
			public int lang_en_ver;
			public int lang_fr_ver;
			public int lang_zh_ver;
			public int lang_it_ver;
			public int lang_es_ver;
			public int lang_de_ver;
			public int lang_ru_ver;
			public int lang_pt_ver;
			public int lang_nl_ver;
			
			public VersionResult()
			{}
		}
	}
	public class check_auth : RequestBase<check_auth.Response>
	{
		/// <summary>
		/// State for the background auth retry loop: the flag marks a running loop, canceler holds
		/// the latest timer subscription, and startTime is when the loop began.
		/// </summary>
		public static bool isRunInBackground = false;
		public static IDisposable canceler;
		public static float startTime;
		
		public reqParam @params = new check_auth.reqParam();
		public check_auth(ServerProxy proxy) : base()
		{
		}
		public override Response[] implFromJson(string rawJson)
		{
			return JsonHelper.FromJson<Response>(rawJson);
		}
		public static void ResponeHandler(Response response)
		{
			if(response.success)
			{
				// SetCAUID runs before checkAuthFinished is set and authFinishNotification fires,
				// so subscribers react after both.
				GameGlobalData.SetCAUID(response.result.ca_uid);

				Singleton<NetworkManager>.Instance.checkAuthFinished = true;
				Singleton<NetworkManager>.Instance.authFinishNotification.OnNext(UniRx.Unit.Default);
			}
		}
		/// <summary>
		/// Waits NET_RETRY_INTERVAL seconds and sends check_auth; any result code other than
		/// SUCCESS schedules the next try by calling itself again. Send emits NETWORK_NOT_REACHABLE
		/// before erroring, so a failed send still reaches the retry branch, and the error itself
		/// is ignored.
		/// </summary>
		public static void RunInBackGround()
		{
			// startTime is set only when a loop starts, so later retries keep the first timestamp.
			if(isRunInBackground == false)
				startTime = Time.realtimeSinceStartup; 
			
			isRunInBackground = true;
			canceler = Observable.Timer(TimeSpan.FromSeconds(GameGlobalData.NET_RETRY_INTERVAL))
				.Subscribe(val => {
					Singleton<NetworkManager>.Instance.proxy.send_check_auth().Subscribe(resultCode => {
						if(resultCode != NETWORK_ERROR_CODE.SUCCESS)
						{
							RunInBackGround();
						}
						else
						{
							isRunInBackground = false;
							float elapsed = Time.realtimeSinceStartup - startTime;
						}
					}, e => {});
				});
		}

		[Serializable]
		public class reqParam
		{
			public string locale;
			public string ad_id;
			public string ca_uid = string.Empty;
			public string access_token = string.Empty;
			public string device_id = string.Empty;
			/// <summary>
			/// Reads the device ID, the system language code and NetworkManager.AdvertisingID when
			/// the object is built, so these must be ready before any check_auth request is
			/// created.
			/// </summary>
			public reqParam()
			{
				device_id = SystemInfo.deviceUniqueIdentifier;
				locale = Singleton<LocaleManager>.Instance.GetSystemLanguageCode ().ToString ();
				ad_id = Singleton<NetworkManager>.Instance.AdvertisingID;
			}
		}

		[Serializable]
		public class Response : ResponseBase
		{
			public bool valid;
			public string user_group;
			public AuthResult result;

			public Response() : base()
			{}
		}

		[Serializable]
		public class AuthResult
		{
			public string exist;
			public string ca_uid;
			public AuthResult()
			{}
		}

	}

	public class check_game_options : RequestBase<check_game_options.Response>
	{
		public reqParam @params = new check_game_options.reqParam();

		public check_game_options(ServerProxy proxy) : base()
		{
		}

		/// <summary>
		/// On each successful reply, clears OptionList, refills it from optionList and keeps the
		/// list itself in gameOptionList.
		/// </summary>
		public static void ResponeHandler(Response response)
		{
			if(response.success)
			{
				Singleton<NetworkManager>.Instance.OptionList.Clear();

				foreach(GameOptionInfo_List info in response.result.optionList)
				{
					Singleton<NetworkManager>.Instance.OptionList.Add(info.option_id,info.option_value);
				}
				// The game reads the options from gameOptionList.
				Singleton<NetworkManager>.Instance.gameOptionList = response.result.optionList;
			}
		}

		public override Response[] implFromJson(string rawJson)
		{
			return JsonHelper.FromJson<Response>(rawJson);
		}
		/// <summary>
		/// Same loop as check_auth.RunInBackGround but with no flag, start time or timer handle; it
		/// repeats every NET_RETRY_INTERVAL seconds until a send returns SUCCESS.
		/// </summary>
		public static void RunInBackGround()
		{
			Observable.Timer(TimeSpan.FromSeconds(GameGlobalData.NET_RETRY_INTERVAL))
			.Subscribe(val => {
				Singleton<NetworkManager>.Instance.proxy.send_check_game_options().Subscribe(resultCode => {
					if(resultCode != NETWORK_ERROR_CODE.SUCCESS)
					{
						RunInBackGround();
					}
				}, e => {});
			});
		}

		[Serializable]
		public class reqParam
		{
			public reqParam()
			{}
		}

		[Serializable]
		public class Response : ResponseBase
		{
			public responseResult result;

			public Response() : base()
			{}
		}
		[Serializable]
		public class responseResult
		{
			public List<GameOptionInfo_List> optionList;
			public responseResult() : base()
			{}
		}
	}

	public class check_version_auth_option : RequestBase<check_version_auth_option.Response>
	{
		/// <summary>
		/// Parameter objects for the three bundled commands; ToJson places each under its command's
		/// params key.
		/// </summary>
		public check_version.reqParam paramsVersion = new check_version.reqParam();
		public check_auth.reqParam paramAuth = new check_auth.reqParam();
		public check_game_options.reqParam paramOption = new check_game_options.reqParam();

		public reqParam param = new reqParam();

		public check_version_auth_option(ServerProxy proxy) : base()
		{
		}

		/// <summary>
		/// Builds a JSON array of three command objects with ids 0, 1 and 2, in the order version,
		/// auth, options, which FromJson relies on. Each call appends to param.list, so a second
		/// call on the same object leaves six entries.
		/// </summary>
		public override string ToJson()
		{
			Dictionary<string, object> newDic = new Dictionary<string, object>();
			
			newDic.Add("cmd", "check_version");
			newDic.Add("id", 0);
			newDic.Add("params", paramsVersion);
			
			param.list.Add(newDic);
			
			Dictionary<string, object> newDic2 = new Dictionary<string, object>();
			newDic2.Add("cmd", "check_auth");
			newDic2.Add("id", 1);
			newDic2.Add("params", paramAuth);
			
			param.list.Add(newDic2);
			
			Dictionary<string, object> newDic3 = new Dictionary<string, object>();
			newDic3.Add("cmd", "check_game_options");
			newDic3.Add("id", 2);
			newDic3.Add("params", paramOption);
			
			param.list.Add(newDic3);
			
			return JsonWriter.Serialize(param.list);
		}
		/// <summary>
		/// Accepts only a top-level array of exactly three elements, read by position: 0 as
		/// check_version, 1 as check_auth and 2 as check_game_options. Any other shape returns
		/// JSON_PARSING_FAILED with an empty Response.
		/// </summary>
		public override NETWORK_ERROR_CODE FromJson(string rawJson, out Response response)
		{
			JSONObject jsonVersion = new JSONObject(rawJson);
			response = new Response ();
			
			if (jsonVersion != null && jsonVersion.list != null && jsonVersion.list.Count == 3) 
			{
				response.versionResponse = JsonUtility.FromJson<check_version.Response>(jsonVersion.list[0].ToString());
				response.authResponse = JsonUtility.FromJson<check_auth.Response>(jsonVersion.list[1].ToString());
				// A failed auth or options part starts that command's background retry loop; a
				// failed version part is not retried here.
				if (response.authResponse.success == false) 
				{
					check_auth.RunInBackGround();
				}
				response.optionResponse = JsonUtility.FromJson<check_game_options.Response>(jsonVersion.list[2].ToString());
				if (response.optionResponse.success == false) 
				{
					check_game_options.RunInBackGround();

				}
				
				// Returns SUCCESS even when some parts failed, so the caller's observable reports
				// success and ResponeHandler still runs; each part's own handler then ignores a
				// failed part.
				return NETWORK_ERROR_CODE.SUCCESS;
				
			}
			return NETWORK_ERROR_CODE.JSON_PARSING_FAILED;
		}
		/// <summary>
		/// Runs the handlers in the order version, auth, options, so locale setup from the version
		/// reply comes before the auth notification fires.
		/// </summary>
		public static void ResponeHandler(Response response)
		{
			check_version.ResponeHandler (response.versionResponse);
			check_auth.ResponeHandler (response.authResponse);
			check_game_options.ResponeHandler (response.optionResponse);
		}

		[Serializable]
		public class reqParam
		{
			public ArrayList list = new ArrayList();
		}

		[Serializable]
		public class Response : ResponseBase
		{
			public check_version.Response versionResponse;
			
			public check_auth.Response authResponse;
			
			public check_game_options.Response optionResponse;
		}
	}

	static System.Action<game_level_rank.Response> rankResponseHandler;
	public IObservable<NETWORK_ERROR_CODE> send_game_level_rank(int level)
	{
		double timeOut = GameConstant.NETWORK_DEFAULT_TIMEOUT;
		int retryCount = GameConstant.NETWORK_DEFAULT_RETRY_COUNT;

		game_level_rank req = new game_level_rank (this);
		req.cmd = "game_level_rank";
		req.@params = new game_level_rank.reqParam ();
		req.@params.gid = level;
		
		// The handler delegate is created on the first call and cached in the static field, so
		// later calls reuse it; every send_ method here follows the same pattern.
		return Send (timeOut, retryCount, req, rankResponseHandler ?? (rankResponseHandler = game_level_rank.ResponeHandler));
	}

	static System.Action<check_version.Response> versionResponseHandler;
	public IObservable<NETWORK_ERROR_CODE> send_check_version()
	{
		double timeOut = GameConstant.NETWORK_DEFAULT_TIMEOUT;
		int retryCount = GameConstant.NETWORK_DEFAULT_RETRY_COUNT;

		check_version req = new check_version(this);
		req.cmd = "check_version";
		req.@params = new check_version.reqParam();
		req.@params.device = Singleton<Version_TP>.Instance.Device_Text;
		req.@params.version = Singleton<Version_TP>.Instance.versionAndroid.ToString ();
		req.@params.locale = Singleton<LocaleManager>.Instance.GetSystemLanguageCode().ToString();
		
		return Send(timeOut, retryCount, req, versionResponseHandler ?? (versionResponseHandler = check_version.ResponeHandler));
	}

	static System.Action<check_auth.Response> authResponseHandler;
	public IObservable<NETWORK_ERROR_CODE> send_check_auth()
	{
		double timeOut = GameConstant.NETWORK_DEFAULT_TIMEOUT;
		int retryCount = GameConstant.NETWORK_DEFAULT_RETRY_COUNT;
		
		check_auth req = new check_auth(this);
		req.cmd = "check_auth";
		req.@params = new check_auth.reqParam();
		
		return Send(timeOut, retryCount, req, authResponseHandler ?? (authResponseHandler = check_auth.ResponeHandler));
	}

	static System.Action<check_game_options.Response> optionsResponseHandler;
	public IObservable<NETWORK_ERROR_CODE> send_check_game_options()
	{
		double timeOut = GameConstant.NETWORK_DEFAULT_TIMEOUT;
		int retryCount = GameConstant.NETWORK_DEFAULT_RETRY_COUNT;

		check_game_options req = new check_game_options(this);
		req.cmd = "check_game_options";
		req.@params = new check_game_options.reqParam ();
		
		return Send(timeOut, retryCount, req, optionsResponseHandler ?? (optionsResponseHandler = check_game_options.ResponeHandler));
	}

	static System.Action<check_version_auth_option.Response> initialCheckResponseHandler;
	/// <summary>
	/// Uses the initial-check timeout and retry-count constants, not the defaults used by the
	/// single-command senders.
	/// </summary>
	public IObservable<NETWORK_ERROR_CODE> send_check_version_auth_option()
	{
		double timeOut = GameConstant.NETWORK_CHECK_AUTH_CONNECTION_TIMEOUT;
		int retryCount = GameConstant.NETWORK_CHECK_INITIAL_VERSION_CHECK_RETRY_COUNT;

		check_version_auth_option req = new check_version_auth_option(this);
		req.paramsVersion = new check_version.reqParam();
		req.paramsVersion.device = Singleton<Version_TP>.Instance.Device_Text;
		req.paramsVersion.version = Singleton<Version_TP>.Instance.versionAndroid.ToString ();
		
		req.paramsVersion.locale = Singleton<LocaleManager>.Instance.GetSystemLanguageCode().ToString();
		
		req.paramAuth = new check_auth.reqParam();
		req.paramOption = new check_game_options.reqParam ();
		
		return Send(timeOut, retryCount, req, initialCheckResponseHandler ?? (initialCheckResponseHandler = check_version_auth_option.ResponeHandler));
	}

	/// <summary>
	/// Posts message to uri as the form field commands and returns at once; the callback runs when
	/// the request ends. OnSuccess receives the HTTP response, the command name and the retry
	/// counter. OnFail receives the last result code once retries run out.
	/// </summary>
	public void SendMessage(string uri, string message, int reaminRetryCount, double connectionTimeout, double timeout, Action<HTTPResponse, string, int> OnSuccess = null, Action<int> OnFail = null, string appEvtName = "")
	{
		//프로토콜 명령어 찾아서 로그에 표시
		JSONObject m_paramJSON = new JSONObject(message);
		// The name comes from the message's cmd field or, for a JSON array, from each element's
		// cmd joined by '/'. The bundled check therefore logs
		// check_version/check_auth/check_game_options.
		cmd = string.Empty;
		if( m_paramJSON.HasField("cmd") == true )
		{
			cmd = m_paramJSON.GetField("cmd").str;
		}
		else
		{
			for(int i=0; i<m_paramJSON.list.Count; ++i)
			{
				if( m_paramJSON.list[i].HasField("cmd") == true )
				{
					if( i != 0 ) cmd += "/";
					cmd += m_paramJSON.list[i].GetField("cmd").str;
				}
			}
		}

		//서버에서 어떤 command인지 header를 받지 못해서 request시작 시점을 잡아 비교하여 분석
		float startTime = Time.realtimeSinceStartup;
		
		HTTPRequest request = new HTTPRequest(new Uri(uri), HTTPMethods.Post, (originalRequest, response) => {
			float elapsed = Time.realtimeSinceStartup - startTime;
			
			// Result codes are 0 for an HTTP success and 1 for a connection or request timeout. A
			// null or unsuccessful response, an error or an abort gives -1, and states not listed
			// in the switch also stay -1.
			int result = -1;
			
			switch (originalRequest.State)
			{
			case HTTPRequestStates.Finished:
				// The request finished without any problem.
				if(response == null)
				{
					result = -1;
					
					if( cmd != "appevent" && cmd != "appevent_server" && bShowLog )
					{
						Debug.Log("[ServerProxy] Error : " + cmd);
					}
				}
				else if (response.IsSuccess)
				{
					result = 0;
				}
				else
				{
					result = -1;
					
					if( cmd != "appevent" && cmd != "appevent_server" && bShowLog )
					{
						Debug.Log("[ServerProxy] Error : " + cmd );
					}
				}
				break;
				
				// The request finished with an unexpected error. The request's Exception property may contain more info about the error.
			case HTTPRequestStates.Error:
				result = -1;
				
				string errorString = "No Exception";
				if(originalRequest.Exception != null)
					errorString = string.Format("{0} : {1}",originalRequest.Exception.Message,originalRequest.Exception.StackTrace);
				
				if( cmd != "appevent" && cmd != "appevent_server" && bShowLog )
				{
					Debug.LogError(string.Format("[ServerProxy] {0} : Error - {1} [{2}]",cmd,errorString,appEvtName));
				}
				break;
				
				// The request aborted, initiated by the user.
			case HTTPRequestStates.Aborted:
				result = -1;
				
				if( cmd != "appevent" && cmd != "appevent_server" && bShowLog )
				{
					Debug.Log("[ServerProxy] _Aborted_ : " + cmd);
				}
				break;
				
				// Connecting to the server is timed out.
			case HTTPRequestStates.ConnectionTimedOut:
				
				result = 1;
				
				if( cmd != "appevent" && cmd != "appevent_server" && bShowLog )
				{
					Debug.Log("[ServerProxy] _ConnectionTimeout_ : " + cmd);
				}
				break;
				
				// The request didn't finished in the given time.
			case HTTPRequestStates.TimedOut:
				result = 1;
				
				if( cmd != "appevent" && cmd != "appevent_server" && bShowLog )
				{
					Debug.Log(string.Format("[ServerProxy] _Timeout_ : {0} time:{1}",cmd, originalRequest.Timeout.TotalSeconds));
				}
				break;
				
			}
			// Every non-zero result retries while attempts remain, so timeouts and errors are
			// handled alike; 1 and -1 differ only in the value passed to OnFail.
			if(result == 0)
			{
				if( cmd != "appevent" && cmd != "appevent_server" && bShowLog )
				{
					Debug.Log(string.Format("[ServerProxy] {0} Success {1} at {2}",cmd,retryCount,elapsed));
				}
				if(OnSuccess != null)// 네트웍 성공 및 http 성공
					OnSuccess(response, cmd, retryCount);
			}
			else if(reaminRetryCount > 0)// 실패했으니 리트라이
			{			
				++retryCount;
				
				if( bShowLog )
				{
					Debug.LogWarning(string.Format("[ServerProxy] {0} : Retry {1}",cmd, retryCount));
				}
				// Sends the same message again with one retry fewer; starting from 3, this gives
				// up to four attempts before OnFail runs.
				SendMessage(uri, message, --reaminRetryCount, connectionTimeout, timeout, OnSuccess, OnFail, appEvtName);
			}
			else
			{
				if(OnFail != null)// 실패 핸들러
					OnFail(result);
				return;
			}
		});
		
		
		request.AddField("commands", message);
		
		// The connection timeout and the overall timeout are separate settings; Send passes the
		// same value for both.
		request.ConnectTimeout =  TimeSpan.FromSeconds(connectionTimeout);
		request.Timeout = TimeSpan.FromSeconds(timeout);
		
		request.Send();
	}

	/// <summary>
	/// When offline (or no server address is set), or when every retry failed, emits
	/// NETWORK_NOT_REACHABLE and then errors, so subscribers get the code before OnError.
	/// </summary>
	public IObservable<NETWORK_ERROR_CODE> Send<RESPONSE>(
		double timeOut, 
		int retryCount, 
		RequestBase<RESPONSE> req, 
		Action<RESPONSE> OnResponse) where RESPONSE : ResponseBase
	{
		// Nothing is posted until the observable is subscribed, and each subscription posts the
		// request again.
		return Observable.Create<NETWORK_ERROR_CODE>(observer => {
			
			// A null server URL is handled the same way as no connectivity.
			if (Application.internetReachability != NetworkReachability.NotReachable && GameConstant.NETWORK_SERVER_URL != null)
			{
				string jsonStr = req.ToJson ();

				SendMessage(GameConstant.NETWORK_SERVER_URL, jsonStr, retryCount, timeOut, timeOut, (response, cmd, count) => {
					RESPONSE res;
					// On a transport success the body is parsed and the handler runs only for
					// SUCCESS. Any code, including EMPTY_RESPONSE or RESULT_FAILED, is still
					// emitted and the stream completes normally.
					NETWORK_ERROR_CODE code = req.FromJson(response.DataAsText, out res);
					if (code == NETWORK_ERROR_CODE.SUCCESS)
						OnResponse(res);
					observer.OnNext(code);
					observer.OnCompleted();
				}, result => {
					observer.OnNext(NETWORK_ERROR_CODE.NETWORK_NOT_REACHABLE);
					observer.OnError(new Exception("[ServerProxy] request failed " + result));
				});
			}
			else
			{
				observer.OnNext(NETWORK_ERROR_CODE.NETWORK_NOT_REACHABLE);
				observer.OnError(new Exception("NetworkReachability.NotReachable"));
			}
			
			// CANCEL
			return Disposable.Create(() => {
			});
		});
	}

}
