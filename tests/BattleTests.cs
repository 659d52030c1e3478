// The maximum challenge (scene_dalligo_maximum) and the real-time battle (scene_dalligo_battle), played
// through their scenes; the opponent is played through the room stand-in.
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static GooglePlayRTM Room { get { return GooglePlayRTM.instance; } }
	/// <summary>
	/// The newest message sent to the opponent, decoded as UTF-8; it throws if nothing has been
	/// sent.
	/// </summary>
	static string LastSent { get { return Encoding.UTF8.GetString(Room.sentToOpponent.Last()); } }
	static void OpponentSends(string message) { Room.OpponentSend(Encoding.UTF8.GetBytes(message)); }

	// The race's 99 s on the stopwatch, in frames of 0.1 s.
	static void Race(System.Func<bool> done)
	{
		// At most 1100 steps of 0.1 s, 110 s of game time, enough for the 99 s race; it stops once
		// done holds and fails if it never does.
		for (int i = 0; i < 1100 && !done(); ++i) Application.Step(0.1f);
		Assert.True(done());
	}

	[Fact]
	public void J31_MaximumChallengeSpendsAGemPicksACarRunsAndPaysTheTier()
	{
		RunScene.Boot(returning: true, a => { a.MyGem = 1; a.MyCoin = 100; });
		var run = RunScene.Load(RunMainLogic.RUSH_MODE.MAXIMUM);
		World.Frames(2);
		World.Click(run.challenge);
		Assert.Equal(0, AppGlobal.self.MyGem);
		Assert.False(run.challenge.GetComponent<UIButton>().isEnabled || run.challengeGiveup.GetComponent<UIButton>().isEnabled);
		string sprite = run.challengeCar.GetComponent<UISprite>().spriteName;
		// "chago_car" is nine characters, so indices 9 and 10 are the car and grade digits:
		// "chago_car21" gives car 2, grade 1. The next line rebuilds the whole name, so a wrong
		// prefix also fails.
		int car = sprite[9] - '0', grade = sprite[10] - '0';
		Assert.Equal("chago_car" + car + grade, sprite);
		Assert.True(run.grades[grade].activeSelf);
		Assert.Equal("car" + car + grade + "(Clone)", run.car.realCar.name);
		Assert.Equal(AppGlobal.self.GetCarSpeedForMaximum(car, grade), run.car.SpeedMax);

		World.Until(() => run.main.GameState == RunMainLogic.GAMESTATE.START);
		Assert.False(run.challenge.transform.parent.gameObject.activeSelf);
		// The tire and motor gauges hold the drawn car's tire and motor: one tick's drain is its share of them.
		var motor = MotorGuageWindowLogic.self.slider;
		World.Until(() => run.tire.value < 0.999f);
		// Each tick drains 0.03 plus 0.01 per run level, and a gauge drops by that drain divided
		// by the car's stat; at run level 0 a tire drop of 0.01 means a tire stat of 3. The first
		// wait passes the first tick, so the next drop is measured whole.
		float tire = run.tire.value, motorValue = motor.value, drain = 0.03f + run.main.runLevel * 0.01f;
		World.Until(() => run.tire.value < tire);
		Assert.Equal(AppGlobal.self.GetCarTire(car, grade), drain / (tire - run.tire.value), 0);
		Assert.Equal(AppGlobal.self.GetCarMotor(car, grade), drain / (motorValue - motor.value), 0);
		World.Frames(40);
		World.Click(run.pauseButton);
		World.Click(run.giveup);
		World.Until(() => run.continueWindow.activeSelf);
		World.Click(run.continueGiveup);
		Assert.True(run.resultWindow.activeSelf);
		Assert.True(AppGlobal.self.resultTotalScore > 0 && AppGlobal.self.resultTotalScore < 100000);
		// 100 coins at boot plus the 50 paid for a score under 100000.
		Assert.Equal(150, AppGlobal.self.MyCoin);
		// The first maximum run's score becomes the best.
		Assert.Equal((int)AppGlobal.self.resultTotalScore, AppGlobal.self.resultTotalScoreBestMaximum);
		var reward = run.resultWindow.transform.Find("RewardCoin");
		World.Until(() => reward.gameObject.activeSelf);
		Assert.Equal("50", reward.Find("RewardCoinValue").GetComponent<UILabel>().text);
		Assert.Equal("150", run.resultWindow.transform.Find("labelMyCoin").GetComponent<UILabel>().text);
	}

	[Fact]
	public void J32_BattleFromFindToResultWonThenLost()
	{
		RunScene.Boot(returning: true, a => { a.MyCoin = 0; a.myCar[0].grade = 1; });
		var run = RunScene.Load(RunMainLogic.RUSH_MODE.BATTLE);
		// The pop-in is over once the invite button is shown and its TweenScale is gone.
		World.Until(() => run.invite.activeSelf && !run.invite.GetComponent<TweenScale>());
		Assert.True(run.tips.All(t => t.activeSelf));
		World.Click(run.findMatch);
		World.Frames(1);
		Assert.Equal(GP_RTM_RoomStatus.ROOM_STATUS_AUTO_MATCHING, Room.currentRoom.status);
		Room.OpponentJoin("opponent");
		World.Until(() => Room.currentRoom.status == GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE);
		Assert.False(run.multiWindow.activeSelf);
		// The player's car goes out as "car:<car>:<grade>"; the opponent's "car:2:1" is what later
		// stands on the podium as car21(Clone).
		Assert.Equal("car:0:0", LastSent);
		OpponentSends("car:2:1");
		World.Until(() => run.main.GameState == RunMainLogic.GAMESTATE.START);
		Assert.False(run.battleHome.activeSelf);
		int sent = Room.sentToOpponent.Count;
		World.Frames(40);
		// Forty frames bring exactly five more messages; the last is "score:<n>", and Substring(6)
		// drops the six-character "score:" to leave a score between 1 and the player's total.
		Assert.Equal(sent + 5, Room.sentToOpponent.Count);
		Assert.InRange(int.Parse(LastSent.Substring(6)), 1, run.main.TotalScore);
		// An opponent score of 1 leaves the player ahead, so this round is a win.
		OpponentSends("score:1");
		Race(() => run.battleResult.activeSelf);
		Assert.Equal("00", run.stopWatch.text);
		Assert.Equal("score:" + AppGlobal.self.resultTotalScore, LastSent);
		Assert.True(run.battleResult.transform.Find("Win").gameObject.activeSelf);
		Assert.Equal("100", run.resultCoin.text);
		Assert.Equal(100, AppGlobal.self.MyCoin);
		Assert.Equal("car00(Clone)", run.stands[0].transform.GetChild(0).name);
		Assert.Equal("car21(Clone)", run.stands[1].transform.GetChild(0).name);
		Assert.All(run.stands, s => Assert.Equal(s.transform.position, s.transform.GetChild(0).position));

		World.Click(run.resultOk);
		World.Until(() => !run.main);
		// After OK the room is left and the battle scene is loaded again, so the second round uses
		// a fresh RunScene.
		Assert.Equal(GP_RTM_RoomStatus.ROOM_VARIANT_DEFAULT, Room.currentRoom.status);
		Assert.Equal("scene_dalligo_battle", Application.loadedLevelName);

		run = RunScene.Load(RunMainLogic.RUSH_MODE.BATTLE);
		World.Until(() => run.invite.activeSelf);
		World.Click(run.invite);
		World.Frames(1);
		Room.OpponentJoin("friend");
		World.Until(() => run.main.GameState == RunMainLogic.GAMESTATE.START);
		// A score no run reaches makes this a loss: 50 coins on top of the 100 already won, and
		// the player's car on Stand1.
		OpponentSends("score:99999999");
		Race(() => run.battleResult.activeSelf);
		Assert.True(run.battleResult.transform.Find("Lose").gameObject.activeSelf);
		Assert.Equal("50", run.resultCoin.text);
		Assert.Equal(150, AppGlobal.self.MyCoin);
		Assert.Equal("car00(Clone)", run.stands[1].transform.GetChild(0).name);
	}

	// Without a gem the challenge draws nothing and offers the store (unpaid); the result pays by the score's
	// tier, from the top down.
	[Fact]
	public void MaximumNeedsAGemAndPaysByScoreTier()
	{
		using var server = ShopScene.Server();
		RunScene.Boot(returning: true, a => { a.MyGem = 0; a.MyCoin = 0; });
		var run = RunScene.Load(RunMainLogic.RUSH_MODE.MAXIMUM);
		World.Frames(2);
		var answer = ShopScene.StoreAnswer();
		World.Click(run.challenge);
		World.Until(() => answer() != null);
		// The store is offered the gem0 item and does not pay, so there is no gem, no draw, and
		// the button stays usable.
		Assert.Equal(("gem0", false), (answer().purchase.SKU, answer().isSuccess));
		Assert.Equal(0, AppGlobal.self.MyGem);
		Assert.True(run.challenge.GetComponent<UIButton>().isEnabled);
		Assert.Null(run.car.realCar);
		Assert.DoesNotContain(run.grades, g => g.activeSelf);

		// Score and coin pairs from the top down: 3999999 paying 800 shows that 4000000 is the
		// least score of the top tier, and 99999 and 0 both get the lowest 50.
		var tiers = new[] { (4000000, 1000), (3999999, 800), (3000000, 800), (1000000, 600), (500000, 400), (300000, 300), (100000, 200), (99999, 50), (0, 50) };
		foreach (var (score, coins) in tiers) {
			int before = AppGlobal.self.MyCoin;
			AppGlobal.self.resultTotalScore = score;
			// Each activation of the result window pays once, so it is hidden again before the
			// next score.
			run.resultWindow.SetActive(true);
			Assert.Equal(before + coins, AppGlobal.self.MyCoin);
			run.resultWindow.SetActive(false);
		}
		Assert.Equal(4000000, AppGlobal.self.resultTotalScoreBestMaximum);
	}

	// Matched through Find: an opponent joins and the race starts.
	static RunScene Matched()
	{
		RunScene.Boot(returning: true, a => a.MyCoin = 0);
		var run = RunScene.Load(RunMainLogic.RUSH_MODE.BATTLE);
		World.Until(() => run.findMatch.activeSelf);
		World.Click(run.findMatch);
		World.Frames(1);
		Room.OpponentJoin("opponent");
		World.Until(() => run.main.GameState == RunMainLogic.GAMESTATE.START);
		return run;
	}

	// Even scores are no win: the loser's 50 coins.
	[Fact]
	public void ATieIsALoss()
	{
		var run = Matched();
		// Waits until the run reaches RESET, then the opponent sends exactly the player's total.
		Race(() => run.main.GameState == RunMainLogic.GAMESTATE.RESET);
		OpponentSends("score:" + run.main.TotalScore);
		Race(() => run.battleResult.activeSelf);
		Assert.True(run.battleResult.transform.Find("Lose").gameObject.activeSelf);
		Assert.Equal(50, AppGlobal.self.MyCoin);
	}

	// Leaving the room while matching starts no race; giving up mid-race leaves the room for the garage, unpaid.
	[Fact]
	public void LeavingOrGivingUpEndsWithoutReward()
	{
		RunScene.Boot(returning: true, a => a.MyCoin = 0);
		var run = RunScene.Load(RunMainLogic.RUSH_MODE.BATTLE);
		World.Until(() => run.findMatch.activeSelf);
		World.Click(run.findMatch);
		World.Frames(1);
		// Leaving right after Find means a later join starts nothing: a hundred frames on, the
		// leave button is disabled, the room is back to default and the run still waits in READY.
		World.Click(run.leaveRoom);
		Room.OpponentJoin("opponent");
		World.Frames(100);
		Assert.False(run.leaveRoom.GetComponent<UIButton>().isEnabled);
		Assert.Equal(GP_RTM_RoomStatus.ROOM_VARIANT_DEFAULT, Room.currentRoom.status);
		Assert.Equal(RunMainLogic.GAMESTATE.READY, run.main.GameState);

		run = Matched();
		World.Click(run.battleGiveup);
		// Giving up leaves the room within the click, before the garage scene loads, and pays no
		// coins.
		Assert.Equal(GP_RTM_RoomStatus.ROOM_VARIANT_DEFAULT, Room.currentRoom.status);
		World.Until(() => Application.loadedLevelName == "scene_chago");
		Assert.Equal(0, AppGlobal.self.MyCoin);
	}
}
