/*
 * Drives the menu scenes with Play taps and presses and checks where each button leads, how cave
 * browsing and purchases unlock play, the item shop and the animated menu effects. A scene that
 * cannot load shows up only as a no such scene line in Host.said. PlayerPrefs keys such as current
 * extreme id and selecteditem carry choices from one scene load to the next.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void ModeSelectOpensEachMode()
	{
		Open("mode_select");
		Play.Tap("extremeMode");
		Assert.Equal("levelselectionextreme", Application.loadedLevelName);
		// Each tap leaves the scene, so mode_select is opened again before the next tap.
		Open("mode_select");
		Play.Tap("shopMode");
		Assert.Equal("item_shop", Application.loadedLevelName);
		Open("mode_select");
		Play.Tap("classicMode");
		Assert.True(Said("no such scene: levelselection"));
	}

	[Fact]
	public void ModeSelectIgnoresAReleaseWhosePressWasOnAnotherScreen()
	{
		Open("in_app_purchase");
		// The press starts on the purchase screen and the release lands on extremeMode after
		// mode_select loads. Staying put shows that a release counts only with a press made in the
		// same scene.
		Play.Press(300, 10);
		Host.Load("mode_select");
		Rect r = Play.Button("extremeMode").screenRect;
		Input.mousePosition = new Vector3(r.x + 1, r.y + 1, 0);
		Play.Release();
		Assert.Equal("mode_select", Application.loadedLevelName);
	}

	[Fact]
	public void CaveBrowsingShowsTheCaveAndSavesTheChoice()
	{
		Open("levelselectionextreme");
		// The score is stored after the scene starts, and two more frames must bring it onto the
		// screen.
		PlayerPrefs.SetInt("extreme score" + Scenes.Cave, 120);
		Host.RunFrames(2);
		Assert.Contains("Ice Cave", Play.Screen());
		Assert.Contains("120 PTS", Play.Screen());
		Assert.False(Shown("buttonPrevEpisode"));
		// Play stays hidden while the browse animates. Forty frames later the lava cave must be
		// selected, with the background at -1 and id 1 saved.
		Play.Tap("buttonNextEpisode");
		Assert.False(Shown("buttonPlay"));
		Host.RunFrames(40);
		Assert.Equal("Lava Cave", Text("selectedLevelName"));
		Assert.Equal(-1, GameObject.Find("background").transform.position.x, 2);
		Assert.Equal(1, PlayerPrefs.GetInt("current extreme id "));
		Assert.False(Shown("buttonNextEpisode"));
		Assert.True(Shown("buttonPrevEpisode"));
		Open("levelselectionextreme", 2);
		Assert.Equal("Lava Cave", Text("selectedLevelName"));
	}

	[Fact]
	public void AnUnlockedCaveStartsItsSceneOrTheTutorial()
	{
		Open("levelselectionextreme", 2);
		Play.Tap("buttonTutorial");
		Assert.True(Said("no such scene: help"));
		Play.Tap("buttonPlay");
		Assert.Equal(Scenes.Cave, Application.loadedLevelName);
	}

	[Fact]
	public void ALockedCaveUnlocksOnlyThroughAPurchase()
	{
		// Cave id 1 opens locked. Reloading without a purchase keeps it locked, and once cave2 is
		// bought a reload unlocks it.
		PlayerPrefs.SetInt("current extreme id ", 1);
		Open("levelselectionextreme", 2);
		Assert.True(Shown("buttonGetMore") && Shown("buttonBuyFull") && Shown("buttonFreeCoins"));
		Assert.False(Shown("buttonPlay"));
		LevelSelectionExtreme selection = Find<LevelSelectionExtreme>();
		selection.reloadEpisodes = true;
		Host.RunFrames(2);
		Assert.False(Shown("buttonPlay"));
		TapJoyController.SetPurchasesForTest("cave2");
		selection.reloadEpisodes = true;
		Host.RunFrames(2);
		Assert.True(Shown("buttonPlay"));
		Assert.False(Shown("buttonGetMore"));
	}

	[Fact]
	public void ItemShopSellsSelectsAndLeaves()
	{
		Open("item_shop", 2);
		Assert.True(Shown("climber.selectedButton"));
		Play.Tap("ninja.unlockButton");
		Assert.True(Said("TapJoy: the virtual goods store was asked for"));
		Assert.False(Shown("ninja.selectButton"));
		TapJoyController.SetPurchasesForTest("ninja");
		Open("item_shop", 2);
		Play.Tap("ninja.selectButton");
		Host.Frame();
		Assert.Equal("ninja", PlayerPrefs.GetString("selecteditem"));
		Assert.True(Shown("ninja.selectedButton") && Shown("climber.selectButton"));
		// With the static choice cleared, the cave must still spawn the ninja, so the choice comes
		// from the saved selecteditem.
		ControlBasics.selectedItemName = "";
		Open(Scenes.Cave);
		Assert.Equal("player ninja", Play.Player().name);
		Open("item_shop");
		Play.Tap("getCoinsButton");
		Assert.Equal("in_app_purchase", Application.loadedLevelName);
		Play.Tap("exitButton");
		Assert.Equal("mode_select", Application.loadedLevelName);
		Open("item_shop");
		Play.Tap("exitButton");
		Assert.Equal("mode_select", Application.loadedLevelName);
	}

	[Fact]
	public void MenuEffectsEaseFollowAndDrag()
	{
		Open("mode_select", 10);
		Transform model = GameObject.Find("model").transform;
		float early = model.forward.x;
		Host.RunFrames(200);
		Assert.True(model.forward.x > early && early > 0);
		Input.mousePosition = new Vector3(480, 320, 0);
		Host.Frame();
		// Vectors are compared as strings, so Vector3's rounded printout hides small float
		// differences.
		Assert.Equal(new Vector3(0.5f, 0.5f, 10).ToString(), GameObject.Find("backgroundMouse").transform.position.ToString());
		Open("item_shop");
		// The drag runs from x 400 to 100, yet the slider is expected at -100 / 480 * 2, about
		// -0.417.
		Play.Press(400, 20);
		Play.Press(100, 20);
		Host.RunFrames(60);
		Play.Release();
		Assert.Equal(-100f / 480 * 2, GameObject.Find("itemSlider").transform.position.x, 3);
	}
}
