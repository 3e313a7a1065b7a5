/*
 * Boots the game and checks the state it starts in. Then it spends a run, saves, and boots again
 * from a directory holding only that save. GameBoot.Boot returns the save directory, so copying
 * userData.json into a new one shows the values come from the file alone.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartCreatesTheDataAndTheTitle()
	{
		GameBoot.Boot();

		Assert.Equal(11, BoostStatic.list.Count);
		Assert.Equal(new[] { "ch01", "ch02" }, CharStatic.list.ConvertAll(c => c.id));
		Assert.Equal(2, BackgroundStatic.list.Count);
		// Every registered achievement is merged into the user data's list.
		Assert.Equal(DCAchievementOriginalData.dict.Count, GameBoot.Data.userData.achieveList.Count);
		Assert.Same(DCAchievementManager.Instance.achieveEntity, GameBoot.Data.userData.achieveList);
		Assert.Equal(GameState.READY, GameBoot.Data.gameData.GameState);
		Assert.Contains("ch01", GameBoot.Data.userData.purchasedItemList);
		// A first start has no arrows until the refill clock runs; it fills them in the first frame.
		Assert.Equal(5, GameBoot.Data.userData.ArrowNum);
		Assert.NotNull(GameObject.FindGameObjectWithTag("UIAnchor").transform.Find("TitleMenu/SelectGameUI"));
	}

	[Fact]
	public void ARunIsPaidAndTheNextStartReadsTheSaveBack()
	{
		string dir = GameBoot.Boot();
		GameObject.Find("SelectGameUI").SendMessage("ButtonAct_StartGame", "GAME_NORMAL");
		Assert.Equal("GAME_NORMAL", GameControl.Instance.fsm.sentEvents[^1]);
		GameBoot.Data.SaveUserData();

		// One run took an arrow from the starting five and counted one play, and both survive the
		// save and the reload.
		string next = dir + "-next";
		Directory.CreateDirectory(next);
		File.Copy(Path.Combine(dir, "userData.json"), Path.Combine(next, "userData.json"));
		GameBoot.Boot(next);

		Assert.Equal(4, GameBoot.Data.userData.ArrowNum);
		Assert.Equal(1, (int)GameBoot.Data.userData.record.gamePlayCount);
	}
}
