/*
 * Gathers shared settings: pool names, the 1280 by 720 reference resolution, a camera distance,
 * two gift ids and a save folder.
 */
using UnityEngine;

public class GameParam
{
	public const string ITEM_POOL = "ItemPool";

	public const string ROAD_POOL = "RoadPool";

	public const string SCENERY_POOL = "SceneryPool";

	public const string EFFECT_POOL = "EffectPool";

	public const string CharaterPool = "CharaterPool";

	public const string HEROPool = "HeroPool";

	public const int DEFAULT_SCREEN_WIDTH = 1280;

	public const int DEFAULT_SCREEN_HEIGHT = 720;

	public const float DEFAULT_SCREEN_WIDTH_F = 1280f;

	public const float DEFAULT_SCREEN_HEIGHT_F = 720f;

	/// <summary>
	/// Equals 1280 divided by 720, rounded to float precision.
	/// </summary>
	public const float DEFAULT_ASPECT_RATIO = 1.77777779f;

	/// <summary>
	/// This is static rather than const because Application.persistentDataPath is only known at run
	/// time, and it is read once when GameParam's static fields initialize.
	/// </summary>
	public static string DEFAULT_SAVE_PATH = Application.persistentDataPath;

	public const float CAMERA_DISTANCE = 15.4f;

	public const int GIFT_PINK_DOG = 50001;

	public const int GIFT_MONKEY = 50003;
}
