using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;
using UnityEngine.UI;
using LitJson;

public class ActivityOnlineCtl : MonoSingleton<ActivityOnlineCtl>
{
	#region 属性

	#region //------手机基础信息

	public int Phone_Type = 0;

	/// <summary>
	/// 手机串号
	/// </summary>
	public string Phone_IMEI = string.Empty;

	/// <summary>
	/// 手机IMSI
	/// </summary>
	public string Phone_IMSI = string.Empty;

	/// <summary>
	/// MAC地址
	/// </summary>
	public string Phone_MAC = string.Empty;

	/// <summary>
	/// 手机携带的版本号
	/// </summary>
	public string Phone_versionCode = string.Empty;

	/// <summary>
	/// 手机的渠道号
	/// </summary>
	public string Phone_channelid = string.Empty;

	/// <summary>
	/// 手机型号
	/// </summary>
	public string Phone_model = string.Empty;

	/// <summary>
	/// 手机系统版本
	/// </summary>
	public string Phone_system = string.Empty;

	#endregion


	#region //------手机采集的额外信息


	/// <summary>
	/// 额外的字符1
	/// </summary>
	public string AddChars = string.Empty;

	/// <summary>
	/// 额外的字符2
	/// </summary>
	public string AddCharsFirst = string.Empty;

	/// <summary>
	/// 额外的字符3
	/// </summary>
	public string AddCharsSecond = string.Empty;

	/// <summary>
	/// 额外的字符4
	/// </summary>
	public string AddCharsThird = string.Empty;

	/// <summary>
	/// 额外的字符5
	/// </summary>
	public string AddCharsFourth = string.Empty;

	/// <summary>
	/// 额外的字符6
	/// </summary>
	public string AddCharsFifth = string.Empty; 

	#endregion


	#region //------向服务端上传采集的字符信息

	/// <summary>
	/// 较向服务端通知的活动类型
	/// </summary>
	public string Phone_ActivityType = string.Empty;

	/// <summary>
	/// 点击转盘所形成的ID
	/// </summary>
	public int Phone_AwardID = -1;

	/// <summary>
	/// 活动奖励领取者的手机
	/// </summary>
	public string Phone_PhoneNum = string.Empty; 

	/// <summary>
	/// 支付宝账户名
	/// </summary>
	public string Phone_serName = string.Empty;

	/// <summary>
	/// 地址
	/// </summary>
	public string Phone_Address = string.Empty; 

	/// <summary>
	/// 原始的Json活动数据
	/// </summary>
	private string Activity_JsonData = string.Empty;

	/// <summary>
	/// 投诉建议内容
	/// </summary>
	public string Phone_TouShuContent = string.Empty;

	/// <summary>
	/// 角色名
	/// </summary>
	public string Phone_PlayerName = string.Empty;

	/// <summary>
	/// 兑换码输入框状体
	/// </summary>
	public string Phone_Awardaddress = string.Empty;

	/// <summary>
	/// 获取的奖品ID
	/// </summary> 
	public int Awardid = -1;

	/// <summary>
	/// 兑换码
	/// </summary>
	public string Phone_awardCode = string.Empty; 

	#endregion


	#region //------Key关键字

	/// <summary>
	/// 活动状态
	/// </summary>
	private readonly string ActivityEnabled = "ActivityEnabled";

	/// <summary>
	/// 用户开启状态
	/// </summary>
	private readonly string UserEnabled = "UserEnabled";

	/// <summary>
	/// 概率字典
	/// </summary>
	private readonly string Probability = "Probability";

	/// <summary>
	/// 是否保存成功
	/// </summary>
	private readonly string SaveSuccessful = "SaveSuccessful";

	/// <summary>
	/// 是否兑换成功
	/// </summary>
	private readonly string Successful = "Successful";

	/// <summary>
	/// 奖品
	/// </summary>
	private readonly string AwardPrize = "AwardPrize";

	/// <summary>
	/// 是否实物
	/// </summary>
	private readonly string isGoods = "isGoods";

	/// <summary>
	/// 是否清查
	/// </summary>
	private readonly string clean = "clean";

	/// <summary>
	/// 总值
	/// </summary>
	private readonly string sumPrice = "sumPrice";

	/// <summary>
	/// 手机串号
	/// </summary>
	private readonly string IMEI = "IMEI";

	/// <summary>
	/// 手机串号
	/// </summary>
	private readonly string imei = "imei";

	/// <summary>
	/// 手机IMSI
	/// </summary>
	private readonly string IMSI = "IMSI";

	/// <summary>
	/// 手机MAC地址
	/// </summary>
	private readonly string MAC = "MAC";

	/// <summary>
	/// 手机携带的版本号
	/// </summary>
	private readonly string versionCode = "versionCode";

