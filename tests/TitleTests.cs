using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void J1_BootWakesAppGlobalWithTheCarTables()
	{
		World.Fresh();
		TitleScene.Load();
		World.Frames(2);
		Assert.NotNull(AppGlobal.self);
		Assert.Equal(6, AppGlobal.self.carInfo.Length);
		Assert.True(AppGlobal.self.carInfo[5][4].priceCoin > AppGlobal.self.carInfo[0][0].priceCoin);
		Assert.Equal(0, AppGlobal.self.myCarID);
	}
}
