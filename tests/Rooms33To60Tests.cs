/*
 * xUnit tests that build puzzle rooms 33 to 60 from hand-wired scene objects, drive them with the
 * taps, drags, swipes and trigger calls a player would cause, and check either that the door opens
 * or that a wrong move is refused or undone. Enter must run before a room's objects are built,
 * because the builders read the shared room field to wire each controller. Builders such as
 * Lock38, Board40, Stone43, Room44, Stands49, Craft57, Apples58 and Tree59 are shared between a
 * room's success test and the two wrong-input tests, which build several rooms one after another
 * inside a single test. The input helpers Dial and Fight cap their loops, so a room that never
 * reacts ends the loop and lets the asserts report the failure.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Rooms33To60Tests : World
{
	/// <summary>
	/// Lists every room id that a test below passes to Enter, plus 33, which Room33KeyOpensTheDoor
	/// uses without calling Enter; ids 34, 45 to 47 and 52 to 56 are not among them.
	/// </summary>
	public Rooms33To60Tests() : base(33, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 48, 49, 50, 51, 57, 58, 59, 60) { }

	/// <summary>
	/// Set as the sprite collection of each dial in rooms 38 and 48, so every digit from 0 to 9 has
	/// a sprite name.
	/// </summary>
	static readonly string[] Digits = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

	// Makes the room the active one; objects added next go under it.
	void Enter(int id)
	{
		// FindIndex returns -1 for an id that is not in gm.rooms, so the next line throws
		// IndexOutOfRangeException instead of quietly keeping the old room.
		gm.activeRoomIndex = Array.FindIndex(gm.rooms, r => r.roomID == id);
		room = gm.rooms[gm.activeRoomIndex];
	}

	// A scene object with a collider and a sprite (and a tk2d UI item for the drag controls).
	T Make<T>(string name, GameObject parent = null) where T : Component, new()
	{
		T c = Add<T>(name, parent);
		Add<Collider>(c.gameObject);
		// The check keeps Make<tk2dSprite> (the room 44 glass) from getting a second sprite.
		if (c.GetComponent<tk2dSprite>() == null) Add<tk2dSprite>(c.gameObject);
		// Only controls derived from tk2dUIBaseItemControl get a uiItem, and Drag and Throw work
		// through that field, so other types built here cannot be dragged.
		if (c is tk2dUIBaseItemControl b) b.uiItem = Add<tk2dUIItem>(c.gameObject);
		return c;
	}

	GameObject Go(string name) { return Add<tk2dSprite>(name).gameObject; }

	TutorialStar Star() { return Add<TutorialStar>("Star"); }

	static T At<T>(T c, float x, float y, float z = 0) where T : Component
	{
		c.transform.position = new Vector3(x, y, z);
		return c;
	}

	/// <summary>
	/// Alpha 0 stands for unlit or unseen: Fight reads it to find lit sides, and the room 57
	/// asserts read it to tell whether a crafted item has appeared.
	/// </summary>
	static void Hide(Component c) { c.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0); }

	/// <summary>
	/// Compares with Vector3 ==, and the failure message shows both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(expected == actual, expected + " != " + actual); }

	// An engine callback that takes an argument (a trigger), as the physics engine calls it.
	static void Send(object target, string method, params object[] args)
	{
		// Searches public and non-public instance methods, so a private trigger handler can be
		// called. A name that is not found makes GetMethod return null and the Invoke call throw
		// NullReferenceException, while an exception thrown inside the method comes back wrapped
		// in TargetInvocationException.
		target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
	}

	// Taps a dial until its switcher holds the value.
	static void Dial(Func<int> switcher, Action tap, int value)
	{
		// The dial is tapped until its value matches or ten taps have been made. An unreachable
		// value leaves the dial wherever ten taps put it, and a later assert reports the failure;
		// switcher is a Func so each check reads the current value.
		for (int i = 0; i < 10 && switcher() != value; i++) tap();
	}

	// Plays a fight as a player: attacks whenever the attack button is ready, and against each
	// strike presses the block button of a side that is not lit (the lit side takes the blow).
	void Fight(Collider ready, Action attack, Func<bool> blocking, tk2dSprite[] sides, Action<int> block)
	{
		// A fresh clip is put in place so the test can later look for this exact instance in
		// AudioSource.PlayedClips.
		gm.sndShowStake = new AudioClip();
		// 3600 steps at most; the loop ends as soon as the room reports the level complete.
		for (int f = 0; f < 60 * 60 && !room.IsCompleteLevel(); f++) {
			if (ready.enabled) attack();
			// Blocks only while a strike is pending with usedBtn 0 and some side is lit, then
			// presses the first unlit side. Example: side alphas {0, 1, 0} make Exists true and
			// FindIndex return 0, so block(0) presses the left button.
			if (blocking() && Array.Exists(sides, s => s.color.a >= 1)) block(Array.FindIndex(sides, s => s.color.a < 1));
			Frames();
		}
	}

	[Fact]
	public void Room33KeyOpensTheDoor()
	{
		// No Enter here: the door is wired to whatever room is active when the test begins.
		Door033OpenDoor door = Add<Door033OpenDoor>("Door");
		door.controller = room;
		Hold("Key");
		door.ClickDoor();
		AssertOpened(33);
	}

	[Fact]
	public void Room35WrongPortalSendsTheBallBack()
	{
		Enter(35);
		// The ball starts at (1, 2), and a frame runs before it is moved to (4, -1); the wrong
		// portal is expected to put it back at (1, 2).
		Door035Ball ball = At(Add<Door035Ball>("Ball"), 1, 2);
		Collider2D body = Add<Collider2D>(ball.gameObject);
		Door035WrongPortal portal = Add<Door035WrongPortal>("Portal");
		Frames();
		ball.transform.position = new Vector3(4, -1, 0);
		// Calls the trigger handler directly with the ball's Collider2D, because no physics step
		// brings the ball and the portal into contact.
		Send(portal, "OnTriggerEnter2D", body);
		Near(new Vector3(1, 2, 0), ball.transform.localPosition);
	}

	[Fact]
	public void Room36CrystalMovesAndIsRestored()
	{
		Enter(36);
		Door036Crystall cry = At(Add<Door036Crystall>("Crystal"), -1, 0);
		// A at (-1, 0) holds the crystal; B at (0, 0) and C at (-1, 1) are its neighbours, in
		// nextCell order.
		Door036Cell a = At(Add<Door036Cell>("A"), -1, 0), b = At(Add<Door036Cell>("B"), 0, 0), c = At(Add<Door036Cell>("C"), -1, 1);
		a.currentCrystall = cry;
		a.nextCell = new[] { b, c };
		Frames();
		// Index 1 picks nextCell[1], which is C, so the crystal should end at (-1, 1).
		a.MoveCrystall(1);
		Near(c.transform.localPosition, cry.transform.localPosition);
		// Clearing the field first shows that ResetCurrentCry both refills currentCrystall and
		// moves the crystal back to A at (-1, 0).
		a.currentCrystall = null;
		a.ResetCurrentCry();
		Assert.Same(cry, a.currentCrystall);
		Near(new Vector3(-1, 0, 0), cry.transform.localPosition);
	}

	/// <summary>
	/// Shared by Room37KeyOpensTheDoor and by the stone case in WrongItemsAreRefused.
	/// </summary>
	Door037OpenDoor Door37()
	{
		Enter(37);
		Door037OpenDoor door = Add<Door037OpenDoor>("Door");
		door.controller = room;
		return door;
	}

	[Fact]
	public void Room37KeyOpensTheDoor()
	{
		Door037OpenDoor door = Door37();
		Hold("Key");
		door.ClickDoor();
		AssertOpened(37);
	}

	Door038LockController Lock38()
	{
		Enter(38);
		Door038LockController lk = At(Make<Door038LockController>("Lock"), 0, 6);
		lk.controller = room;
		lk.ball = Add<Collider>(Go("Ball"));
		lk.starKeyboard = Star();
		lk.numbers = new Door038Number[3];
		for (int i = 0; i < 3; i++) {
			lk.numbers[i] = Make<Door038Number>("Dial" + i, lk.gameObject);
			lk.numbers[i].GetComponent<tk2dSprite>().collection = Digits;
			lk.numbers[i].lockController = lk;
		}
		Frames();
		lk.ShowLock();
		// 1.1 s pass after ShowLock before any dial is turned.
		Frames(1.1f);
		return lk;
	}

	[Fact]
	public void Room38DialLockOpens()
	{
		Door038LockController lk = Lock38();
		Assert.True(lk.GetComponent<Collider>().enabled);
		int[] code = { 5, 0, 3 };
		// The lambda captures i, but Dial runs to completion inside each iteration, so it always
		// reads the dial of that iteration.
		for (int i = 0; i < 3; i++) Dial(() => lk.numbers[i].switcher, lk.numbers[i].ChangeNumber, code[i]);
		Assert.Equal("4", lk.numbers[0].GetComponent<tk2dSprite>().spriteName);
		Frames(1.1f);
		AssertOpened(38);
		Assert.False(lk.ball.enabled);
	}

	[Fact]
	public void Room39FightIsWon()
	{
		Enter(39);
		Character beggar = Add<Character>(room.gameObject);
		beggar.character = new GameObject("Beggar");
		beggar.character.SetActive(false);
		Door039HitBtn hero = Make<Door039HitBtn>("Hero");
		Door039Elemental foe = Make<Door039Elemental>("Elemental");
		Door039Button[] blocks = new Door039Button[3];
		for (int i = 0; i < 3; i++) {
			blocks[i] = Make<Door039Button>("Block" + i);
			// btnId runs from 1 to 3 for the buttons given to the foe below as left, front and
			// right.
			blocks[i].btnId = i + 1;
			blocks[i].goblinController = foe;
			blocks[i].controller = room;
			// All block buttons start at alpha 0, so no side counts as lit until the foe lights
			// one.
			Hide(blocks[i]);
		}
		foe.leftBtn = blocks[0].gameObject; foe.frontBtn = blocks[1].gameObject; foe.rightBtn = blocks[2].gameObject;
		foe.lifeLine = Add<tk2dSprite>("FoeLife");
		foe.goblin = Go("Goblin"); foe.hpPatch = Go("Patch");
		foe.controller = room; foe.heroController = hero;
		foe.goblinAnimator = Add<Animator>("GoblinAnim");
		hero.elementalController = foe; hero.controller = room; hero.star = Star();
		hero.notReady = Go("NotReady"); hero.life = Go("HeroLife");
		hero.heroLifeLine = Add<tk2dSprite>("HeroLine");
		hero.grands = new[] { Go("G0"), Go("G1"), Go("G2"), Go("G3") };
		Frames();
		// An enabled hero collider is the signal that an attack is ready; blocking is attempted
		// only while the foe's hit is pending with usedBtn 0.
		Fight(hero.GetComponent<Collider>(), hero.ClickHitBtn, () => foe.isHit && foe.usedBtn == 0,
			Array.ConvertAll(blocks, b => b.GetComponent<tk2dSprite>()), i => blocks[i].ClickBtn());
		AssertOpened(39);
		Assert.True(beggar.character.activeSelf);
		// The hero is expected to end with 22 health when blocks go to the unlit side.
		Assert.Equal(22, hero.health);
		Assert.Contains(gm.sndShowStake, AudioSource.PlayedClips);
	}

	[Fact]
	public void Room39GoblinIsSwipedDown()
	{
		Enter(39);
		Door039Goblin goblin = Make<Door039Goblin>("Goblin");
		Add<Animator>(goblin.gameObject);
		Door039HP hp = Add<Door039HP>("HP");
		hp.HPscale = Go("HPScale");
		hp.goblin = goblin;
		goblin.healthController = hp; goblin.controller = room;
		goblin.goblinSprite = Go("GoblinSprite"); goblin.hpLine = Go("HPLine");
		Frames();
		// Below 15 health the goblin heals 3 a tick.
		hp.Hit(90);
		Frames(0.2f);
		Assert.Equal(13f, hp.HP);
		goblin.OnDown();
		// The finger swipes back and forth across the goblin.
		for (int f = 0; f < 600 && !hp.isDeath; f++) {
			// The mouse x alternates 0, 1, 0, ... each frame at y 0.5, for up to 600 frames,
			// stopping early once hp.isDeath is set.
			Input.mousePosition = new Vector3(f % 2, 0.5f, 0);
			Frames();
		}
		goblin.OnRelease();
		Frames(0.6f);
		AssertOpened(39);
	}

	// The 3×3 board: items 1–6 in place, cell 6 empty, items 7 and 8 one cell right of theirs.
	Door040Item[] Board40(out Door040CellController board, out Door040Reset reset)
	{
		Enter(40);
		board = Add<Door040CellController>("Board");
		board.controller = room;
		board.endPart = Go("EndPart"); board.back = Go("Back"); board.touch = Go("Touch");
		reset = At(Make<Door040Reset>("Reset"), 4, 0);
		board.reset = reset.gameObject;
		board.a = new[] { 7, 8 };
		board.cells = new Door040Cell[9];
		Door040Item[] items = new Door040Item[8];
		// Cell i sits at column i % 3 and row -(i / 3): cell 4 at (1, -1), cell 6 at (0, -2), cell
		// 8 at (2, -2).
		for (int i = 0; i < 9; i++) board.cells[i] = At(Add<Door040Cell>("Cell" + i), i % 3, -(i / 3));
		for (int i = 0; i < 8; i++) {
			// Items 0 to 5 go in cells 0 to 5, while items 6 and 7 skip to cells 7 and 8, which
			// leaves cell 6 empty.
			Door040Cell at = board.cells[i < 6 ? i : i + 1];
			items[i] = At(Make<Door040Item>("Item" + (i + 1)), at.transform.position.x, at.transform.position.y);
			items[i].cellController = board;
			at.currentElement = items[i];
			// Cell i requires item i, so items[6] belongs in cell 6 and items[7] in cell 7.
			board.cells[i].requiredElement = items[i];
		}
		reset.cellController = board;
		reset.itemsController = items;
		reset.puzzle = Go("Puzzle");
		Frames();
		return items;
	}

	static void Slide(Door040Item item)
	{
		// A press followed at once by a release is the tap, and 0.6 s pass before the next move.
		item.OnDown();
		item.OnRelease();
		Frames(0.6f);
	}

	[Fact]
	public void Room40SlidingPuzzleIsSolved()
	{
		Door040Item[] items = Board40(out Door040CellController board, out _);
		// items[6] moves from cell 7 into the empty cell 6, which frees cell 7 for items[7].
		Slide(items[6]);
		Slide(items[7]);
		// The touch object is expected to be hidden once the board is solved, and the door is
		// checked 3 s later.
		Assert.False(board.touch.activeSelf);
		Frames(3f);
		AssertOpened(40);
	}

	[Fact]
	public void Room40WrongMovesAreUndoneByReset()
	{
		Door040Item[] items = Board40(out Door040CellController board, out Door040Reset reset);
		// Item 5 has no free neighbour; item 4 drops into the free cell, off the hint's path.
		Slide(items[4]);
		// items[4] stays at cell 4, (1, -1).
		Near(board.cells[4].transform.position, items[4].transform.position);
		Slide(items[3]);
		// items[3] moves from cell 3 at (0, -1) down into the empty cell 6 at (0, -2).
		Near(board.cells[6].transform.position, items[3].transform.position);
		// The touch object is expected to move onto the reset button at (4, 0).
		Near(reset.transform.position, board.touch.transform.position);
		reset.Reset();
		// After Reset, items[3] is back in cell 3, cell 6 is empty again and the door stays shut.
		Near(board.cells[3].transform.position, items[3].transform.position);
		Assert.Same(items[3], board.cells[3].currentElement);
		Assert.Null(board.cells[6].currentElement);
		Assert.Equal(0, gm.GetDoorState());
	}

	[Fact]
	public void Room41AllMarksLightTheWay()
	{
		Enter(41);
		Door041MarkerController marks = Add<Door041MarkerController>("Marks");
		marks.controller = room;
		marks.laser = Go("Laser");
		marks.marks = new tk2dSprite[18];
		for (int i = 0; i < 18; i++) {
			Door041Marker m = Make<Door041Marker>("Mark" + i);
			m.controller = room; m.markController = marks; m.star = Star();
			marks.marks[i] = m.GetComponent<tk2dSprite>();
			// All 18 markers start at alpha 0; they are then pressed in array order, 0.1 s apart,
			// with 1 s more before the door check.
			Hide(m);
		}
		Frames();
		foreach (tk2dSprite mark in marks.marks) {
			mark.GetComponent<Door041Marker>().PressMarker();
			Frames(0.1f);
		}
		Frames(1f);
		AssertOpened(41);
	}

	[Fact]
	public void Room42ScalesBalance()
	{
		Enter(42);
		Door042WeightController wc = Add<Door042WeightController>("Weights");
		wc.controller = room;
		wc.leftChain = Go("LeftChain"); wc.rightChain = Go("RightChain"); wc.arrow = Go("Arrow");
		// The pans sit at x -2 and x 2.
		wc.leftScale = At(Add<Door042Scale>("LeftPan"), -2, 0);
		wc.rightScale = At(Add<Door042Scale>("RightPan"), 2, 0);
		wc.leftScale.weightController = wc.rightScale.weightController = wc;
		int[] kg = { 1, 2, 3, 4, 5, 7 };
		Door042Item[] w = new Door042Item[6];
		wc.items = new Collider[6];
		for (int i = 0; i < 6; i++) {
			// The weights lie in a row at x -2.5 to 2.5, one unit apart, at y -3.
			w[i] = At(Make<Door042Item>("Weight" + i), i - 2.5f, -3);
			w[i].weightItem = kg[i];
			w[i].controller = room; w[i].star = Star();
			w[i].leftScale = wc.leftScale; w[i].rightScale = wc.rightScale; w[i].weightController = wc;
			wc.items[i] = w[i].GetComponent<Collider>();
		}
		Frames();
		// Left 1 + 2 + 7 = 10 is two lighter than right 3 + 4 + 5 = 12: balanced.
		for (int i = 0; i < 6; i++) Drag(w[i].uiItem, (kg[i] == 1 || kg[i] == 2 || kg[i] == 7 ? wc.leftScale : wc.rightScale).transform.position);
		Frames(0.7f);
		AssertOpened(42);
		// After the door opens, the first weight's collider is expected to be disabled.
		Assert.False(wc.items[0].enabled);
	}

	Door043Stone Stone43(out Door043Target[] targets)
	{
		Enter(43);
		// The stone starts at (0, -2, -3); the missed-throw test expects it to come back here.
		Door043Stone stone = At(Make<Door043Stone>("Stone"), 0, -2, -3);
		stone.controller = room; stone.star = Star();
		stone.powerController = Add<Door043Power>("Power");
		stone.powerLine = Go("PowerLine"); stone.switchLevelRegion = Go("SwitchLevel");
		stone.targetsPosition = new Transform[5];
		targets = new Door043Target[5];
		// Where a full-power throw from y -2 is 0.3 s after it leaves.
		float t = 0.3f, v = 10f, a = 1.2217305f;
		for (int i = 0; i < 5; i++) {
			// Target i sits at x = i - 2, from -2 to 2. Its y and z follow a throw with speed 10
			// and angle a under gravity 9.81 for 0.3 s: y = -2 + 3·sin a - 0.44145 and z = -3 +
			// 3·cos a.
			targets[i] = At(Make<Door043Target>("Target" + i), i - 2, -2 + v * t * Mathf.Sin(a) - 9.81f * t * t / 2, -3 + v * t * Mathf.Cos(a));
			targets[i].shatters = Go("Shatters" + i);
			targets[i].shatters.SetActive(false);
			targets[i].star = Star();
			stone.targetsPosition[i] = targets[i].transform;
		}
		Frames();
		return stone;
	}

	// Press and drag the stone under x, release (the gauge starts), press at once: full power.
	static void Throw(Door043Stone stone, float x)
	{
		stone.uiItem.Press(stone.transform.position);
		Frames();
		stone.uiItem.Move(new Vector2(x, -2));
		Frames(0.1f);
		stone.uiItem.Release();
		stone.uiItem.Press(stone.transform.position);
		stone.uiItem.Release();
		// 2.2 s pass before the next throw.
		Frames(2.2f);
	}

	[Fact]
	public void Room43StoneBreaksAllTargets()
	{
		Door043Stone stone = Stone43(out Door043Target[] targets);
		// Throw i is aimed at x = i - 2, the x of target i.
		for (int i = 0; i < 5; i++) Throw(stone, i - 2);
		Assert.True(Array.TrueForAll(targets, t => t.isCrush && t.shatters.activeSelf));
		AssertOpened(43);
	}

	[Fact]
	public void Room43MissedThrowBringsTheStoneBack()
	{
		Door043Stone stone = Stone43(out Door043Target[] targets);
		// x 3 is past the last target at x 2, so nothing breaks; the stone must come back with its
		// collider on and the gauge stopped.
		Throw(stone, 3);
		Assert.False(Array.Exists(targets, t => t.isCrush));
		Near(new Vector3(0, -2, -3), stone.transform.localPosition);
		Assert.True(stone.GetComponent<Collider>().enabled);
		Assert.False(stone.powerController.isMoved);
		Assert.Equal(0, gm.GetDoorState());
	}

	Door044Rub Room44(out Door044Lever[] levers, out PickedItem mop)
	{
		Enter(44);
		Add<TutorialManager>("TutorialManager");
		Door044LeverController lc = Add<Door044LeverController>(room.gameObject);
		// The lever values pulled in order are matched against "312".
		lc.validValue = "312";
		lc.controller = room;
		Collider glass = Make<tk2dSprite>("Glass").GetComponent<Collider>();
		glass.enabled = false;
		Door044Rub rub = Make<Door044Rub>("MuddyGlass");
		rub.controller = room; rub.glass = glass;
		rub.mop = mop = Item("Mop");
		rub.starMop = Star(); rub.starGlass = Star();
		lc.glass = glass.gameObject; lc.muddyGlass = rub.gameObject;
		lc.leftDoor = Go("LeftDoor"); lc.rightDoor = Go("RightDoor");
		levers = new Door044Lever[3];
		lc.levers = new Collider[3];
		for (int i = 0; i < 3; i++) {
			levers[i] = Make<Door044Lever>("Lever" + (i + 1));
			// Lever i gets the value i + 1, so the levers are valued "1" to "3".
			levers[i].value = (i + 1).ToString();
			levers[i].downLever = Go("DownLever" + (i + 1));
			levers[i].controller = room; levers[i].star = Star();
			lc.levers[i] = levers[i].GetComponent<Collider>();
		}
		Frames();
		return rub;
	}

	// Holds the finger down on the glass and moves it for a while.
	static void Rub(Door044Rub rub)
	{
		rub.OnDown();
		// 79 frames, with the mouse x alternating 1, 0, 1, ...
		for (int f = 1; f < 80; f++) {
			Input.mousePosition = new Vector3(f % 2, 0, 0);
			Frames();
		}
		rub.OnRelease();
	}

	static void Pull(Door044Lever[] levers, string values)
	{
		foreach (char v in values) {
			// v - '1' maps the character to an index: '1' to 0 and '3' to 2.
			levers[v - '1'].ClickLever();
			Frames(0.6f);
		}
	}

	[Fact]
	public void Room44MopAndLeversOpenTheDoor()
	{
		Door044Rub rub = Room44(out Door044Lever[] levers, out PickedItem mop);
		Hold(mop);
		Rub(rub);
		// The held mop is expected to be gone after the rub.
		Assert.True(mop == null);
		Assert.True(rub.glass.enabled);
		Pull(levers, "312");
		Frames(1.5f);
		AssertOpened(44);
	}

	[Fact]
	public void Room48DialsOpenTheLock()
	{
		Enter(48);
		Door048LockController lk = Add<Door048LockController>("Lock");
		lk.controller = room;
		lk.validCode = new[] { 7, 0, 2 };
		lk.numbers = new Door048Number[3];
		for (int i = 0; i < 3; i++) {
			lk.numbers[i] = Make<Door048Number>("Dial" + i);
			lk.numbers[i].GetComponent<tk2dSprite>().collection = Digits;
			lk.numbers[i].lockController = lk;
		}
		Frames();
		for (int i = 0; i < 3; i++) Dial(() => lk.numbers[i].switcher, lk.numbers[i].ChangeNumber, lk.validCode[i]);
		AssertOpened(48);
		Assert.False(lk.numbers[0].GetComponent<Collider>().enabled);
	}

	Door049Stand[] Stands49(out PickedItem[] crystals)
	{
		Enter(49);
		Door049CheckStand cs = Add<Door049CheckStand>("Stands");
		cs.controller = room;
		cs.switchLevelRegion = Go("SwitchLevel");
		cs.fog = Add<ParticleSystem>("Fog");
		cs.stands = new Door049Stand[4];
		// The same array is shared by the controller and the caller, so the crystals the test
		// holds are the ones the stands check.
		crystals = cs.crystals = new PickedItem[4];
		cs.stars = new TutorialStar[4];
		for (int i = 0; i < 4; i++) {
			crystals[i] = Item("Crystal" + i);
			Add<Collider>(crystals[i].gameObject);
			cs.stars[i] = Star();
			// Stand i sits at x = i with scale 1, and its correct crystal is crystals[i].
			Door049Stand s = cs.stands[i] = At(Make<Door049Stand>("Stand" + i), i, 0);
			s.scale = 1; s.controller = room; s.standController = cs; s.starStand = Star();
			s.correctCrystal = crystals[i];
		}
		Frames();
		return cs.stands;
	}

	[Fact]
	public void Room49CrystalsOnTheirStands()
	{
		Door049Stand[] stands = Stands49(out PickedItem[] crystals);
		for (int i = 0; i < 4; i++) {
			Hold(crystals[i]);
			// AddedCrystal is called while crystal i is in hand, which puts each crystal on its
			// own stand.
			stands[i].AddedCrystal();
		}
		Frames(1.1f);
		AssertOpened(49);
		// The fog particle system is expected to be playing after the door opens.
		Assert.True(stands[0].standController.fog.isPlaying);
	}

	[Fact]
	public void Room50FightIsWon()
	{
		Enter(50);
		Door050HitBtn hero = Make<Door050HitBtn>("Hero");
		Door050Elemental foe = Make<Door050Elemental>("Elemental");
		Door050Button[] blocks = new Door050Button[3];
		for (int i = 0; i < 3; i++) {
			blocks[i] = Make<Door050Button>("Block" + i);
			blocks[i].btnId = i + 1;
			blocks[i].elemController = foe;
			blocks[i].controller = room;
			Hide(blocks[i]);
		}
		foe.leftBtn = blocks[0].gameObject; foe.frontBtn = blocks[1].gameObject; foe.rightBtn = blocks[2].gameObject;
		foe.lifeLine = Add<tk2dSprite>("FoeLife");
		foe.elementalParts = new[] { Go("Body"), Go("Head") };
		foe.controller = room; foe.heroController = hero;
		hero.elementalController = foe; hero.controller = room; hero.star = Star();
		hero.notReady = Go("NotReady"); hero.life = Go("HeroLife");
		hero.heroLifeLine = Add<tk2dSprite>("HeroLine");
		hero.grands = new[] { Go("G0"), Go("G1"), Go("G2"), Go("G3") };
		Frames();
		Fight(hero.GetComponent<Collider>(), hero.ClickHitBtn, () => foe.isHit && foe.usedBtn == 0,
			Array.ConvertAll(blocks, b => b.GetComponent<tk2dSprite>()), i => blocks[i].ClickBtn());
		AssertOpened(50);
		// The elemental's first part is expected to be hidden after the win.
		Assert.False(foe.elementalParts[0].activeSelf);
		Assert.Equal(22, hero.health);
		Assert.Contains(gm.sndShowStake, AudioSource.PlayedClips);
	}

	[Fact]
	public void Room51GearsSwappedAndTurned()
	{
		Enter(51);
		Door051GearsController gc = Add<Door051GearsController>("Gears");
		gc.controller = room;
		gc.cells = new Door051Cell[3];
		gc.gears = new Door051Gear[3];
		for (int i = 0; i < 3; i++) {
			gc.cells[i] = At(Add<Door051Cell>("Cell" + i), i - 1, 0);
			gc.cells[i].gearsController = gc;
			// The cells and the gears share the x values -1, 0 and 1, so each gear starts in the
			// cell of the same index.
			gc.gears[i] = At(Make<Door051Gear>("Gear" + i), i - 1, 0);
			gc.gears[i].controller = room; gc.gears[i].gearsController = gc; gc.gears[i].star = Star();
		}
		// Gear 0 belongs in the middle cell turned a quarter, gear 1 in the left cell.
		gc.correctCells = new[] { gc.cells[1], gc.cells[0], gc.cells[2] };
		gc.correctAngles = new[] { 90f, 0f, 0f };
		Frames();
		// Dropping gear 0 on gear 1's spot at (0, 0) swaps them: gear 0 goes into cell 1 and gear
		// 1 out to (-1, 0).
		Drag(gc.gears[0].uiItem, gc.gears[1].transform.position);
		Assert.Same(gc.cells[1], gc.gears[0].cell);
		Assert.Same(gc.gears[0], gc.cells[1].gear);
		Near(new Vector3(-1, 0, 0), gc.gears[1].transform.position);
		// The door stays shut because gear 0 is in the right cell but not yet turned.
		Assert.Equal(0, gm.GetDoorState());
		// A drag that ends where it started turns gear 0, and 0.4 s later the door is open.
		Drag(gc.gears[0].uiItem, gc.gears[0].transform.position);
		Frames(0.4f);
		AssertOpened(51);
	}

	Dictionary<string, Door057Item> Craft57(out Door057CraftMashine machine)
	{
		Enter(57);
		Door057Cells shelf = Add<Door057Cells>("Shelf");
		shelf.controller = room;
		shelf.keyCellPos = new Vector3(4, 3, 0);
		machine = At(Make<Door057CraftMashine>("Machine"), 0, 2);
		machine.cellItems = new Door057Item[2];
		machine.cellsController = shelf;
		machine.leftCellPos = new Vector3(-0.5f, 2, -3);
		machine.rightCellPos = new Vector3(0.5f, 2, -3);
		machine.craftSparks = Add<ParticleSystem>("Sparks");
		string[] names = { "Fire", "Wind", "Water", "Ground", "Enargy", "Clay", "Life", "Golem", "Human", "Metall", "Axe", "Key" };
		Dictionary<string, Door057Item> items = new Dictionary<string, Door057Item>();
		shelf.cells = new Door057Cell[names.Length];
		for (int i = 0; i < names.Length; i++) {
			// Shelf cells lie at x -5.5 to 5.5 and y -2, and the asserts take y -2 to mean an item
			// is on the shelf.
			shelf.cells[i] = At(Add<Door057Cell>("Cell" + i), i - 5.5f, -2);
			Door057Item item = items[names[i]] = Make<Door057Item>(names[i]);
			item.controller = room; item.craftMashine = machine; item.cellsController = shelf;
			// The four elements lie on the shelf; what they make waits unseen in the machine.
			if (i < 4) {
				item.transform.position = shelf.cells[i].transform.position;
				shelf.cells[i].item = item;
			} else {
				item.transform.position = new Vector3(0.93f, 2, 0);
				Hide(item);
			}
		}
		// The machine refers to the crafted items through these fields, so the dictionary keys
		// must match the spellings in names.
		machine.enargy = items["Enargy"]; machine.clay = items["Clay"]; machine.life = items["Life"];
		machine.golem = items["Golem"]; machine.human = items["Human"]; machine.metall = items["Metall"];
		machine.axe = items["Axe"]; machine.key = items["Key"];
		Frames();
		return items;
	}

	static void Craft(Dictionary<string, Door057Item> items, Door057CraftMashine machine, string first, string second)
	{
		// Both items are dropped on the machine, craft is pressed, and 1.5 s pass.
		Drag(items[first].uiItem, machine.transform.position);
		Drag(items[second].uiItem, machine.transform.position);
		machine.Craft();
		Frames(1.5f);
	}

	[Fact]
	public void Room57KeyIsCraftedAndPlaced()
	{
		Dictionary<string, Door057Item> items = Craft57(out Door057CraftMashine machine);
		// While a recipe runs, craft is pressed again, and a placed element is dropped on the machine again.
		Drag(items["Fire"].uiItem, machine.transform.position);
		Drag(items["Wind"].uiItem, machine.transform.position);
		machine.Craft();
		machine.Craft();
		Frames(1.5f);
		Drag(items["Water"].uiItem, machine.transform.position);
		Drag(items["Ground"].uiItem, machine.transform.position);
		machine.Craft();
		Drag(items["Water"].uiItem, machine.transform.position);
		Frames(1.5f);
		// After the two crafts, the four elements and the newly made Enargy and Clay are all
		// expected on the shelf.
		Assert.All(new[] { "Fire", "Wind", "Water", "Ground", "Enargy", "Clay" }, n => Assert.Equal(-2f, items[n].transform.position.y));
		string[] recipes = { "Water", "Enargy", "Clay", "Enargy",
			"Life", "Golem", "Fire", "Ground", "Human", "Metall", "Axe", "Metall" };
		// Steps by two over twelve entries, which makes six crafts: (Water, Enargy), (Clay,
		// Enargy), (Life, Golem), (Fire, Ground), (Human, Metall) and (Axe, Metall).
		for (int i = 0; i < recipes.Length; i += 2) Craft(items, machine, recipes[i], recipes[i + 1]);
		Door057Item key = items["Key"];
		// The key must be visible (alpha 1) and the machine idle before the key is placed.
		Assert.Equal(1f, key.GetComponent<tk2dSprite>().color.a);
		Assert.False(machine.isActive);
		Drag(key.uiItem, machine.cellsController.keyCellPos);
		Frames(0.6f);
		AssertOpened(57);
	}

	Door058Apple[] Apples58()
	{
		Enter(58);
		Door058Controller tree = Add<Door058Controller>("Apples");
		// The apples must be clicked in the order of their values in this string.
		tree.validValue = "2413";
		tree.controller = room;
		tree.apples = new Collider[4];
		Door058Apple[] apples = new Door058Apple[4];
		for (int i = 0; i < 4; i++) {
			apples[i] = Make<Door058Apple>("Apple" + (i + 1));
			apples[i].value = (i + 1).ToString();
			apples[i].applesController = tree; apples[i].star = Star();
			tree.apples[i] = apples[i].GetComponent<Collider>();
		}
		Frames();
		return apples;
	}

	[Fact]
	public void Room58ApplesInOrder()
	{
		Door058Apple[] apples = Apples58();
		// The characters 2, 4, 1, 3 map to apple indices 1, 3, 0, 2.
		foreach (char v in "2413") apples[v - '1'].Click();
		AssertOpened(58);
		Assert.False(apples[0].GetComponent<Collider>().enabled);
	}

	/// <summary>
	/// This method does not call Enter, so callers must enter room 59 before calling it.
	/// </summary>
	Door059Apple[] Tree59(GameObject gem)
	{
		Door059Tree tree = Add<Door059Tree>("Tree");
		tree.validValue = "132";
		tree.controller = room;
		tree.hollowCover = Go("HollowCover");
		tree.gem = gem;
		// The gem's collider is off until the apples are clicked in the right order.
		gem.GetComponent<Collider>().enabled = false;
		tree.colliders = new Collider[3];
		Door059Apple[] apples = new Door059Apple[3];
		for (int i = 0; i < 3; i++) {
			apples[i] = Make<Door059Apple>("Apple" + (i + 1));
			apples[i].value = (i + 1).ToString();
			apples[i].tree = tree;
			tree.colliders[i] = apples[i].GetComponent<Collider>();
		}
		return apples;
	}

	[Fact]
	public void Room59GemsFreedAndPlaced()
	{
		Enter(59);
		Door059GemController gc = Add<Door059GemController>("Gems");
		gc.controller = room;
		gc.gems = new Door059Gem[3];
		for (int i = 0; i < 3; i++) {
			gc.gems[i] = At(Make<Door059Gem>("Gem" + i), i, -2);
			// Gem i starts at (i, -2) and belongs at (i - 1, 1, 0).
			gc.gems[i].validPosition = new Vector3(i - 1, 1, 0);
			gc.gems[i].gemController = gc; gc.gems[i].controller = room; gc.gems[i].star = Star();
		}
		Door059Apple[] apples = Tree59(gc.gems[0].gameObject);
		Door059IceBrick brick = Make<Door059IceBrick>("IceBrick");
		brick.gem = gc.gems[1]; brick.controller = room;
		Door059SlideIce ice = At(Make<Door059SlideIce>("SlideIce"), 1.7f, -2);
		ice.controller = room;
		Frames();
		foreach (char v in "132") apples[v - '1'].ClickApple();
		Frames(0.6f);
		Assert.True(gc.gems[0].GetComponent<Collider>().enabled);
		gc.gems[0].ClickGem();
		brick.OnDown();
		// The brick is held for 2.1 s, released and then clicked.
		Frames(2.1f);
		brick.OnRelease();
		brick.ClickGem();
		// The ice is dragged from x 1.7 to 2.2, and after the drag its collider is expected to be
		// off.
		Drag(ice.uiItem, new Vector2(2.2f, -2));
		Assert.False(ice.GetComponent<Collider>().enabled);
		gc.gems[2].ClickGem();
		Frames(0.6f);
		// Gem 2 is expected to end at its validPosition, (1, 1, 0).
		Near(new Vector3(1, 1, 0), gc.gems[2].transform.localPosition);
		AssertOpened(59);
	}

	[Fact]
	public void Room60CellChecksTagAndResets()
	{
		Enter(60);
		// The sun sits at (1, 1), on the cell, and the moon at (3, 1).
		Door060Item sun = At(Add<Door060Item>("Sun"), 1, 1), moon = At(Add<Door060Item>("Moon"), 3, 1);
		sun.gameObject.tag = "Sun";
		moon.gameObject.tag = "Moon";
		Door060Cell cell = At(Add<Door060Cell>("Cell"), 1, 1);
		cell.item = sun;
		cell.itemTag = "Sun";
		Frames();
		Assert.True(cell.CheckCell());
		// The moon takes the sun's place.
		sun.transform.position = new Vector3(-2, 0, 0);
		moon.transform.position = cell.transform.position;
		cell.item = moon;
		Assert.False(cell.CheckCell());
		// Reset is expected to put the sun back in the cell at (1, 1), after which the check
		// passes again.
		cell.ResetItemFromCell();
		Assert.Same(sun, cell.item);
		Near(new Vector3(1, 1, 0), sun.transform.localPosition);
		Assert.True(cell.CheckCell());
	}

	[Fact]
	public void WrongItemsAreRefused()
	{
		// Room 37: a stone on the door.
		Door037OpenDoor door = Door37();
		PickedItem stone = Hold("Stone");
		door.ClickDoor();
		Assert.Equal(0, gm.GetDoorState());
		// The refused stone is expected to end with currentState 2.
		Assert.Equal(2, stone.currentState);

		// Room 44: a rag does not clean the glass.
		Door044Rub rub = Room44(out _, out _);
		Hold("Rag");
		Rub(rub);
		// rubTime stays at 1f and the glass stays disabled, which shows the rag did nothing.
		Assert.Equal(1f, rub.rubTime);
		Assert.False(rub.glass.enabled);

		// Room 49: crystal 1 on stand 0 stays there, the door stays shut and the hint points at crystal 0.
		Door049Stand[] stands = Stands49(out PickedItem[] crystals);
		Hold(crystals[1]);
		stands[0].AddedCrystal();
		Frames(1.1f);
		Assert.Same(crystals[1], stands[0].crystal);
		Assert.Equal(0, gm.GetDoorState());
		// The hint's State 10 is expected here.
		Assert.Equal(10, room.tutorialAnimator.GetInteger("State"));

		// Room 57: fire and water make nothing; both go back to the shelf.
		Dictionary<string, Door057Item> items = Craft57(out Door057CraftMashine machine);
		Craft(items, machine, "Fire", "Water");
		// Both machine slots are expected to be empty, both items back at shelf height, and Enargy
		// still hidden at alpha 0.
		Assert.Null(machine.cellItems[0]);
		Assert.Null(machine.cellItems[1]);
		Assert.Equal(-2f, items["Fire"].transform.position.y);
		Assert.Equal(-2f, items["Water"].transform.position.y);
		Assert.Equal(0f, items["Enargy"].GetComponent<tk2dSprite>().color.a);
	}

	[Fact]
	public void WrongSequencesStartOver()
	{
		// Room 38: 5, 0, 7 keeps the lock shut (the last dial is turned first, so it passes 3 unchecked).
		Door038LockController lk = Lock38();
		int[] code = { 5, 0, 7 };
		// The dials are turned in the order 2, 0, 1.
		foreach (int i in new[] { 2, 0, 1 }) Dial(() => lk.numbers[i].switcher, lk.numbers[i].ChangeNumber, code[i]);
		Frames(1.1f);
		Assert.Equal(0, gm.GetDoorState());
		// The hint is expected to show State 4 after the wrong code.
		Assert.Equal(4, room.tutorialAnimator.GetInteger("State"));

		// Room 44: a wrong lever clears the input; the hint goes back to lever 3, and the whole code opens.
		Room44(out Door044Lever[] levers, out _);
		// In "311" the second pull is wrong, since the code is "312".
		Pull(levers, "311");
		Assert.Equal(3, room.tutorialAnimator.GetInteger("State"));
		Pull(levers, "312");
		Frames(1.5f);
		AssertOpened(44);

		// Room 58: a wrong apple clears the input.
		Door058Apple[] apples = Apples58();
		// The fourth click, 4 instead of 3, is wrong; the full order that follows still opens the
		// door, so the wrong click cleared the input.
		foreach (char v in "2414") apples[v - '1'].Click();
		Assert.Equal(0, gm.GetDoorState());
		foreach (char v in "2413") apples[v - '1'].Click();
		AssertOpened(58);

		// Room 59: the tree's hollow opens only after the right order from the start.
		Enter(59);
		// A single gem is made here, and Tree59 turns its collider off.
		GameObject gem = Make<Door059Gem>("Gem").gameObject;
		Door059Apple[] fruit = Tree59(gem);
		Frames();
		// 1 then 2 is wrong because 3 must come second, so the gem's collider stays off.
		foreach (char v in "12") fruit[v - '1'].ClickApple();
		Frames(0.6f);
		Assert.False(gem.GetComponent<Collider>().enabled);
		foreach (char v in "132") fruit[v - '1'].ClickApple();
		Frames(0.6f);
		Assert.True(gem.GetComponent<Collider>().enabled);
	}
}