	/// <summary>
	/// 手机的渠道号
	/// </summary>
	private readonly string channelid = "channelid";

	/// <summary>
	/// 联系电话
	/// </summary>
	private readonly string phone = "phone";

	/// <summary>
	/// 角色名
	/// </summary>
	private readonly string Playname = "name";

	/// <summary>
	/// 投诉建议内容
	/// </summary>
	private readonly string content = "content";

	/// <summary>
	/// 投诉人渠道号
	/// </summary>
	private readonly string channelId = "channelId";

	/// <summary>
	/// 角色名
	/// </summary>
	private readonly string UserName = "UserName";

	/// <summary>
	/// 兑换码
	/// </summary>
	private readonly string awardCode = "awardCode";

	/// <summary>
	/// 状态
	/// </summary>
	private readonly string status = "status";

	/// <summary>
	/// 状态
	/// </summary>
	private readonly string code = "code";

	/// <summary>
	/// 较向服务端通知的活动类型
	/// </summary>
	private readonly string ActivityType = "ActivityType";

	/// <summary>
	/// 点击转盘所形成的ID
	/// </summary>
	private readonly string AwardID = "AwardID";

	/// <summary>
	/// 提示用户手机号码
	/// </summary>
	private readonly string PhoneNum = "PhoneNum";

	/// <summary>
	/// 支付宝名称
	/// </summary>
	private readonly string serName = "serName";

	/// <summary>
	/// 地址
	/// </summary>
	private readonly string Address = "Address";

	/// <summary>
	/// 用户类型
	/// </summary>
	private readonly string userType = "userType";

	private string OnlineDay = "OnlineDay";

	private string OnlineTime = "OnlineTime";

	#endregion

	#endregion 

	#region 活动开启状态

	/// <summary>
	/// 活动状态 true 是开启活动 false 活动关闭
	/// </summary>
	private bool b_ActivityEnabled = false;

	/// <summary>
	/// 数据保存是否成功
	/// </summary>
	public bool b_SaveSuccessful = false;

	/// <summary>
	/// 是否兑换成功
	/// </summary>
	public bool b_Successful = false;

	/// <summary>
	/// 用户开启状态 1开启 0关闭
	/// </summary>
	public int i_UserEnabled = 1;

	#endregion 

	#region 网络活动数据

	/// <summary>
	/// 概率集合
	/// </summary>
	public List<int> l_Probability = new List<int>();

	/// <summary>
	/// 获取的奖品
	/// </summary>
	public string s_AwardPrize = string.Empty;

	/// <summary>
	/// 是否实物 1实物 0虚拟
	/// </summary>
	int i_isGoods = -1;

	/// <summary>
	/// 是否清查 -1未清查 >=0清查
	/// </summary>
	int i_clean = -1;

	/// <summary>
	/// 兑换码总值
	/// </summary>
	string s_sumPrice = string.Empty;

	/// <summary>
	/// 网游活动状态 0 开启 1关闭
	/// </summary>
	public string s_status = string.Empty;

	/// <summary>
	/// 网游活动激活码
	/// </summary>
	public string s_code = string.Empty;

	#endregion 

	#region  协程回调

	/// <summary>
	/// 相应协程回调
	/// </summary>
	public System.Action<bool> sAction;

	/// <summary>
	/// 相应的内部协程回调
	/// </summary>
	public System.Action<int> sAction_inside;

	#endregion //------协程回调

	#region //---请求地址

	// 检查活动是否开启的地址
	private readonly string urlActivityOpen = "https://app.activity-server.example:9448/act/award.php?act=status";

	// 请求活动概率列表的地址
	private readonly string urlActivityPower = "https://app.activity-server.example:9448/act/award.php?act=click";

	// 请求某一类型活动概率索引结果的地址
	private readonly string urlActivityPlate = "https://app.activity-server.example:9448/act/award.php?act=getAward";

	// 兑换的地址
	private readonly string urlExchange = "https://app.activity-server.example:9448/act/award.php?act=exchange";

	// 清查的地址
	private readonly string urlClean = "https://app.activity-server.example:9448/act/award.php?act=clean";

	// 清查统计的地址
	private readonly string urlupdate = "https://app.activity-server.example:9448/act/award.php?act=query";

	// 投诉地址
	private readonly string urlTouShu = "https://app.activity-server.example:9448/complain/index.php";

	// 兑换礼包码
	private readonly string urlGetCode = "https://app.activity-server.example:9448/act/award.php?act=getCode";

	// 请求砸蛋活动的概率地址
	private readonly string urlEggsPower = "https://app.activity-server.example:9448/act/award.php?act=eggsclick";

	// 请求砸蛋索引idex的结果地址
	private readonly string urlEggsPlate = "https://app.activity-server.example:9448/act/award.php?act=getEggsAward";

