/*
 * Checks the game's jobs outside the puzzles on rooms 33 and 34: the store button and its help
 * tab, the bought hint and skip, background music and the arrow to the next room. The constructor
 * puts the store, character window and tutorial under one object for every test. Each test then
 * adds the control it drives, runs Frames so its behaviours start, acts, and reads the results,
 * including GameAnalytics.Events.
 */
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>The jobs beyond the rooms: the store, bought help and skip, music, next-room arrow.</summary>
public class GameTests : World
{
	readonly StoreController store;
	readonly CharacterController character;

	public GameTests() : base(33, 34)
	{
		store = Add<StoreController>("Store", gm.gameObject);
		Add<Animator>(store.gameObject);
		store.popupBackground = Add<Animator>("Background", store.gameObject);
		store.helpTab = Add<TipsWindowTabController>("HelpTab", store.gameObject);
		store.skipTab = Add<TipsWindowTabController>("SkipTab", store.gameObject);
		character = Add<CharacterController>("Character", gm.gameObject);
		character.character = new GameObject("Window");
		// The window starts hidden so that showing it, and hiding it again, shows in activeSelf.
		character.character.SetActive(false);
		Add<TutorialManager>("Tutorial", gm.gameObject);
	}

	[Fact]
	public void StoreButtonOpensHelpTabAndSendsEvent()
	{
		StoreButton button = Add<StoreButton>("StoreButton", gm.gameObject);
		button.uiItem = Add<tk2dUIItem>(button.gameObject);
		Frames();
		character.ShowCharacter(1, CharacterTab.MESSAGE);
		button.uiItem.Click();
		Assert.False(character.character.activeSelf);
		Assert.True(store.helpTab.gameObject.activeSelf);
		Assert.False(store.skipTab.gameObject.activeSelf);
		// The event carries 33f, matching room 33, the first room built.
		Assert.Equal(("StoreShow", 33f), GameAnalytics.Events[0]);
	}

	[Fact]
	public void BoughtHelpShowsTheRoomsHint()
	{
		StoreBuyHelpButton help = Add<StoreBuyHelpButton>("Help", gm.gameObject);
		VideoTutorial video = Add<VideoTutorial>(gm.rooms[1].tutorialAnimator.gameObject);
		video.video = new GameObject("Video");
		video.video.SetActive(false);
		room.tutorialAnimator.transform.localPosition = new Vector3(5, 2, 0);
		gm.rooms[1].tutorialMessageId = 7;
		Frames();
		help.BuyTip();
		// From (5, 2, 0) the hint animator is expected at (0, 2, -50): x reset to 0, y kept, z set
		// to -50.
		Assert.Equal(new Vector3(0, 2, -50), room.tutorialAnimator.transform.localPosition);
		Assert.False(store.helpTab.gameObject.activeSelf);
		Assert.Equal(("BuyHelp", 33f), GameAnalytics.Events[0]);
		// The same purchase then takes other paths: in room 34 a VideoTutorial turns its video on,
		// and with no tutorial animator the character window opens on message 7.
		gm.activeRoomIndex = 1;
		help.BuyTip();
		Assert.True(video.video.activeSelf);
		gm.rooms[1].tutorialAnimator = null;
		help.BuyTip();
		Assert.True(character.character.activeSelf);
		Assert.Equal(7, character.messageId);
	}

	[Fact]
	public void BoughtSkipOpensTheDoorAndSavesAsASolve()
	{
		StoreBuySkipButton skip = Add<StoreBuySkipButton>("Skip", gm.gameObject);
		skip.gameManager = gm;
		Frames();
		skip.BuyTip();
		AssertOpened(33);
		Assert.Equal("BuySkip", GameAnalytics.Events[0].eventName);
	}

	[Fact]
	public void MusicSwitchesOffAndOnAndIsRemembered()
	{
		Sound sound = Add<Sound>("Sound", gm.gameObject);
		sound.backgroundAudio = Add<AudioSource>("Music", gm.gameObject);
		sound.icon = Sprite("Icon", gm.gameObject, "music", "musicOff").gameObject;
		Frames();
		Assert.True(sound.backgroundAudio.isPlaying);
		sound.CheckSound();
		Assert.False(sound.backgroundAudio.isPlaying);
		// The pref reads 1 while the music is off and 2 while it is on; a second Sound started
		// with the pref at 1 keeps the music stopped.
		Assert.Equal(1, Pref("Sound"));
		Assert.Equal("musicOff", sound.icon.GetComponent<tk2dSprite>().spriteName);
		sound.CheckSound();
		Assert.True(sound.backgroundAudio.isPlaying);
		Assert.Equal(2, Pref("Sound"));
		PlayerPrefs.SetInt("Sound", 1);
		Sound again = Add<Sound>("Sound2", gm.gameObject);
		again.backgroundAudio = sound.backgroundAudio;
		again.icon = sound.icon;
		Frames();
		Assert.False(again.backgroundAudio.isPlaying);
	}

	[Fact]
	public void ArrowMovesOnOnlyOnceTheDoorIsOpen()
	{
		SwitchLevelController arrow = Add<SwitchLevelController>("Arrow");
		arrow.uiItem = Add<tk2dUIItem>(arrow.gameObject);
		arrow.arrow = arrow.gameObject;
		arrow.roomController = room;
		// Room 34 starts hidden so that the arrow's switch to it shows in activeSelf.
		gm.rooms[1].gameObject.SetActive(false);
		Frames();
		// Before the door opens, a click leaves room 33 active.
		arrow.uiItem.Click();
		Assert.Equal(33, gm.GetActiveRoomId());
		Assert.True(room.gameObject.activeSelf);
		room.OpenDoor();
		arrow.uiItem.Click();
		Assert.Equal(34, gm.GetActiveRoomId());
		Assert.True(gm.rooms[1].gameObject.activeSelf);
		Assert.False(room.gameObject.activeSelf);
	}
}
