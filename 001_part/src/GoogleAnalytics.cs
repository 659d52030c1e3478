/*
 * Reports the same store and garage actions as FlurryManager to Google Analytics, but sends each
 * one as a category, action and label triple rather than a single string. Awake publishes the
 * instance in self, starts tracking on the AndroidGoogleAnalytics singleton and sets the tracker
 * ID. All of this runs before any other script's Start, so events sent from Start or later go
 * through a tracker that is already configured. Every LogEventBy method makes one SendEvent call
 * with literal strings and returns, and none of them keeps state. PurchaseTackingExample instead
 * reports a sale as a transaction plus an item that share one transaction ID.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last GoogleAnalytics object to wake wins, and callers reach the methods
	/// through it.
	/// </summary>
	public static GoogleAnalytics self;
	
	private void Awake()
	{
		self = this;
		// StartTracking runs before SetTrackerID on the same shared singleton, which every later
		// call in this class also uses.
		SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();
			
		SA_Singleton<AndroidGoogleAnalytics>.instance.SetTrackerID ("UA-00000000-0");
	}

	private void Start()
	{
	}
	
	/// <summary>
	/// Every argument is a literal, so each call reports an identical transaction and item
	/// regardless of what was bought.
	/// </summary>
	public void PurchaseTackingExample() {
		
		// create new transaction
		SA_Singleton<AndroidGoogleAnalytics>.instance.CreateTransaction ("0_123456", "In-app Store", 2.1f, 0.17f, 0f, "USD");
		
		// add an item to the transaction
		// transaction ID is the same that is passed into createTransacion method.
		SA_Singleton<AndroidGoogleAnalytics>.instance.CreateItem ("0_123456", "1000 coins", "coin0", "Game expansions", 1.99f, 1, "USD");

	}
	
	/// <summary>
	/// Send event by rebuilding car.
	/// </summary>
	public void LogEventByRebuildCar() { 
		// Rebuild is the only event under the Game category, and every other method here uses
		// Store, so a category filter on Store leaves rebuilds out.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Game", "Car", "Rebuild car");
	}
	
	/// <summary>
	/// Send event by purchase car.
	/// </summary>
	public void LogEventByPurchaseCar() {
		// The action groups related labels: Car holds the purchase and both upgrade events, so a
		// report on action Car counts all three together.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Car", "Purchase car");
	}
	
	/// <summary>
	/// Send event by upgrade car with coin.
	/// </summary>
	public void LogEventByUpgradeCarWithCoin() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Car", "Upgrade car with coin");
	}
	
	/// <summary>
	/// Send event by upgrade car with gem.
	/// </summary>
	public void LogEventByUpgradeCarWithGem() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Car", "Upgrade car with gem");
	}

	/// <summary>
	/// Send event by purchase coin0.
	/// </summary>
	public void LogEventByPurchaseCoin0() {
		// Example: LogEventByPurchaseCoin2 sends category Store, action Coin and label "Purchase
		// coin2", whereas its FlurryManager twin sends the single name "purchase coin2". The
		// labels here are capitalized.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Coin", "Purchase coin0");
	}

	/// <summary>
	/// Send event by purchase coin1.
	/// </summary>
	public void LogEventByPurchaseCoin1() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Coin", "Purchase coin1");
	}
	
	/// <summary>
	/// Send event by purchase coin2.
	/// </summary>
	public void LogEventByPurchaseCoin2() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Coin", "Purchase coin2");
	}
	
	/// <summary>
	/// Send event by purchase coin3.
	/// </summary>
	public void LogEventByPurchaseCoin3() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Coin", "Purchase coin3");
	}
	
	/// <summary>
	/// Send event by purchase coin4.
	/// </summary>
	public void LogEventByPurchaseCoin4() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Coin", "Purchase coin4");
	}
	
	/// <summary>
	/// Send event by purchase coin5.
	/// </summary>
	public void LogEventByPurchaseCoin5() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Coin", "Purchase coin5");
	}
	
	/// <summary>
	/// Send event by purchase gem0.
	/// </summary>
	public void LogEventByPurchaseGem0() {
		// Gem tiers mirror the coin tiers, 0 to 5, under action Gem, and the tier number exists
		// only inside the label text.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Gem", "Purchase gem0");
	}
	
	/// <summary>
	/// Send event by purchase gem1.
	/// </summary>
	public void LogEventByPurchaseGem1() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Gem", "Purchase gem1");
	}
	
	/// <summary>
	/// Send event by purchase gem2.
	/// </summary>
	public void LogEventByPurchaseGem2() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Gem", "Purchase gem2");
	}
	
	/// <summary>
	/// Send event by purchase gem3.
	/// </summary>
	public void LogEventByPurchaseGem3() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Gem", "Purchase gem3");
	}
	
	/// <summary>
	/// Send event by purchase gem4.
	/// </summary>
	public void LogEventByPurchaseGem4() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Gem", "Purchase gem4");
	}
	
	/// <summary>
	/// Send event by purchase gem5.
	/// </summary>
	public void LogEventByPurchaseGem5() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Gem", "Purchase gem5");
	}
	
	/// <summary>
	/// Send event by purchase booster.
	/// </summary>
	public void LogEventByPurchaseBooster() {
		// Booster and shield share action Item, which keeps them apart from the Skill booster
		// event further down, since that one is told apart by its action.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Item", "Purchase booster");
	}
	
	/// <summary>
	/// Send event by purchase shield.
	/// </summary>
	public void LogEventByPurchaseShield() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Item", "Purchase shield");
	}
	
	/// <summary>
	/// Send event by powerups speed1.
	/// </summary>
	public void LogEventByPowerupsSpeed1() {
		// All twenty powerup upgrades share action Powerups, and the part and level (speed, tire,
		// battery or motor, 1 to 5) appear only in the label, so grouping by part means parsing
		// the label.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups speed1");
	}
	
	/// <summary>
	/// Send event by powerups speed2.
	/// </summary>
	public void LogEventByPowerupsSpeed2() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups speed2");
	}
	
	/// <summary>
	/// Send event by powerups speed3.
	/// </summary>
	public void LogEventByPowerupsSpeed3() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups speed3");
	}
	
	/// <summary>
	/// Send event by powerups speed4.
	/// </summary>
	public void LogEventByPowerupsSpeed4() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups speed4");
	}
	
	/// <summary>
	/// Send event by powerups speed5.
	/// </summary>
	public void LogEventByPowerupsSpeed5() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups speed5");
	}
	
	/// <summary>
	/// Send event by powerups tire1.
	/// </summary>
	public void LogEventByPowerupsTire1() {
		// Tire levels follow the same label pattern as speed: Powerups plus the part name and
		// level.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups tire1");
	}
	
	/// <summary>
	/// Send event by powerups tire2.
	/// </summary>
	public void LogEventByPowerupsTire2() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups tire2");
	}
	
	/// <summary>
	/// Send event by powerups tire3.
	/// </summary>
	public void LogEventByPowerupsTire3() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups tire3");
	}
	
	/// <summary>
	/// Send event by powerups tire4.
	/// </summary>
	public void LogEventByPowerupsTire4() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups tire4");
	}
	
	/// <summary>
	/// Send event by powerups tire5.
	/// </summary>
	public void LogEventByPowerupsTire5() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups tire5");
	}
	
	/// <summary>
	/// Send event by powerups battery1.
	/// </summary>
	public void LogEventByPowerupsBattery1() {
		// Battery labels continue the pattern, and no powerup part has a method for level 0.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups battery1");
	}
	
	/// <summary>
	/// Send event by powerups battery2.
	/// </summary>
	public void LogEventByPowerupsBattery2() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups battery2");
	}
	
	/// <summary>
	/// Send event by powerups battery3.
	/// </summary>
	public void LogEventByPowerupsBattery3() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups battery3");
	}
	
	/// <summary>
	/// Send event by powerups battery4.
	/// </summary>
	public void LogEventByPowerupsBattery4() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups battery4");
	}
	
	/// <summary>
	/// Send event by powerups battery5.
	/// </summary>
	public void LogEventByPowerupsBattery5() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups battery5");
	}
	
	/// <summary>
	/// Send event by powerups motor1.
	/// </summary>
	public void LogEventByPowerupsMotor1() {
		// Motor levels 1 to 5 complete the twenty Powerups labels.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups motor1");
	}
	
	/// <summary>
	/// Send event by powerups motor2.
	/// </summary>
	public void LogEventByPowerupsMotor2() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups motor2");
	}
	
	/// <summary>
	/// Send event by powerups motor3.
	/// </summary>
	public void LogEventByPowerupsMotor3() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups motor3");
	}
	
	/// <summary>
	/// Send event by powerups motor4.
	/// </summary>
	public void LogEventByPowerupsMotor4() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups motor4");
	}
	
	/// <summary>
	/// Send event by powerups motor5.
	/// </summary>
	public void LogEventByPowerupsMotor5() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Powerups", "Powerups motor5");
	}

	/// <summary>
	/// Send event by skill powerups coin.
	/// </summary>
	public void LogEventBySkillUpCoin() {
		// Skill labels also start with "Powerups", so "Powerups coin" is told apart from the
		// powerup upgrades only by action Skill, not by its label.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Skill", "Powerups coin");
	}
	
	/// <summary>
	/// Send event by skill powerups bolt.
	/// </summary>
	public void LogEventBySkillUpBolt() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Skill", "Powerups bolt");
	}
	
	/// <summary>
	/// Send event by skill powerups booster.
	/// </summary>
	public void LogEventBySkillUpBooster() {
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Skill", "Powerups booster");
	}
	
	/// <summary>
	/// Send event by skill powerups klaxon.
	/// </summary>
	public void LogEventBySkillUpKlaxon() {
		// Klaxon is the last skill event, and a new skill needs a method here and its twin in
		// FlurryManager.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Store", "Skill", "Powerups klaxon");
	}
}
