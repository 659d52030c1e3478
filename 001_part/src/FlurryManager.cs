/*
 * Reports store and garage actions to Flurry as fixed event names with no parameters, one public
 * method per action. Awake publishes the instance through the static self, so other scripts can
 * call FlurryManager.self.LogEventBy... directly, and Start then opens the Flurry session with
 * apiKey. Unity runs every Awake before any Start, so self is already set when other scripts'
 * Start runs, but the session opens only in this object's own Start. Each method has a twin of the
 * same name in GoogleAnalytics, so calling the matching pair reports one action to both services.
 */
using UnityEngine;

public class FlurryManager : MonoBehaviour
{
	/// <summary>
	/// Holds the instance from the latest Awake, so if two FlurryManager objects exist, the later
	/// one overwrites the earlier.
	/// </summary>
	public static FlurryManager self;
	/// <summary>
	/// Only Start reads this, when the session opens, so changing it after Start does not affect
	/// the open session.
	/// </summary>
	private string apiKey = "YOUR_FLURRY_API_KEY";

	private void Awake()
	{
		self = this;
	}

	private void Start()
	{
		 FlurryAndroidBinding.StartSession(apiKey);
	}

	/// <summary>
	/// Only the string is sent, with no parameters, so each tier or item needs its own method and
	/// string.
	/// </summary>
	public void LogEventByRebuildCar()
	{
		 FlurryAndroidBinding.logEvent("rebuild car");
	}
	
	public void LogEventByPurchaseCar()
	{
		 FlurryAndroidBinding.logEvent("purchase car");
	}
	
	public void LogEventByUpgradeCarWithCoin()
	{
		 FlurryAndroidBinding.logEvent("upgrade car with coin");
	}
	
	public void LogEventByUpgradeCarWithGem()
	{
		 FlurryAndroidBinding.logEvent("upgrade car with gem");
	}

	/// <summary>
	/// Coin and gem tiers are numbered 0 to 5, while the powerup tiers below run 1 to 5. A new tier
	/// needs a method here and its twin in GoogleAnalytics.
	/// </summary>
	public void LogEventByPurchaseCoin0()
	{
		 FlurryAndroidBinding.logEvent("purchase coin0");
	}
	
	public void LogEventByPurchaseCoin1()
	{
		 FlurryAndroidBinding.logEvent("purchase coin1");
	}
	
	public void LogEventByPurchaseCoin2()
	{
		 FlurryAndroidBinding.logEvent("purchase coin2");
	}
	
	public void LogEventByPurchaseCoin3()
	{
		 FlurryAndroidBinding.logEvent("purchase coin3");
	}
	
	public void LogEventByPurchaseCoin4()
	{
		 FlurryAndroidBinding.logEvent("purchase coin4");
	}
	
	public void LogEventByPurchaseCoin5()
	{
		 FlurryAndroidBinding.logEvent("purchase coin5");
	}
	
	public void LogEventByPurchaseGem0()
	{
		 FlurryAndroidBinding.logEvent("purchase gem0");
	}
	
	public void LogEventByPurchaseGem1()
	{
		 FlurryAndroidBinding.logEvent("purchase gem1");
	}
	
	public void LogEventByPurchaseGem2()
	{
		 FlurryAndroidBinding.logEvent("purchase gem2");
	}
	
	public void LogEventByPurchaseGem3()
	{
		 FlurryAndroidBinding.logEvent("purchase gem3");
	}
	
	public void LogEventByPurchaseGem4()
	{
		 FlurryAndroidBinding.logEvent("purchase gem4");
	}
	
	public void LogEventByPurchaseGem5()
	{
		 FlurryAndroidBinding.logEvent("purchase gem5");
	}

	public void LogEventByPurchaseBooster()
	{
		 FlurryAndroidBinding.logEvent("purchase booster");
	}
	
	public void LogEventByPurchaseShield()
	{
		 FlurryAndroidBinding.logEvent("purchase shield");
	}

	public void LogEventByPowerupsSpeed1()
	{
		 FlurryAndroidBinding.logEvent("powerups speed1");
	}
	
	public void LogEventByPowerupsSpeed2()
	{
		 FlurryAndroidBinding.logEvent("powerups speed2");
	}
	
	public void LogEventByPowerupsSpeed3()
	{
		 FlurryAndroidBinding.logEvent("powerups speed3");
	}
	
	public void LogEventByPowerupsSpeed4()
	{
		 FlurryAndroidBinding.logEvent("powerups speed4");
	}
	
	public void LogEventByPowerupsSpeed5()
	{
		 FlurryAndroidBinding.logEvent("powerups speed5");
	}
	
	public void LogEventByPowerupsTire1()
	{
		 FlurryAndroidBinding.logEvent("powerups tire1");
	}
	
	public void LogEventByPowerupsTire2()
	{
		 FlurryAndroidBinding.logEvent("powerups tire2");
	}
	
	public void LogEventByPowerupsTire3()
	{
		 FlurryAndroidBinding.logEvent("powerups tire3");
	}
	
	public void LogEventByPowerupsTire4()
	{
		 FlurryAndroidBinding.logEvent("powerups tire4");
	}
	
	public void LogEventByPowerupsTire5()
	{
		 FlurryAndroidBinding.logEvent("powerups tire5");
	}
	
	public void LogEventByPowerupsBattery1()
	{
		 FlurryAndroidBinding.logEvent("powerups battery1");
	}
	
	public void LogEventByPowerupsBattery2()
	{
		 FlurryAndroidBinding.logEvent("powerups battery2");
	}
	
	public void LogEventByPowerupsBattery3()
	{
		 FlurryAndroidBinding.logEvent("powerups battery3");
	}
	
	public void LogEventByPowerupsBattery4()
	{
		 FlurryAndroidBinding.logEvent("powerups battery4");
	}
	
	public void LogEventByPowerupsBattery5()
	{
		 FlurryAndroidBinding.logEvent("powerups battery5");
	}
	
	public void LogEventByPowerupsMotor1()
	{
		 FlurryAndroidBinding.logEvent("powerups motor1");
	}
	
	public void LogEventByPowerupsMotor2()
	{
		 FlurryAndroidBinding.logEvent("powerups motor2");
	}
	
	public void LogEventByPowerupsMotor3()
	{
		 FlurryAndroidBinding.logEvent("powerups motor3");
	}
	
	public void LogEventByPowerupsMotor4()
	{
		 FlurryAndroidBinding.logEvent("powerups motor4");
	}
	
	public void LogEventByPowerupsMotor5()
	{
		 FlurryAndroidBinding.logEvent("powerups motor5");
	}

	/// <summary>
	/// The strings read "skill powerups" although the methods are named SkillUp: callers go by the
	/// method name, and reports go by the string.
	/// </summary>
	public void LogEventBySkillUpCoin()
	{
		 FlurryAndroidBinding.logEvent("skill powerups coin");
	}
	
	public void LogEventBySkillUpBolt()
	{
		 FlurryAndroidBinding.logEvent("skill powerups bolt");
	}
	
	public void LogEventBySkillUpBooster()
	{
		 FlurryAndroidBinding.logEvent("skill powerups booster");
	}
	
	public void LogEventBySkillUpKlaxon()
	{
		 FlurryAndroidBinding.logEvent("skill powerups klaxon");
	}
}