	// 请求夏日活动概率地址
	private readonly string urlSummerPlate = "https://app.activity-server.example:9448/act/award.php?act=getAward";

	// 上面地址中的服务器，由设置 ACTIVITY_SERVER 换成本机的活动服务器
	private const string urlServer = "https://app.activity-server.example:9448/";

	private string ServerUrl(string url)
	{
		string server = Environment.GetEnvironmentVariable("ACTIVITY_SERVER");
		return url.Replace(urlServer, string.IsNullOrEmpty(server) ? "http://127.0.0.1:9448/" : server);
	}

	/// <summary>
	/// 判断是否有可以使用网络
	/// </summary>
	/// <returns></returns>
	private bool CheckInternetConnect()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}

		return true;
	}
	#endregion 

	#region 测试分支

	private bool TestIt = false;

	private bool TestActivity = false;

	private enum UrlType
	{
		NotThing,
		UrlActivityOpen,// 1
		UrlActivityPower,//2
		UrlActivityPlate,//3
		UrlExchange,//4
		UrlClean,//5
		Urlupdate,//6
		UrlTouShu,//7
		UrlGetCode,// 8 获取礼包码
		UrlEggsPower,//9
		UrlEggPlate,//10
		UrlSummerPlate = 12,//12
	}

	#endregion

	#region 头部内容

	#region 投诉内容

	public void TouShuContextInfo(string _Phone_PhoneNum, string _Phone_PlayerName, string _Phone_TouShuContent)
	{
		Phone_PhoneNum = _Phone_PhoneNum;
		Phone_PlayerName = _Phone_PlayerName;
		Phone_TouShuContent = _Phone_TouShuContent;
	}

	public void TouShuAction(Action<bool> _saction = null)
	{
		if (CheckInternetConnect())
		{
			StartCoroutine(TouShuActionState_Data(_saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	private IEnumerator TouShuActionState_Data(Action<bool> _saction = null)
	{
		sAction = _saction;

		yield return 0;

		yield return StartCoroutine(TouShuActionStart(_saction));
	}

	private IEnumerator TouShuActionStart(Action<bool> _saction = null)
	{
		yield return 0;

		JsonData _jd = new JsonData();

		_jd[imei] = Phone_IMEI;
		_jd[phone] = Phone_PhoneNum;
		_jd[Playname] = Phone_PlayerName;
		_jd[content] = Phone_TouShuContent;
		_jd[channelId] = Phone_channelid;

		Activity_JsonData = JsonMapper.ToJson(_jd);

		yield return StartCoroutine(PostData(UrlType.UrlTouShu));
	}

	#endregion

	#region 服务器交互内容

	public void ServerContextInfo(string _Phone_PhoneNum, string _Phone_PlayerName, string _Phone_Awardaddress)
	{
		Phone_PhoneNum = _Phone_PhoneNum;
		Phone_PlayerName = _Phone_PlayerName;
		Phone_Awardaddress = _Phone_Awardaddress;
	}


	public void ServerAction(string ACType = "", Action<bool> _saction = null)
	{
		if (CheckInternetConnect())
		{
			StartCoroutine(ServerAction_Data(ACType, _saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	private IEnumerator ServerAction_Data(string ACType, Action<bool> _saction = null)
	{
		yield return 0;
		yield return StartCoroutine(ServerActionStart(ACType, _saction));
	}

	private IEnumerator ServerActionStart(string ACType, Action<bool> _saction = null)
	{
		yield return 0;

		JsonData _jd = new JsonData();
		if (!TestIt)
		{
			_jd[IMEI] = Phone_IMEI;
			_jd[IMSI] = Phone_IMSI;
			_jd[MAC] = Phone_MAC;
			_jd[versionCode] = Phone_versionCode;
			_jd[channelid] = Phone_channelid;
		}
		else
		{
			_jd[IMEI] = "860000000000001";
			_jd[IMSI] = "460000000000001";
			_jd[MAC] = "00:00:5e:00:53:01";
			_jd[versionCode] = "100";
			_jd[channelid] = "6000001";
		}

		_jd[ActivityType] = ACType;
		_jd[AwardID] = Awardid;
		_jd[PhoneNum] = Phone_PhoneNum;
		_jd[UserName] = Phone_PlayerName;
		_jd[Address] = Phone_Awardaddress;


		Activity_JsonData = JsonMapper.ToJson(_jd);

		yield return StartCoroutine(PostData(UrlType.UrlExchange));

		if (_saction != null)
		{
			_saction(true);
			_saction = null;
		}
	}

	#endregion


	#endregion

	#region 附属登录请求活动状态

	public void CheckActivityState(Action<bool> _saction)
	{
		// 每日活动 优先进行清除动作
		DataCenter.Instance.PlayerData.ActivityIndexClean();

		if (CheckInternetConnect())
		{
			StartCoroutine(CheckActivityState_Data(_saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	private IEnumerator CheckActivityState_Data(Action<bool> _saction)
	{
		sAction = _saction;

		yield return 0;

		if (SingletonNoMono<SystemCaller>.Instance.GameInSideAct_Function() == 1)
		{
			// 判断砸金蛋
			yield return StartCoroutine(CheckAcivityOpen(GoldenEgg, UrlType.UrlActivityOpen, delegate(int index)
			{
				ActivityFlagCtl((int)EnumDataDef.OnlineActivity.GoldenEggs, b_ActivityEnabled);
			}));
			yield return 0;

			if (TestIt)
			{
				yield return StartCoroutine(EggProbability(GoldenEgg, UrlType.UrlEggsPower, delegate(int index)
				{

				}));
			}

			// 判断转盘
			yield return StartCoroutine(CheckAcivityOpen(RoundZhuanPan, UrlType.UrlActivityOpen, delegate(int index)
			{
				ActivityFlagCtl((int)EnumDataDef.OnlineActivity.RoundZhuanPan, b_ActivityEnabled);
			}));
			yield return 0;
			if (TestIt)
			{
				yield return StartCoroutine(ZhuanPanProbability(RoundZhuanPan, UrlType.UrlActivityPower, delegate(int index)
				{

				}));
			}

			// 夏日活动
			yield return StartCoroutine(CheckAcivityOpen(SummerActivity, UrlType.UrlActivityOpen, delegate (int index)
			{
				ActivityFlagCtl((int)EnumDataDef.OnlineActivity.SummerActivity, b_ActivityEnabled);
			}));
			yield return 0;

			// 判断兑换
			yield return StartCoroutine(CheckAcivityOpen(ExChange, UrlType.UrlActivityOpen, delegate(int index)
			{
				ActivityFlagCtl((int)EnumDataDef.OnlineActivity.Exchange, b_ActivityEnabled);

			}));
			yield return 0;


			if (_saction != null)
			{
				_saction(true);
				_saction = null;
			}
		}
		else
		{
			ActivityFlagCtl((int)EnumDataDef.OnlineActivity.GoldenEggs, false);
			ActivityFlagCtl((int)EnumDataDef.OnlineActivity.RoundZhuanPan, false);
			ActivityFlagCtl((int)EnumDataDef.OnlineActivity.OnlineTime, false);
			ActivityFlagCtl((int)EnumDataDef.OnlineActivity.Exchange, false);

			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}

		yield return 0;
	}

	#endregion


	#region 砸蛋活动


	public void EggProbabilityPowerState(Action<bool> _saction)
	{
		if (CheckInternetConnect())
		{
			StartCoroutine(EggProbabilityPower(_saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	private IEnumerator EggProbabilityPower(Action<bool> _sactionn = null)
	{

		yield return 0;
		yield return StartCoroutine(EggProbability(GoldenEgg, UrlType.UrlEggsPower, delegate(int index)
		{

		}));

		if (_sactionn != null)
		{
			_sactionn(true);
			_sactionn = null;
		}
	}

	private IEnumerator EggProbability(string ACType, UrlType urlType, Action<int> i_saction = null)
	{
		sAction_inside = i_saction;

		yield return 0;

		if (DataCenter.Instance.PlayerData.ActivityIndexControl((int)EnumDataDef.OnlineActivity.GoldenEggs))
		{
			/*能请求*/
			Activity_JsonData = JsonMapper.ToJson(PhoneBasePowerJson(ACType));
			yield return StartCoroutine(PostData(urlType));

			if (TestIt)
			{
				Debug.LogError("EggProbability=" + MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability);
			}
		}
	}

	public void EggAwardID(int ID, Action<bool> _saction = null)
	{

		if (CheckInternetConnect())
		{
			StartCoroutine(EggPostAwardID(GoldenEgg, UrlType.UrlEggPlate, ID, _saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}

	}
	private IEnumerator EggPostAwardID(string ACType, UrlType urlType, int ID = -1, Action<bool> _saction = null)
	{
		yield return 0;
		Activity_JsonData = JsonMapper.ToJson(PhoneBaseJsonBackToServer(ACType, ID));
		yield return StartCoroutine(PostData(urlType));

		if (_saction != null)
		{
			_saction(true);
			_saction = null;
		}
	}


	#endregion



	#region //------请求概率、转盘

	/// <summary>
	/// 转盘活动标识
	/// </summary>
	public string RoundZhuanPan = "ZhuanPan";

	/// <summary>
	/// 请求转盘概率
	/// </summary>
	public void ZhuanPanProbabilityPowerState(Action<bool> _saction)
	{
		if (CheckInternetConnect())
		{
			StartCoroutine(ZhuanPanProbabilityPower(_saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}
	private IEnumerator ZhuanPanProbabilityPower(Action<bool> _sactionn = null)
	{
		yield return 0;

		yield return StartCoroutine(ZhuanPanProbability(RoundZhuanPan, UrlType.UrlActivityPower, delegate(int index)
		{

		}));

		if (_sactionn != null)
		{
			_sactionn(true);
			_sactionn = null;
		}
	}

	private IEnumerator ZhuanPanProbability(string ACType, UrlType urlType, Action<int> i_saction = null)
	{
		sAction_inside = i_saction;

		yield return 0;

		if (DataCenter.Instance.PlayerData.ActivityIndexControl((int)EnumDataDef.OnlineActivity.RoundZhuanPan))
		{
			/*能请求*/
			Activity_JsonData = JsonMapper.ToJson(PhoneBasePowerJson(ACType));
			yield return StartCoroutine(PostData(urlType));
			if (TestIt)
			{
				Debug.LogError("ZhuanPanProbability=" + MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability);
			}
		}

	}
	/// <summary>
	/// 请求转盘ID
	/// </summary>
	/// <param name="ID"></param>
	public void ZhuanPanAwardID(int ID, Action<bool> _saction = null)
	{
		if (CheckInternetConnect())
		{
			StartCoroutine(ZhuanPanPostAwardID(RoundZhuanPan, UrlType.UrlActivityPlate, ID, _saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}
	private IEnumerator ZhuanPanPostAwardID(string ACType, UrlType urlType, int ID = -1, Action<bool> _saction = null)
	{
		yield return 0;
		Activity_JsonData = JsonMapper.ToJson(PhoneBaseJsonBackToServer(ACType, ID));
		yield return StartCoroutine(PostData(urlType));

		if (_saction != null)
		{
			_saction(true);
			_saction = null;
		}
	}

	#endregion

	#region 夏日活动

	/// <summary>
	/// 请求夏日活动ID
	/// </summary>
	/// <param name="ID"></param>
	public void SummerAwardID(int ID, Action<bool> _saction = null)
	{
		if (CheckInternetConnect())
		{
			StartCoroutine(SummerPostAwardID(SummerActivity, UrlType.UrlSummerPlate, ID, _saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}
	private IEnumerator SummerPostAwardID(string ACType, UrlType urlType, int ID = -1, Action<bool> _saction = null)
	{
		yield return 0;
		Activity_JsonData = JsonMapper.ToJson(PhoneBaseJsonBackToServer(ACType, ID));
		yield return StartCoroutine(PostData(urlType));

		if (_saction != null)
		{
			_saction(true);
			_saction = null;
		}
	}

	/// <summary>
	/// 夏日节活动标识
	/// </summary>
	public string SummerActivity = "SummerActivity";

	#endregion

	#region //------兑换活动

	public void ExchangeContextInfo(string _Phone_ExchangeCode)
	{
		Phone_awardCode = _Phone_ExchangeCode;
	}

	public void ExchangeAction(Action<bool> _saction = null)
	{
		if (CheckInternetConnect())
		{
			StartCoroutine(Exchange_Data(ExChange, _saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	private IEnumerator Exchange_Data(string ACType, Action<bool> _saction = null)
	{
		yield return 0;
		yield return StartCoroutine(ExchangeStart(ACType, _saction));
	}

	private IEnumerator ExchangeStart(string ACType, Action<bool> _saction = null)
	{
		yield return 0;

		JsonData _jd = new JsonData();
		if (!TestIt)
		{
			_jd[IMEI] = Phone_IMEI;
			_jd[IMSI] = Phone_IMSI;
			_jd[awardCode] = Phone_awardCode;
			_jd[versionCode] = Phone_versionCode;
			_jd[channelid] = Phone_channelid;
		}
		else
		{
			_jd[IMEI] = "860000000000001";
			_jd[IMSI] = "460000000000001";
			_jd[awardCode] = Phone_awardCode;
			_jd[versionCode] = "100";
			_jd[channelid] = "6000001";
		}

		Activity_JsonData = JsonMapper.ToJson(_jd);

		yield return StartCoroutine(PostData(UrlType.UrlGetCode));

		if (_saction != null)
		{
			_saction(true);
			_saction = null;
		}
	}

	public string ExChange = "DuiHuan";

	#endregion

	#region --

	/// <summary>
	/// 活动光线代表计数
	/// </summary>
	/// <param name="Ac_index">光线顺序</param>
	private void ActivityFlagCtl(int Ac_index, bool flag = true)
	{
		DataCenter.Instance.PlayerData.ActivityIndexAdd(Ac_index, flag);
	}

	private JsonData PhoneBaseJson(string ACType)
	{
		JsonData _jd = new JsonData();
		if (!TestIt)
		{
			_jd[IMEI] = Phone_IMEI;
			_jd[IMSI] = Phone_IMSI;
			_jd[MAC] = Phone_MAC;
			_jd[versionCode] = Phone_versionCode;
			_jd[channelid] = Phone_channelid;
			_jd[userType] = "2";
		}
		else
		{
			_jd[IMEI] = "860000000000001";
			_jd[IMSI] = "460000000000001";
			_jd[MAC] = "00:00:5e:00:53:01";
			_jd[versionCode] = "100";
			_jd[channelid] = "6000001";
			_jd[userType] = "2";
		}
		_jd[ActivityType] = ACType;

		return _jd;
	}

	private JsonData PhoneBasePowerJson(string ACType)
	{
		JsonData _jd = new JsonData();
		if (!TestIt)
		{
			_jd[IMEI] = Phone_IMEI;
			_jd[IMSI] = Phone_IMSI;
			_jd[MAC] = Phone_MAC;
			_jd[versionCode] = Phone_versionCode;
			_jd[channelid] = Phone_channelid;
		}
		else
		{
			_jd[IMEI] = "860000000000001";
			_jd[IMSI] = "460000000000001";
			_jd[MAC] = "00:00:5e:00:53:01";
			_jd[versionCode] = "100";
			_jd[channelid] = "6000001";
		}
		_jd[ActivityType] = ACType;

		return _jd;
	}

	private JsonData PhoneBaseJsonBackToServer(string ACType, int id)
	{
		JsonData _jd = new JsonData();
		if (!TestIt)
		{
			_jd[IMEI] = Phone_IMEI;
			_jd[IMSI] = Phone_IMSI;
			_jd[MAC] = Phone_MAC;
			_jd[versionCode] = Phone_versionCode;
			_jd[channelid] = Phone_channelid;
		}
		else
		{
			_jd[IMEI] = "860000000000001";
			_jd[IMSI] = "460000000000001";
			_jd[MAC] = "00:00:5e:00:53:01";
			_jd[versionCode] = "100";
			_jd[channelid] = "6000001";
		}
		_jd[ActivityType] = ACType;
		Awardid = id;
		_jd[AwardID] = id;

		return _jd;
	}

	private IEnumerator CheckAcivityOpen(string ACType, UrlType urlType, Action<int> i_saction = null)
	{
		sAction_inside = i_saction;

		yield return 0;

		Activity_JsonData = JsonMapper.ToJson(PhoneBaseJson(ACType));

		yield return StartCoroutine(PostData(urlType));
	}

	private IEnumerator CheckActivityClean(string ACType, UrlType urlType, int Ac_index, Action<int> i_saction = null)
	{

		sAction_inside = i_saction;

		yield return 0;

		if (DataCenter.Instance.PlayerData.ActivityIndexControl(Ac_index))
		{
			yield return StartCoroutine(PostData(urlType));
		}
	}

	private IEnumerator PostData(UrlType uType)
	{
		#region - 信息初始化，数据转码

		Dictionary<string, string> JsonDic = new Dictionary<string, string>();
		JsonDic.Add("Content-Type", "application/json");
		if (TestIt)
		{
			Debug.LogError("Activity_JsonData=" + Activity_JsonData);
		}
		byte[] post_data = System.Text.Encoding.UTF8.GetBytes(Activity_JsonData);
		#endregion

		string t_urt = string.Empty;
		switch (uType)
		{
			case UrlType.UrlActivityOpen:
				t_urt = urlActivityOpen;
				break;
			case UrlType.UrlActivityPower:
				t_urt = urlActivityPower;
				break;
			case UrlType.UrlActivityPlate:
				t_urt = urlActivityPlate;
				break;
			case UrlType.UrlExchange:
				t_urt = urlExchange;
				break;
			case UrlType.UrlClean:
				t_urt = urlClean;
				break;
			case UrlType.Urlupdate:
				t_urt = urlupdate;
				break;
			case UrlType.UrlTouShu:
				t_urt = urlTouShu;
				break;
			case UrlType.UrlGetCode:
				t_urt = urlGetCode;
				break;
			case UrlType.UrlEggsPower:
				t_urt = urlEggsPower;
				break;
			case UrlType.UrlEggPlate:
				t_urt = urlEggsPlate;
				break;
			case UrlType.UrlSummerPlate:
				t_urt = urlSummerPlate;
				break;
			default:
				t_urt = string.Empty;
				break;
		}

		WWW www = new WWW(ServerUrl(t_urt), post_data, JsonDic);

		yield return www;

		if (www.error != null)
		{
			AnalyzeJsonData(string.Empty, uType);
		}
		else
		{
			AnalyzeJsonData(www.text, uType);
		}

		yield return 0;
	}

	class OBActivityPower
	{
		public int UserEnabled;
		public List<int> Probability;

	}

	private void AnalyzeJsonData(string content, UrlType uType)
	{

		if (TestIt)
		{
			Debug.LogError("content=" + content + " utype=" + uType);
		}

		if (string.IsNullOrEmpty(content))
		{
			content = "{\"NoJsonContent\":true}";
		}

		switch (uType)
		{
			case UrlType.UrlActivityOpen:
				JsonData _reJson = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(_reJson, ActivityEnabled))
				{
					b_ActivityEnabled = bool.Parse(_reJson[ActivityEnabled].ToString());
				}
				else
				{
					b_ActivityEnabled = false;
				}
				break;
			case UrlType.UrlActivityPower:

				OBActivityPower convertT = new OBActivityPower();

				try
				{

					if (l_Probability != null)
					{
						l_Probability.Clear();
					}
					convertT = JsonMapper.ToObject<OBActivityPower>(content);
					l_Probability = convertT.Probability;
					i_UserEnabled = convertT.UserEnabled;
				}
				catch
				{
					l_Probability = null;
					i_UserEnabled = 1;
				}

				break;
			case UrlType.UrlActivityPlate:
				_reJson = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(_reJson, SaveSuccessful))
				{
					b_SaveSuccessful = bool.Parse(_reJson[SaveSuccessful].ToString());
				}
				else
				{
					b_SaveSuccessful = false;
				}
				break;
			case UrlType.UrlExchange:
				_reJson = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(_reJson, Successful) && CheckJsonDataHasKey(_reJson, AwardPrize) && CheckJsonDataHasKey(_reJson, isGoods))
				{

					b_Successful = bool.Parse(_reJson[Successful].ToString());
					s_AwardPrize = _reJson[AwardPrize].ToString();
					i_isGoods = int.Parse(_reJson[isGoods].ToString());
				}
				else
				{
					b_Successful = false;
					s_AwardPrize = string.Empty;
					i_isGoods = 1;

				}
				break;
			case UrlType.UrlClean:
				_reJson = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(_reJson, clean) && CheckJsonDataHasKey(_reJson, sumPrice))
				{
					i_clean = int.Parse(_reJson[clean].ToString());
					s_sumPrice = _reJson[sumPrice].ToString();
				}
				else
				{
					i_clean = -1;
					s_sumPrice = string.Empty;
				}
				break;
			case UrlType.Urlupdate:
				break;
			case UrlType.UrlTouShu:
				if (sAction != null)
				{
					sAction(true);
				}
				break;
			case UrlType.UrlGetCode:
				_reJson = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(_reJson, status) && CheckJsonDataHasKey(_reJson, code))
				{
					s_status = _reJson[status].ToString();
					s_code = _reJson[code].ToString();
				}
				else
				{
					s_status = "0";
					s_code = string.Empty;
				}
				break;
			case UrlType.UrlEggsPower:

				OBActivityPower convertEggsPowerT = new OBActivityPower();

				try
				{

					if (l_Probability != null)
					{
						l_Probability.Clear();
					}
					convertEggsPowerT = JsonMapper.ToObject<OBActivityPower>(content);
					l_Probability = convertEggsPowerT.Probability;
					i_UserEnabled = convertEggsPowerT.UserEnabled;
				}
				catch
				{
					l_Probability = null;
					i_UserEnabled = 1;
				}

				break;
			case UrlType.UrlEggPlate:
				_reJson = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(_reJson, SaveSuccessful))
				{
					b_SaveSuccessful = bool.Parse(_reJson[SaveSuccessful].ToString());
				}
				else
				{
					b_SaveSuccessful = false;
				}
				break;
			case UrlType.UrlSummerPlate:
				_reJson = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(_reJson, SaveSuccessful))
				{
					b_SaveSuccessful = bool.Parse(_reJson[SaveSuccessful].ToString());
				}
				else
				{
					b_SaveSuccessful = false;
				}
				break;
			default: break;
		}

		if (sAction_inside != null)
		{
			sAction_inside(1);
			sAction_inside = null;
		}
	}

	private bool CheckJsonDataHasKey(JsonData _jsondata, string key)
	{
		bool _returnData = false;

		IDictionary _TempData = _jsondata as IDictionary;

		if (_TempData == null)
		{
			return _returnData;
		}
		if (_TempData.Contains(key))
		{
			_returnData = true;
		}
		return _returnData;
	}

	public void DebugPhoneInformation()
	{
		Debug.LogError("Phone_IMEI=" + Phone_IMEI + "\n Phone_IMSI=" + Phone_IMSI + "\n Phone_MAC=" + Phone_MAC + "\n Phone_versionCode=" + Phone_versionCode + "\n Phone_channelid=" + Phone_channelid);
	}

	#endregion

	#region 游戏中使用的内容

	[HideInInspector]
	public int pMaxLevel = 15;

	[HideInInspector]
	public float[] pOnLineTimeSplit = {300,600,900,1200};

	[HideInInspector]
	public int[] pAwardItemNum = { 2, 4, 6, 8 };

	[HideInInspector]
	public bool pGuideLevelBack = false;

	[HideInInspector]
	public bool pIsGame = false;

	[HideInInspector]
	public bool pIsGameBack = false;

	[HideInInspector]
	public bool pTempUpMaxSpeed = false;

	[HideInInspector]
	public bool pTempDoubleCoin = false;

	[HideInInspector]
	public bool pTempShield = false;

	[HideInInspector]
	public bool pTempPlusTime = false;

	[HideInInspector]
	public bool pIsGetOnLineAward = false;

	/// <summary>
	/// 游戏炸弹相关
	/// </summary>
	[HideInInspector]
	public int pLevelDiffculty = 0;

	#region 难度增加爆炸率
	[HideInInspector]
	public bool pIsDifDegreeEft = false;
	RCPlayerData pd = RCPlayerData.Instance;

	private int mMinPlusScore = 100000;

	private int mMaxPlusScore = 500000;

	private int mResetTopScoreZone = 100000;

	[HideInInspector]
	public string[] pHolidayGameAward = { "2|20004|200", "3|20004|300", "4|20004|500", "5|20005|10", "6|20005|20" };

	#endregion


	/// <summary>
	/// 记录排行,返回的字典以伪造的分数为键，以该分数的排名为值
	/// </summary>
	/// <param name="score"></param>
	/// <param name="itemNum"></param>
	/// <returns></returns>
	public Dictionary<int, int> RecordRank(int score, int itemNum = 100)
	{

		List<int> CreatePoints = new List<int>();
		//记录范围内的
		do
		{
			int _tempInt = UnityEngine.Random.Range(score + mMinPlusScore, score + mMaxPlusScore);
			if (!CreatePoints.Contains(_tempInt))
			{
				CreatePoints.Add(_tempInt);
			}
		} while (CreatePoints.Count < itemNum);

		CreatePoints.Sort();

		Dictionary<int, int> _resultScores = new Dictionary<int, int>();
		for (int i = 0, max = CreatePoints.Count; i < max; i++)
		{
			_resultScores.Add(CreatePoints[i], i);
		}
		return _resultScores;
	}

	/// <summary>
	/// 重置排行
	/// </summary>
	/// <param name="targetList"></param>
	public void ResetRank(ref List<string> targetList)
	{
		Dictionary<int, int> _resultScores = new Dictionary<int, int>();
		for (int i = 0, max = targetList.Count; i < max; i++)
		{
			string[] _vt = targetList[i].Split('|');
			_resultScores.Add(int.Parse(_vt[0]), int.Parse(_vt[1]));
		}

		int _nextValue = 0;
		foreach (KeyValuePair<int, int> item in _resultScores)
		{
			bool _isContinue = false;

			do
			{
				_isContinue = true;
			} while (!_isContinue);
			_nextValue++;
		}
	}

	#region 物理时间

	private float mPhyTotalCount = 1800;

	private float mRefreshRankTotalTime = 7200;

	private float mPhyTime = 1800f;

	[HideInInspector]
	public float pPhyTime
	{
		get
		{
			return mPhyTime;
		}
	}

	private float mRefreshRankTime = 0f;


	public void ResetTempData()
	{
		pTempUpMaxSpeed = false;
		pTempDoubleCoin = false;
		pTempShield = false;
		pTempPlusTime = false;
	}


	private void Update()
	{
		mPhyTime -= Time.unscaledDeltaTime;

		if (mPhyTime <= 0)
		{
			mPhyTime = mPhyTotalCount;

			if (pd.GetPropNum((int)EGlobalPropID.Physical) < GlobalInitValue.pPhy)
			{
				pd.AddAll((int)EGlobalPropID.Physical, 1);
				pd.Save();
				SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
			}
		}

		if (pd.pOnLineAwardIndex >= pOnLineTimeSplit.Length)
		{
			pIsGetOnLineAward = false;
			return;
		}

		if (pd.pOnLineAward <= 0)
		{
			pIsGetOnLineAward = true;
		}
		else
		{
			pd.pOnLineAward -= Time.unscaledDeltaTime;
			pIsGetOnLineAward = false;
		}
	}

	private void OnDestroy()
	{
		pd.Save();
	}

	#region 砸蛋活动的属性、

	/// <summary>
	/// 砸蛋标识
	/// </summary>
	public string GoldenEgg = "eggs";

	#endregion

	#endregion


	#region //------获取增减某一项时间


	#endregion

	#endregion
}
