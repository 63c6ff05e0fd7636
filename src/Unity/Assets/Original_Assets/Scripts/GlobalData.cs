/*
 * Holds shared constants: string keys for stored player, score and car-upgrade values, plus one
 * award amount.
 */
using UnityEngine;

public class GlobalData : MonoBehaviour {
	
	/// <summary>
	/// The INT, FLOAT or BOOL in each name marks the value type the key is meant to hold; changing
	/// a string leaves values saved under the old one unreachable.
	/// </summary>
	public const string KEY_INT_PLAYER_CRASH_ALLOWANCE = "KeyPlayerCrashAllowance";
	public const string KEY_INT_PLAYER_LAST_ACHEIVED_LEVEL = "KeyLastAchievedLevel";
	public const string KEY_INT_STAGE = "KeyStage";

	/******* SCORES *******/
	public const string KEY_INT_TOTAL_SCORE = "KeyTotalScore";
	/// <summary>
	/// Constants are resolved at compile time, so GlobalData.KEY_... can be read without any
	/// instance of this component.
	/// </summary>
	public const string KEY_INT_TOTAL_MONEY = "KeyTotalMoney";
	public const string KEY_FLOAT_TOTAL_DISTANCE = "KeyTotalDistance";
	public const string KEY_INT_BEST_SPEED = "KeyBestSpeed";
	public const string KEY_FLOAT_BEST_DISTANCE = "KeyBestDistance";
	public const string KEY_INT_BEST_OBJECT_COLLECTED = "KeyBestObjectCollected";
	public const string KEY_FLOAT_BEST_DRIFT_TIME = "KeyBestDriftTime";
	public const string KEY_INT_BEST_SCORE = "KeyBestScore";
	
	/******** CAR UPGRADES ********/
	public const string KEY_INT_CAR_COLOR_INDEX = "KeyCarColorIndex";
	/// <summary>
	/// Upgrade levels and indexes use INT keys, while feature toggles use BOOL keys.
	/// </summary>
	public const string KEY_INT_CAR_SPOILER_INDEX = "KeyCarSpoilerIndex";
	public const string KEY_INT_CAR_STEERING_WHEEL_LEVEL = "KeyCarSteeringWheelLevel";
	public const string KEY_INT_CAR_DRIFT_LEVEL = "KeyCarDriftLevel";
	public const string KEY_INT_CAR_MOTOR_PEEK_PERFORMANCE_LEVEL = "KeyCarMotorPeekPerformanceLevel";
	public const string KEY_INT_CAR_BRAKE_MAX_LEVEL = "KeyCarBrakeMaxLevel";
	public const string KEY_INT_CAR_ESP_LEVEL = "KeyCarEspLevel";
	public const string KEY_INT_CAR_HEIGHT_LEVEL = "KeyCarHeightLevel";
	public const string KEY_BOOL_CAR_HAS_ABS = "KeyCarHasAbs";
	public const string KEY_BOOL_CAR_HAS_TC = "KeyCarHasTc";
	public const string KEY_BOOL_CAR_HAS_ESP = "KeyCarHasEsp";
	public const string KEY_BOOL_CAR_HAS_SKIDMARKS = "KeyCarHasSkidmarks";
	public const string KEY_BOOL_CAR_HAS_DAMAGE = "KeyCarHasDamage";
	public const string KEY_BOOL_CAR_HAS_SMOKE = "KeyCarHasSmoke";

	/// <summary>
	/// Unlike the others, this is an amount and not a storage key.
	/// </summary>
	public const int NEAR_MISS_AWARD = 1000;
}
