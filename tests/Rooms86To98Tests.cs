/*
 * Plays rooms 86, 87, 88 and 93 to 98 by calling the same click, drag, release and animation-event
 * methods that input would reach. Each test or builder first selects a room with Enter, then wires
 * its controllers, sprites, colliders and stars by hand, and calls Frames() before any input.
 * Happy-path tests solve the puzzle and then check that the room opens and that its pieces are
 * switched off or faded. The last two tests make wrong moves and use wrong items, and check that
 * the door state stays 0 and the pieces go back.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Rooms 86 to 98, each played through its own entry points, and the mistakes they check.</summary>
public class Rooms86To98Tests : World
{
	/// <summary>
	/// Every id that a test passes to Enter appears in this list.
	/// </summary>
	public Rooms86To98Tests() : base(86, 87, 88, 93, 94, 95, 96, 97, 98) { }

	// Makes the room with that id the active one; new objects go under it.
	void Enter(int id)
	{
		// FindIndex returns -1 for an id that is not found, and the next line then throws
		// IndexOutOfRangeException.
		gm.activeRoomIndex = Array.FindIndex(gm.rooms, r => r.roomID == id);
		// Both the index and the room field are set, because the builders below copy room into
		// each controller field.
		room = gm.rooms[gm.activeRoomIndex];
	}

	/// <summary>
	/// Stars start inactive. Tests read activeSelf to see that a step showed its star, and
	/// isComplete to see that the step was marked done.
	/// </summary>
	TutorialStar Star()
	{
		TutorialStar star = Add<TutorialStar>("Star");
		star.gameObject.SetActive(false);
		return star;
	}

	/// <summary>
	/// Returns the GameObject because the fields it fills are GameObject-typed. An alpha of 0 marks
	/// a part that starts hidden, and Alpha reads the value back.
	/// </summary>
	GameObject Spr(string name, float alpha = 1f, GameObject parent = null)
	{
		tk2dSprite s = Sprite(name, parent);
		s.color = new Color(1, 1, 1, alpha);
		return s.gameObject;
	}

	/// <summary>
	/// Works only on objects that carry a tk2dSprite; on any other object GetComponent yields null
	/// and reading color throws.
	/// </summary>
	static float Alpha(GameObject o) { return o.GetComponent<tk2dSprite>().color.a; }

	/// <summary>
	/// Cell i sits at (2 + 2i, 1) and shield i starts at (-2 - 2i, -1), so cell 1 is at (4,1) and
	/// shield 1 starts at (-4,-1). Each shield's collider is also registered in the cells
	/// controller.
	/// </summary>
	Door086Shield[] Shields()
	{
		Enter(86);
		Door086Cells cells = Add<Door086Cells>("Cells");
		cells.controller = room;
		cells.cells = new GameObject[2];
		cells.shields = new Collider[2];
		Door086Shield[] shields = new Door086Shield[2];
		for (int i = 0; i < 2; i++) {
			cells.cells[i] = Spr("Shield" + i);
			cells.cells[i].transform.localPosition = new Vector3(2 + 2 * i, 1, 0);
			shields[i] = Add<Door086Shield>("Shield" + i);
			shields[i].transform.localPosition = new Vector3(-2 - 2 * i, -1, 0);
			shields[i].uiItem = Add<tk2dUIItem>(shields[i].gameObject);
			shields[i].cellsController = cells;
			shields[i].star = Star();
			cells.shields[i] = Add<Collider>(shields[i].gameObject);
		}
		Frames();
		return shields;
	}

	[Fact]
	public void Room86ShieldsDraggedOntoTheirCells()
	{
		Door086Shield[] shields = Shields();
		// (2.2, 1.1) is near cell 0 at (2,1), so shield 0 is placed, but one shield alone leaves
		// the door state at 0.
		Drag(shields[0].uiItem, new Vector2(2.2f, 1.1f));
		Assert.Equal(0, gm.GetDoorState());
		Drag(shields[1].uiItem, new Vector2(4.1f, 0.8f));
		AssertOpened(86);
		// The drop at (4.1, 0.8) leaves shield 1 at its cell's exact position.
		Assert.Equal(new Vector3(4, 1, 0), shields[1].transform.localPosition);
		Assert.True(shields[1].star.gameObject.activeSelf && shields[1].star.isComplete);
	}

	[Fact]
	public void Room87RingsTurnedUntilMainCellsShow3216()
	{
		Enter(87);
		Door087Cells cells = Add<Door087Cells>("Cells");
		cells.controller = room;
		// Main cells first, then the outer ones: the sprite id each part shows.
		int[] ids = { 0, 4, 1, 6, 5, 7, 2, 3 };
		Door087Cell[] all = new Door087Cell[8];
		for (int i = 0; i < 8; i++) {
			all[i] = Add<Door087Cell>("Cell" + i);
			all[i].transform.localPosition = new Vector3(i, 0, 0);
			tk2dSprite part = Sprite("Part" + i);
			part.spriteId = ids[i];
			all[i].part = part.gameObject;
		}
		// The first four cells are the main ones and the last four the outer ones, so outer part 3
		// is all[7], which shows sprite id 3.
		cells.mainCells = all.Take(4).ToArray();
		cells.outerCells = all.Skip(4).ToArray();
		Door087Button[] buttons = new Door087Button[4];
		cells.buttons = new Collider[4];
		for (int i = 0; i < 4; i++) {
			buttons[i] = Add<Door087Button>("Button" + i);
			buttons[i].cells = cells;
			buttons[i].star = Star();
			cells.buttons[i] = Add<Collider>(buttons[i].gameObject);
		}
		// Kept so the test can check that button 1's turn moves this very object into main cell 0.
		GameObject outer3 = all[7].part;
		Frames();
		buttons[0].ClickButton1();
		Assert.Same(outer3, cells.mainCells[0].part);
		// One press of button 1 and two of button 2 give main sprite ids 3, 2, 1, 6; after only
		// the first press of button 2 the door is still shut.
		buttons[1].ClickButton2();
		Assert.Equal(0, gm.GetDoorState());
		buttons[1].ClickButton2();
		Frames(1f);
		AssertOpened(87);
		Assert.Equal(new[] { 3, 2, 1, 6 }, cells.mainCells.Select(c => c.part.GetComponent<tk2dSprite>().spriteId));
		Assert.Equal(0f, Alpha(cells.mainCells[0].part));
		Assert.False(cells.buttons[0].enabled);
	}

	/// <summary>
	/// Builds room 88: an elemental and a hero that point at each other, and three dodge buttons
	/// with btnId 1 to 3 under the elemental's buttons object, used as left, front and right. The
	/// hero's indicator sprites start at alpha 0.
	/// </summary>
	Door088HitBtn Fight(out Door088Button[] dodge)
	{
		Enter(88);
		Door088Elemental elem = Add<Door088Elemental>("Elemental");
		Door088HitBtn hero = Add<Door088HitBtn>("Hero");
		elem.controller = hero.controller = room;
		elem.heroController = hero;
		hero.elementalController = elem;
		elem.lifeLine = Sprite("ElementalLife");
		hero.heroLifeLine = Sprite("HeroLife");
		elem.buttons = Spr("Buttons");
		dodge = new Door088Button[3];
		for (int i = 0; i < 3; i++) {
			dodge[i] = Add<Door088Button>("Dodge" + i, elem.buttons);
			dodge[i].btnId = i + 1;
			dodge[i].elemController = elem;
			dodge[i].controller = room;
			// Alpha 0 is unlit; the tests treat an alpha above 0.9 as a lit button.
			Add<tk2dSprite>(dodge[i].gameObject).color = new Color(1, 1, 1, 0);
			Add<Collider>(dodge[i].gameObject);
		}
		elem.leftBtn = dodge[0].gameObject;
		elem.frontBtn = dodge[1].gameObject;
		elem.rightBtn = dodge[2].gameObject;
		elem.elementalParts = new[] { Spr("Body"), Spr("Arms") };
		hero.notReady = Spr("NotReady", 0);
		hero.life = Spr("Life");
		hero.grands = new[] { Spr("G0", 0), Spr("G1", 0), Spr("G2", 0), Spr("G3", 0) };
		hero.star = Star();
		Add<Collider>(hero.gameObject);
		Frames();
		return hero;
	}

	[Fact]
	public void Room88FightWonByHittingAndDodging()
	{
		Door088HitBtn hero = Fight(out Door088Button[] dodge);
		// The wrapper goes on the elemental's own object, and the test calls its ElemHit directly.
		Door088Wrapper wrapper = Add<Door088Wrapper>(hero.elementalController.gameObject);
		wrapper.elem = hero.elementalController;
		// The elemental's animation event lands an undodged strike.
		wrapper.ElemHit(0.2f);
		Frames(0.5f);
		Assert.Equal(20, hero.health);
		// The next strike's timer runs out before a dodged strike lands: the dodge still counts.
		Door088Elemental elem = hero.elementalController;
		// Waits up to 300 calls to Frames() for any button to light, then steps to a button that
		// is not lit.
		for (int f = 0; f < 60 * 5 && !dodge.Any(d => Alpha(d.gameObject) > 0.9f); f++) Frames();
		dodge.First(d => Alpha(d.gameObject) < 0.9f).ClickBtn();
		// timer is private, so reflection sets it to zero. If the field is renamed, GetField
		// returns null and SetValue throws NullReferenceException.
		typeof(Door088Elemental).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(elem, 0f);
		// Runs while elem.isHit is true, capped at 300 frames; health still at 20 afterwards shows
		// the dodge counted.
		for (int f = 0; f < 60 * 5 && elem.isHit; f++) Frames();
		Assert.Equal(20, hero.health);
		// Capped at 18,000 frames (60 × 300). The hero hits whenever its collider is enabled, and
		// every lit strike is dodged, until the level reports complete.
		for (int f = 0; f < 60 * 300 && !room.IsCompleteLevel(); f++) {
			if (hero.GetComponent<Collider>().enabled) hero.ClickHitBtn();
			// A strike lights the buttons it threatens: the player steps to one that is not lit.
			if (dodge.Any(d => Alpha(d.gameObject) > 0.9f))
				dodge.FirstOrDefault(d => Alpha(d.gameObject) < 0.9f)?.ClickBtn();
			Frames();
		}
		AssertOpened(88);
		// After the win the dodge colliders are off and the elemental's body has faded to alpha 0.
		Assert.False(dodge[0].GetComponent<Collider>().enabled);
		Assert.Equal(0f, Alpha(hero.elementalController.elementalParts[0]));
	}

	[Fact]
	public void Room93RingsTurnedBackToStateZero()
	{
		Enter(93);
		Door093BigCircle big = Add<Door093BigCircle>("BigCircle");
		big.controller = room;
		big.door = Add<Collider>(big.gameObject);
		big.starBtn = Star();
		big.mainLight = Spr("MainLight", 0);
		// The big ring starts at state 2 and circle i at state i, so circle 0 already sits at 0.
		big.circleState = 2;
		big.circles = new Door093Circle[3];
		big.lights = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			big.circles[i] = Add<Door093Circle>("Circle" + i);
			big.circles[i].circlesController = big;
			big.circles[i].star = Star();
			big.circles[i].circleState = i;
			Add<Collider>(big.circles[i].gameObject);
			big.lights[i] = Spr("Light" + i, 0);
		}
		Frames();
		// Circle 1 starts at 1 and gets two turns, circle 2 starts at 2 and gets one, and the big
		// ring starts at 2 and gets one, so each ring gets three turns minus its start.
		Action[] taps = { big.circles[1].RotateCircle, big.circles[1].RotateCircle, big.circles[2].RotateCircle };
		foreach (Action tap in taps) { tap(); Frames(0.8f); }
		Assert.Equal(0, gm.GetDoorState());
		// The big ring is the last one turned home.
		big.RotateCircle();
		Frames(1.3f);
		// First light 0 is fully lit while the door state is still 0; the room opens only after
		// another Frames(1f).
		Assert.Equal(1f, Alpha(big.lights[0]));
		Assert.Equal(0, gm.GetDoorState());
		Frames(1f);
		AssertOpened(93);
		// Once the room opens, the small rings no longer accept taps.
		Assert.False(big.circles[2].GetComponent<Collider>().enabled);
	}

	/// <summary>
	/// Builds room 94 with buttons A, B and C at indexes 0 to 2 and the expected code "BCA". Each
	/// button's sprite starts at alpha 0, and only B gets a star.
	/// </summary>
	Door094Button[] Buttons()
	{
		Enter(94);
		Door094Controller code = Add<Door094Controller>("Code");
		code.controller = room;
		code.validValue = "BCA";
		Door094Button[] buttons = new Door094Button[3];
		code.buttons = new Collider[3];
		for (int i = 0; i < 3; i++) {
			buttons[i] = Add<Door094Button>("Button" + i);
			buttons[i].value = ((char)('A' + i)).ToString();
			buttons[i].buttonController = code;
			Add<tk2dSprite>(buttons[i].gameObject).color = new Color(1, 1, 1, 0);
			code.buttons[i] = Add<Collider>(buttons[i].gameObject);
		}
		// Some buttons have no star.
		buttons[1].star = Star();
		Frames();
		return buttons;
	}

	static void Tap(Door094Button[] buttons, string code)
	{
		// Finds a button by its letter's offset from 'A', so only A to C are valid here. Each tap
		// is followed by Frames(0.3f).
		foreach (char c in code) { buttons[c - 'A'].ClickButton(); Frames(0.3f); }
	}

	[Fact]
	public void Room94ButtonsSpellTheCode()
	{
		Door094Button[] buttons = Buttons();
		Door094Crow crow = Add<Door094Crow>("Crow");
		Frames();
		crow.ClickCrow();
		Tap(buttons, "BC");
		Assert.Equal(0, gm.GetDoorState());
		// "BC" and then "A" spell the code across two calls, so the input is kept between taps.
		Tap(buttons, "A");
		AssertOpened(94);
		Assert.True(buttons[1].star.isComplete);
		Assert.False(buttons[0].GetComponent<Collider>().enabled);
		// After the solve, button C's light is back at alpha 0.
		Assert.Equal(0f, Alpha(buttons[2].gameObject));
	}

	/// <summary>
	/// Builds room 95: rocks with three hidden brick sprites and a hidden closed-cage door, and a
	/// lever with three brick items and a star for each. The lever's collider is handed to
	/// rocks.cage and starts disabled.
	/// </summary>
	Door095Cage Cage(out Door095CageRocks rocks)
	{
		Enter(95);
		rocks = Add<Door095CageRocks>("Rocks");
		Add<tk2dSprite>(rocks.gameObject);
		Add<Collider>(rocks.gameObject);
		rocks.brick1 = Spr("Brick1Shown", 0);
		rocks.brick2 = Spr("Brick2Shown", 0);
		rocks.brick3 = Spr("Brick3Shown", 0);
		rocks.closedCageDoor = Spr("ClosedCage", 0);
		Door095Cage lever = Add<Door095Cage>("Lever");
		lever.controller = room;
		lever.openedDoor = Spr("OpenedDoor", 0);
		lever.blowLegs = Add<ParticleSystem>("Legs");
		lever.starCage = Star();
		lever.stars = new[] { Star(), Star(), Star() };
		lever.items = new[] { Item("Brick1"), Item("Brick2"), Item("Brick3") };
		rocks.cage = Add<Collider>(lever.gameObject);
		rocks.cage.enabled = false;
		Frames();
		return lever;
	}

	// The finger holds the lever and moves to a point around it; then it lets go.
	static void Pull(Door095Cage lever, Vector3 to)
	{
		lever.OnClick();
		// The offset is added to the lever's world position, so `to` is a direction from the
		// pivot.
		Input.mousePosition = lever.transform.position + to;
		Frames();
	}

	[Fact]
	public void Room95BricksCloseTheCageAndTheLeverOpens()
	{
		Door095Cage lever = Cage(out Door095CageRocks rocks);
		// Each brick is held and put in with one click on the cage; afterwards all three brick
		// stars are complete.
		foreach (PickedItem brick in lever.items) { Hold(brick); rocks.ClickCage(); }
		Assert.True(lever.stars.All(s => s.isComplete));
		Frames(0.6f);
		Assert.Equal(1f, Alpha(rocks.brick3));
		// After all three bricks, a click with an empty hand closes the cage and enables the
		// lever.
		rocks.ClickCage();
		Frames(0.6f);
		Assert.True(rocks.cage.enabled);
		Assert.Equal(1f, Alpha(rocks.closedCageDoor));
		// 115° from the right, below the pivot: the lever stands at 335°.
		Pull(lever, new Vector3(-0.4226f, -0.9063f, 0));
		// A 5° window around 335 allows for rounding in the given offset.
		Assert.InRange(lever.transform.localEulerAngles.z, 330f, 340f);
		// Let go inside that window, the lever opens the room, starts the legs particle system and
		// disables the cage.
		lever.OnRelease();
		Frames(0.5f);
		AssertOpened(95);
		Assert.True(lever.blowLegs.isPlaying);
		Assert.False(rocks.cage.enabled);
	}

	[Fact]
	public void Room96WeightsSwappedUntilEveryOcularIsInRange()
	{
		Enter(96);
		Door096WeigthsController wc = Add<Door096WeigthsController>("Weights");
		wc.controller = room;
		wc.switchLevelRegion = Spr("Arrow");
		// Ocular i starts at weight -1, 0 or 1, and cell i holds the weight with id i and value 1,
		// 3 or 2.
		int[] start = { -1, 0, 1 }, values = { 1, 3, 2 };
		wc.cells = new Door096Cell[3];
		for (int i = 0; i < 3; i++) {
			Door096Cell c = wc.cells[i] = Add<Door096Cell>("Cell" + i);
			c.transform.localPosition = new Vector3(2 * i, 0, 0);
			c.ocular = Add<Door096Ocular>("Ocular" + i);
			c.ocular.startWeight = start[i];
			c.ocular.upVeko = Spr("Up" + i);
			c.ocular.bottomVeko = Spr("Bottom" + i);
			c.weight = Add<Door096Weight>("Weight" + i, c.gameObject);
			c.weight.transform.localPosition = Vector3.zero;
			c.weight.id = i;
			c.weight.value = values[i];
			c.weight.wController = wc;
			c.weight.star = Star();
			c.weight.uiItem = Add<tk2dUIItem>(c.weight.gameObject);
			Add<Collider>(c.weight.gameObject);
		}
		Frames();
		// Weight 0 dropped on weight 2 swaps them, so the ids read 2, 1, 0 and the values 2, 3, 1;
		// only oculars 0 and 2 are then valid.
		Drag(wc.cells[0].weight.uiItem, wc.cells[2].weight.transform.position);
		Frames(0.5f);
		Assert.Equal(new[] { true, false, true }, wc.cells.Select(c => c.ocular.isValid));
		Assert.Equal(0, gm.GetDoorState());
		// The second swap gives ids 1, 2, 0 and values 3, 2, 1 against start weights -1, 0, 1. The
		// small offset shows the drop need not land exactly on the weight.
		Drag(wc.cells[0].weight.uiItem, wc.cells[1].weight.transform.position + new Vector3(0.1f, 0.1f, 0));
		Frames(0.5f);
		AssertOpened(96);
		Assert.Equal(new[] { 1, 2, 0 }, wc.cells.Select(c => c.weight.id));
		Assert.Equal(0f, Alpha(wc.cells[1].ocular.upVeko));
		Assert.False(wc.cells[0].weight.GetComponent<Collider>().enabled);
	}

	/// <summary>
	/// Places room 97's exit inside the given sub-room. The back arrow is its own collider, which
	/// stays enabled when the exit refuses.
	/// </summary>
	Door097OpenDoor Exit(GameObject subRoom)
	{
		Door097OpenDoor exit = Add<Door097OpenDoor>("Exit", subRoom);
		exit.controller = room;
		exit.room = subRoom;
		exit.backArrow = Add<Collider>("BackArrow");
		exit.starExit = Star();
		return exit;
	}

	[Fact]
	public void Room97WalkedToTheExitWithTheKey()
	{
		Enter(97);
		Door097Controller rooms = Add<Door097Controller>("Rooms");
		rooms.blackCover = Spr("Cover", 0);
		Door097Room[] r = new Door097Room[3];
		for (int i = 0; i < 3; i++) {
			r[i] = Add<Door097Room>("Sub" + i, rooms.gameObject);
			r[i].roomscontroller = rooms;
			r[i].gameObject.SetActive(i == 0);
		}
		r[0].star = Star();
		// ahead keeps the default id and reaches sub-room 1. onward has id 1 and reaches sub-room
		// 2, which is nextRooms[1] of sub-room 1.
		r[0].nextRooms = new[] { r[1] };
		r[1].nextRooms = new[] { r[0], r[2] };
		Door097Door ahead = Add<Door097Door>("Door", r[0].gameObject), onward = Add<Door097Door>("Door", r[1].gameObject);
		ahead.room = r[0];
		onward.room = r[1];
		onward.id = 1;
		PickedItem key = Add<PickedItem>("Key", r[1].gameObject);
		Door097OpenDoor exit = Exit(r[2].gameObject);
		Frames();
		ahead.ClickDoor();
		Frames(1.1f);
		Assert.False(r[0].gameObject.activeSelf);
		Assert.True(r[1].gameObject.activeSelf);
		// Only sub-room 0 started active; after the walk it is hidden, sub-room 1 is shown, and
		// the black cover is faded out again.
		Assert.Equal(0f, Alpha(rooms.blackCover));
		Hold(key);
		onward.ClickDoor();
		Frames(1.1f);
		Assert.True(r[2].gameObject.activeSelf && exit.starExit.gameObject.activeSelf);
		exit.ClickDoor();
		AssertOpened(97);
		// Unity's overloaded == makes a destroyed object compare equal to null, so this checks
		// that the key was used up.
		Assert.True(key == null);
		Assert.False(exit.backArrow.enabled);
		// On opening, the exit sub-room is reparented straight under the room.
		Assert.Same(room.transform, r[2].transform.parent);
	}

	[Fact]
	public void Room98ThreeCodesFadeThePetalsAndEnableTheButton()
	{
		Enter(98);
		Door098LockController lk = Add<Door098LockController>("Lock");
		lk.transform.localPosition = new Vector3(0, 6, 0);
		// The lock's collider starts off; ShowLock enables it again for each code.
		Add<Collider>(lk.gameObject).enabled = false;
		lk.controller = room;
		lk.validPassword = "427";
		lk.pass2 = "915";
		lk.pass3 = "386";
		// Each number sprite gets the digit names 0 to 9, so its spriteName shows the digit it is
		// on.
		string[] digits = Enumerable.Range(0, 10).Select(d => d.ToString()).ToArray();
		lk.numbers = new Door098Number[3];
		for (int i = 0; i < 3; i++) {
			lk.numbers[i] = Add<Door098Number>(Sprite("Number" + i, lk.gameObject, digits).gameObject);
			lk.numbers[i].lockController = lk;
		}
		lk.petal = new[] { Spr("Petal0"), Spr("Petal1"), Spr("Petal2") };
		lk.button = Add<Collider>("Button");
		lk.button.enabled = false;
		lk.door = Add<Collider>("Door");
		lk.wheel = Add<Collider>("Wheel");
		lk.starLock = Star();
		lk.starWheel = Star();
		lk.starBtn = Star();
		Frames();
		// The codes are entered in order: the valid password, then pass2, then pass3. By the end
		// all three petals are at alpha 0.
		foreach (string code in new[] { "427", "915", "386" }) {
			lk.ShowLock();
			Frames(1.1f);
			Assert.True(lk.GetComponent<Collider>().enabled);
			for (int i = 0; i < 3; i++)
				for (int n = 0; n < code[i] - '0'; n++) lk.numbers[i].ChangeNumber();
			Assert.Equal(code[2].ToString(), lk.numbers[2].GetComponent<tk2dSprite>().spriteName);
			// After a right code the lock's collider is off again and every number is back at "0",
			// ready for the next code.
			Frames(1.1f);
			Assert.False(lk.GetComponent<Collider>().enabled);
			Assert.Equal("0", lk.numbers[0].GetComponent<tk2dSprite>().spriteName);
		}
		Assert.Equal(new[] { 0f, 0f, 0f }, lk.petal.Select(Alpha));
		Assert.True(lk.button.enabled);
		// With all three codes in, the button is enabled and the door and wheel colliders are off.
		Assert.False(lk.door.enabled || lk.wheel.enabled);
		Assert.True(lk.starLock.isComplete);
	}

	[Fact]
	public void WrongDropsDodgesCodesAndPullsChangeNothing()
	{
		// Room 86: a shield dropped on another shield's cell goes back.
		Door086Shield[] shields = Shields();
		// (4,1) is cell 1's position, the wrong cell for shield 0, so it returns to (-2,-1) and
		// stays draggable.
		Drag(shields[0].uiItem, new Vector2(4, 1));
		Frames(0.6f);
		Assert.Equal(new Vector3(-2, -1, 0), shields[0].transform.localPosition);
		Assert.True(shields[0].GetComponent<Collider>().enabled);
		Assert.Equal(0, gm.GetDoorState());

		// Room 88: stepping onto a lit button takes the blow.
		Door088HitBtn hero = Fight(out Door088Button[] dodge);
		for (int f = 0; f < 60 * 5 && !dodge.Any(d => Alpha(d.gameObject) > 0.9f); f++) Frames();
		// Stepping onto a lit button lets the strike land, and health drops to 20 as with an
		// undodged strike.
		dodge.First(d => Alpha(d.gameObject) > 0.9f).ClickBtn();
		Frames(1.5f);
		Assert.Equal(20, hero.health);

		// Room 94: a wrong button clears the input and the lights.
		Door094Button[] buttons = Buttons();
		// B is right, but A is wrong as the second letter.
		Tap(buttons, "BA");
		Assert.Equal(0, gm.GetDoorState());
		Assert.All(buttons, b => Assert.Equal(0f, Alpha(b.gameObject)));

		// Room 95: the lever pulled past 340° and let go swings back.
		Door095Cage lever = Cage(out Door095CageRocks rocks);
		// The cage collider is enabled by hand, without closing the cage first.
		rocks.cage.enabled = true;
		// 95° from the right, below the pivot, puts the lever at about 355°, past the window that
		// opens the room.
		Pull(lever, new Vector3(-0.087f, -0.996f, 0));
		Assert.InRange(lever.transform.localEulerAngles.z, 350f, 360f);
		lever.OnRelease();
		Frames(0.5f);
		Assert.Equal(0, gm.GetDoorState());
		Assert.Equal(0f, Alpha(lever.openedDoor));
	}

	[Fact]
	public void WrongItemsAreRefused()
	{
		// Room 95: only the bricks go into the cage, and an empty hand closes it only with all three.
		Door095Cage lever = Cage(out Door095CageRocks rocks);
		// After the stone is refused and brick 1 is put in, the second click with an empty hand
		// closes nothing; the refused stone ends with currentState 1.
		PickedItem stone = Hold("Stone");
		rocks.ClickCage();
		Hold(lever.items[0]);
		rocks.ClickCage();
		rocks.ClickCage();
		Frames(0.6f);
		Assert.Equal(new[] { 1f, 0f }, new[] { rocks.brick1, rocks.brick2 }.Select(Alpha));
		Assert.Equal(1, stone.currentState);
		Assert.False(rocks.cage.enabled);

		// Room 97: the exit opens only with the key.
		Enter(97);
		// Here the exit sits in a bare sprite object, with no sub-room chain around it.
		Door097OpenDoor exit = Exit(Spr("Sub"));
		PickedItem wrong = Hold("Stone");
		exit.ClickDoor();
		Assert.Equal(0, gm.GetDoorState());
		// The item refused by the exit ends with currentState 2, unlike the stone refused by the
		// cage.
		Assert.Equal(2, wrong.currentState);
		Assert.True(exit.backArrow.enabled);
	}
}
