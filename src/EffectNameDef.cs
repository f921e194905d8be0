/// <summary>
/// Maps effect names to the string identifiers of effect assets, as constants plus the
/// EffAdvanceName array. Some constants share a value: Jet and Begin_Jet are the same string, as
/// are Mark and Jeep_SwitchLine, so either name reaches the same asset. EffAdvanceName repeats
/// seventeen identifiers as literals instead of referencing the constants, so editing a constant
/// does not update the array. The array lists Jet's value twice, once for Jet and once for
/// Begin_Jet. The field is neither const nor readonly, so any code can replace the array or change
/// its elements.
/// </summary>
public class EffectNameDef
{
	public const string Jet = "EScene_CM_01_002";

	public const string Small_Jet = "30002";

	public const string Plane_Jet = "30003";

	public const string Begin_Jet = "EScene_CM_01_002";

	public const string SlowDown = "EScene_CM_01_003";

	public const string Change_Body = "30004";

	public const string PhyCollision = "10022";

	public const string Collision = "10004";

	public const string AnimalRunout = "10028";

	public const string JetFire = "10003_01";

	public const string Magnet = "10005";

	public const string EatProp = "10002";

	public const string TrampolineGround = "EScene_CM_01_004";

	public const string Shield = "EScene_CM_01_005";

	public const string EatCoin = "10008";

	public const string EatEnergy = "EScene_CM_01_001";

	public const string CarCrash = "10009";

	public const string Trampoline = "10011";

	public const string RocketFire = "10012";

	public const string AddEnergy = "10013";

	public const string DriftingMark = "20010";

	public const string GoldAward = "10025";

	public const string Mark = "14101_10039";

	public const string Motorcycle_SwitchLine = "12101_10038";

	public const string Airship_SwitchLine = "13101_10039";

	public const string Jeep_SwitchLine = "14101_10039";

	public const string Scooter_SwitchLine = "15101_10038";

	public const string SpeedLine1 = "UI_10006";

	public const string SpeedLine2 = "UI_10002";

	public const string SpeedLineSmallJet = "EScamera_1";

	public const string SpeedLineClickJet = "EScamera_2";

	public const string SpeedLinePlane = "EScamera_3";

	public const string SandStormEff = "EScamera_5";

	public const string SnowEff = "EScamera_6";

	public const string RainEff = "EScamera_7";

	public static string[] EffAdvanceName = new string[]
	{
		"EScene_CM_01_002",
		"30002",
		"30003",
		"30004",
		"10022",
		"10004",
		"10005",
		"10002",
		"EScene_CM_01_004",
		"10011",
		"UI_10006",
		"UI_10002",
		"10008",
		"EScene_CM_01_005",
		"EScene_CM_01_002",
		"EScamera_2",
		"EScamera_1"
	};
}
