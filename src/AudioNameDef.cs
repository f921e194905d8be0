/// <summary>
/// Holds the string keys of sound clips as public constants plus one array, so callers name a clip
/// through a member instead of a literal. Because each value is const, it is copied into calling
/// code at compile time, and changing one means rebuilding its users. Under ordinal comparison the
/// values are case-sensitive, so pairs such as kaishi and Kaishi, alive and Alive, or gameOpenning
/// and GameOpenning are distinct strings. A member's name need not match its value: Button holds
/// "Button1". GetItemVoice is readonly only as a reference, so its fifteen elements, item_get0
/// through item_get14, can still be overwritten, and its valid indexes run from 0 to 14.
/// </summary>
public class AudioNameDef
{
	public const string jump = "jump";

	public const string luodi = "luodi";

	public const string xiahua = "xiahua";

	public const string qiedao = "qiedao";

	public const string hurt = "hurt";

	public const string alive = "alive";

	public const string show = "show";

	public const string start = "start";

	public const string ingame = "ingame";

	public const string attack = "attack";

	public const string item_bouns = "item_bouns";

	public const string UI_win = "UI_win";

	public const string Continued = "Continued";

	public const string Continued2 = "Continued2";

	public const string Continued3 = "Continued3";

	public const string UI_lose = "UI_lose";

	public const string tanchuang = "tanchuang";

	public const string Countdown = "Countdown";

	public const string gameOpenning = "gameOpenning";

	public const string death = "death";

	public const string chuchang = "chuchang";

	public const string siwan = "siwan";

	public const string huojiang = "huojiang";

	public const string jiesuan = "jiesuan";

	public const string shibai = "shibai";

	public const string fuhuo = "fuhuo";

	public const string changjinglibao = "changjinglibao";

	public const string libaotanchu = "libaotanchu";

	public const string kaishi = "kaishi";

	public const string chongci = "chongci";

	public const string huodexingxing = "huodexingxing";

	public const string Stone = "Stone";

	public const string huangguai = "huangguai";

	public const string hongguai = "hongguai";

	public const string lvguai = "lvguai";

	public const string haolihai = "haolihai";

	public const string PropUP = "PropUP";

	public const string chuchang2 = "chuchang2";

	public const string shengli = "shengli";

	public static readonly string[] GetItemVoice = {
		"item_get0",
		"item_get1",
		"item_get2",
		"item_get3",
		"item_get4",
		"item_get5",
		"item_get6",
		"item_get7",
		"item_get8",
		"item_get9",
		"item_get10",
		"item_get11",
		"item_get12",
		"item_get13",
		"item_get14"
	};

	public const string Background = "Background";

	public const string Background1 = "Background1";

	public const string Background2 = "Background2";

	public const string Background3 = "Background3";

	public const string Background4 = "Background4";

	public const string Background5 = "Background5";

	public const string Button = "Button1";

	public const string Button2 = "Button2";

	public const string Coin = "Coin";

	public const string Shield = "Shield";

	public const string Magnet = "Magnet";

	public const string Sprint = "Sprint";

	public const string Prop = "Prop";

	public const string Drive = "Drive";

	public const string Lose = "Lose";

	public const string Win = "Win";

	public const string Star = "Star";

	public const string GetReward = "GetReward";

	public const string GameOpenning = "GameOpenning";

	public const string Slip = "Slip";

	public const string Gift1 = "Gift1";

	public const string Gift2 = "Gift2";

	public const string Collision = "Collision";

	public const string CollisionCar = "CollisionCar";

	public const string Cutroad = "Cutroad";

	public const string Boom = "Boom";

	public const string Oil = "Oil";

	public const string Alive = "Alive";

	public const string Leap = "Leap";

	public const string Flydown = "Flydown";

	public const string DownThrust = "DownThrust";

	public const string Drift = "Drift";

	public const string ReadyGo = "ReadyGo";

	public const string CountScore = "CountScore";

	public const string StartShow = "StartShow";

	public const string StartSpeak = "StartSpeak";

	public const string StartGame = "StartGame";

	public const string OnlineTip = "OnlineTip";

	public const string AddGas = "AddGas";

	public const string Sell = "Sell";

	public const string Sell2 = "Sell2";

	public const string RabbitStart = "RabbitStart";

	public const string Scan = "Scan";

	public const string AircraftFlight = "AircraftFlight";

	public const string ThrillingPass = "ThrillingPass";

	public const string Kaishi = "Kaishi";

	public const string Fengmi = "Fengmi";

	public const string Zailaiyici = "Zailaiyici";

	public const string Beijing = "Beijing";

	public const string Zhongjiang = "Zhongjiang";

	public const string Noting = "Noting";

	public const string Next = "Next";

	public const string Beijing2 = "Beijing2";

	public const string Lianxian = "Lianxian";

	public const string Guajiang = "Guajiang";

	public const string Shupiao = "Shupiao";

	public const string Xianshi = "Xianshi";

	public const string Beijing3 = "Beijing3";

	public const string Zhuangdong = "Zhuangdong";

	public const string Prop2 = "Prop2";

	public const string trumpet = "trumpet";

	public const string Com_PopUp = "Com_PopUp";

	public const string Mode = "Mode";

	public const string Shop = "Shop";

	public const string Game_SpeedUp = "Game_SpeedUp";

	public const string Game_SpeedDown = "Game_SpeedDown";

	public const string Game_EnergyFull = "Game_EnergyFull";

	public const string Game_EnergyUse = "Game_EnergyUse";

	public const string Game_Fruit = "Game_Fruit";

	public const string Game_Coin = "Game_Coin";

	public const string Game_Crash = "Game_Crash";

	public const string Game_Transform = "Game_Transform";

	public const string Game_Fly = "Game_Fly";

	public const string Game_Land = "Game_Land";

	public const string Game_GetProp = "Game_GetProp";

	public const string Game_Finish = "Game_Finish";

	public const string Game_Time = "Game_Time";

	public const string Game_TimeOut = "Game_TimeOut";

	public const string Vic = "Vic";

	public const string Vic_Title = "Vic_Title";

	public const string Vic_1 = "Vic_1";

	public const string Vic_2 = "Vic_2";

	public const string Vic_3 = "Vic_3";

	public const string Vic_Roll = "Vic_Roll";

	public const string Vic_Rank = "Vic_Rank";

	public const string Car_Update = "Car_Update";

	public const string Reborn = "Reborn";

	public const string VS_1 = "VS_1";

	public const string VS_2 = "VS_2";

	public const string Task = "Task";

	public const string VO_5101_Sell = "VO_5101_Sell";

	public const string VO_5102_Sell2 = "VO_5101_Sell2";

	public const string Game_Corner = "Game_Corner";

	public const string Get = "Get";

	public const string Game_MoreTime = "Game_MoreTime";
}
