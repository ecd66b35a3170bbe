/*
 * Builds rooms 15 to 19 and 25 to 32 by hand, wiring each room's behaviours to plain objects, then
 * plays each one through to an opened door and checks the states it passes on the way. Use picks
 * the room. On, Obj, Ui and Hidden make tappable objects, items and dragged controls, and each
 * Build helper keeps the handles its test needs in fields. The last two tests build several rooms
 * at once: one holds a wrong item against every item-taking target, and the other makes wrong
 * moves that the room code must undo.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Rooms 15 to 32 played through to their doors, and the mistakes their code checks.</summary>
public class Rooms15To32Tests : World
{
	/// <summary>
	/// Thirteen room ids go to World; Use looks a room up by roomID, so an id not listed here
	/// cannot be played.
	/// </summary>
	public Rooms15To32Tests() : base(15, 16, 17, 18, 19, 25, 26, 27, 28, 29, 30, 31, 32) { }

	// Plays in that room: new objects go under it and it is the active room.
	void Use(int id)
	{
		// FindIndex returns -1 for an unknown id, and indexing the rooms with -1 then throws
		// IndexOutOfRangeException.
		int i = Array.FindIndex(gm.rooms, r => r.roomID == id);
		room = gm.rooms[i];
		gm.activeRoomIndex = i;
	}

	// A tappable object: the component on an object with a collider.
	T On<T>(string name, GameObject parent = null) where T : Component, new()
	{
		// The added Collider is what Col reads later: tests check its enabled flag to see whether
		// room code has locked or freed the object.
		T c = Add<T>(name, parent);
		Add<Collider>(c.gameObject);
		return c;
	}

	GameObject Obj(string name, bool active = true, GameObject parent = null)
	{
		GameObject o = On<Transform>(name, parent).gameObject;
		// An object made inactive here is skipped by Host.Step's Awake pass until something
		// activates it.
		o.SetActive(active);
		return o;
	}

	// A dragged control with its tk2dUIItem.
	T Ui<T>(string name) where T : tk2dUIBaseItemControl, new()
	{
		T c = On<T>(name);
		c.uiItem = Add<tk2dUIItem>(c.gameObject);
		return c;
	}

	TutorialStar Star() { return Add<TutorialStar>("Star"); }

	PickedItem Hidden(string name, bool active = true)
	{
		PickedItem item = Item(name);
		// The collider is turned off, so the item starts out of reach; tests read it turning on
		// once the room frees the item.
		Add<Collider>(item.gameObject).enabled = false;
		item.gameObject.SetActive(active);
		return item;
	}

	static Collider Col(Component c) { return c.GetComponent<Collider>(); }

	/// <summary>
	/// Runs tap the given number of times; a count of zero or less runs it none.
	/// </summary>
	static void Tap(int times, Action tap) { for (int i = 0; i < times; i++) tap(); }

	// Room 15: four butterflies to drag into the lamp, the crow that hands the top lamp.
	Door015ButterflyController ctl15;
	Door015Crow crow15;
	GameObject lamp15;

	void Build15()
	{
		Use(15);
		// Every butterfly shares the glow and the lamp; the glow starts fully transparent, and the
		// test expects alpha 1 once all four are in.
		ctl15 = Add<Door015ButterflyController>("Butterflies");
		ctl15.controller = room;
		ctl15.topLamp = Obj("TopLampOn", false);
		ctl15.switchLevelRegion = Obj("Exit");
		ctl15.glow = Sprite("Glow").gameObject;
		ctl15.glow.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		ctl15.lampItem = Item("TopLamp").gameObject;
		ctl15.starCup = Star();
		ctl15.starLamp = Star();
		lamp15 = Obj("Lamp");
		ctl15.butterFly = new Door015Butterfly[4];
		for (int i = 0; i < 4; i++) {
			Door015Butterfly b = ctl15.butterFly[i] = Ui<Door015Butterfly>("Butterfly" + i);
			// Butterflies sit at x = -3, -1, 1 and 3, all at y = 2.
			b.transform.position = new Vector3(2 * i - 3, 2);
			b.controller = room;
			b.lamp = lamp15;
			b.glow = ctl15.glow;
			b.buttController = ctl15;
			b.star = Star();
		}
		crow15 = On<Door015Crow>("Crow");
		crow15.item = ctl15.lampItem.GetComponent<PickedItem>();
		crow15.butController = ctl15;
	}

	[Fact]
	public void Room15ButterfliesInTheLampAndTopLampOpenTheDoor()
	{
		Build15();
		Frames();
		foreach (Door015Butterfly b in ctl15.butterFly) {
			// Each butterfly is dragged onto the lamp's position, with Frames(0.8f) before the
			// next drag.
			Drag(b.uiItem, lamp15.transform.position);
			Frames(0.8f);
		}
		Assert.All(ctl15.butterFly, b => Assert.True(b.inLamp));
		Assert.Equal(1f, ctl15.glow.GetComponent<tk2dSprite>().color.a, 3);
		// With all four butterflies in, the crow's lamp item is taken and selected from its cell,
		// and CheckButterfly must then light the top lamp and open the door.
		crow15.ClickCrow();
		crow15.item.currentCell.Click();
		ctl15.CheckButterfly();
		Assert.True(ctl15.topLamp.activeSelf);
		AssertOpened(15);
	}

	// Room 16: stones tapped to spell validValue.
	Door016StoneController ctl16;

	void Build16()
	{
		Use(16);
		ctl16 = Add<Door016StoneController>("Stones");
		// The code is matched against the stones' values, which the loop below sets to "1" to "4".
		ctl16.validValue = "3142";
		ctl16.controller = room;
		ctl16.switchLevelRegion = Obj("Exit");
		ctl16.stones = new Door016Stone[4];
		for (int i = 0; i < 4; i++) {
			Door016Stone s = ctl16.stones[i] = On<Door016Stone>("Stone" + (i + 1));
			s.value = (i + 1).ToString();
			s.subStone = Sprite("SubStone" + i).gameObject;
			s.stoneController = ctl16;
			s.star = Star();
		}
	}

	/// <summary>
	/// Each digit char picks a stone by its offset from '1': '3' - '1' = 2, so digit 3 taps
	/// stones[2], whose value is "3".
	/// </summary>
	void Tap16(string digits) { foreach (char d in digits) ctl16.stones[d - '1'].ClickStone(); }

	[Fact]
	public void Room16StonesSpellTheCode()
	{
		Build16();
		Frames();
		Tap16("3142");
		// After the full code, every stone's collider is expected off.
		Assert.All(ctl16.stones, s => Assert.False(Col(s).enabled));
		AssertOpened(16);
	}

	[Fact]
	public void Room17StoneItemCracksTheStoneAndFivePartsCompleteTheAmulet()
	{
		Use(17);
		Door017PartsController pc = Add<Door017PartsController>("Amulet");
		pc.controller = room;
		pc.shiny = Sprite("Shiny").gameObject;
		pc.switchLevelRegion = Obj("Exit");
		pc.starStone = Star();
		pc.stone = Item("StoneItem");
		pc.parts = new GameObject[5];
		pc.items = new Door017Part[5];
		for (int i = 0; i < 5; i++) {
			pc.parts[i] = Obj("AmuletPart" + i, false, pc.gameObject);
			Door017Part p = pc.items[i] = On<Door017Part>("Part" + i);
			// Pieces lie along y = -2 at x = 0 to 4.
			p.transform.position = new Vector3(i, -2);
			p.controller = room;
			p.item = p.gameObject;
			p.amuletPart = pc.parts[i];
			p.amulet = pc.gameObject;
			p.partsController = pc;
			p.star = Star();
		}
		Door017AmuletStone stone = On<Door017AmuletStone>("AmuletStone");
		Add<tk2dSprite>(stone.gameObject);
		stone.controller = room;
		stone.particles = Obj("Dust", false);
		// The fifth piece starts hidden; cracking the amulet stone with the held stone item must
		// show it and complete starStone.
		stone.part = pc.items[4].gameObject;
		stone.part.SetActive(false);

		Hold(pc.stone);
		stone.HitAmuletStone();
		Assert.Equal("Cracked_stone", stone.GetComponent<tk2dSprite>().spriteName);
		Assert.True(stone.part.activeSelf && pc.starStone.isComplete);
		Frames();
		// Each piece is taken in turn with Frames(1.1f) between, and each must light its amulet
		// part.
		foreach (Door017Part p in pc.items) {
			p.TakePart();
			Frames(1.1f);
		}
		Assert.All(pc.parts, a => Assert.True(a.activeSelf));
		// The door is checked only after one more second of frames.
		Frames(1f);
		AssertOpened(17);
	}

	void Dial18(Door018Lock l, params int[] taps)
	{
		// Dial i gets taps[i] taps: Dial18(l, 5, 1, 2) taps the first dial five times, the second
		// once and the third twice.
		for (int i = 0; i < 3; i++) Tap(taps[i], l.numbers[i].GetComponent<Door018Number>().ChangeNumber);
	}

	[Fact]
	public void Room18BothDialLocksOpenTheDoorAndTheButterfliesFlyOff()
	{
		Use(18);
		Door018LockController lc = Add<Door018LockController>("Locks");
		lc.controller = room;
		lc.butterfly = new Door018Butterfly[2];
		for (int i = 0; i < 2; i++) {
			Door018Butterfly b = lc.butterfly[i] = Add<Door018Butterfly>("Butterfly" + i);
			b.but = Sprite("Wings" + i).gameObject;
			b.alpha = 1;
			b.posTo = new Vector3(5, 5);
		}
		Door018Lock[] locks = new Door018Lock[2];
		for (int k = 0; k < 2; k++) {
			Door018Lock l = locks[k] = On<Door018Lock>(k == 0 ? "LeftLock" : "RightLock");
			l.toPos = k == 0 ? -4 : 4;
			// The locks start at their own toPos, x = -4 and x = 4.
			l.transform.position = new Vector3(l.toPos, 0);
			l.lockController = lc;
			l.controller = room;
			l.star = Star();
			l.numbers = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				Door018Number n = On<Door018Number>(l.name + "Dial" + i, l.gameObject);
				Add<tk2dSprite>(n.gameObject);
				n.lockController = lc;
				l.numbers[i] = n.gameObject;
			}
		}
		// Both locks share one array that holds both lock objects.
		locks[0].locks = locks[1].locks = locks.Select(l => l.gameObject).ToArray();
		lc.leftLock = locks[0];
		lc.rightLock = locks[1];
		Frames();

		// The left lock is shown and dialled 5, 1, 2; it must then report a valid pass and lose
		// its collider, and the controller must stop showing a lock.
		lc.leftLock.ShowLock();
		Frames(1.1f);
		Dial18(lc.leftLock, 5, 1, 2);
		Frames(1.1f);
		Assert.True(lc.leftLock.isValidPass);
		Assert.False(Col(lc.leftLock).enabled);
		Assert.False(lc.isShow);
		// The right lock takes 2, 1, 5; with both locks open, after 2.1 s the butterflies must be
		// gone and the door open.
		lc.rightLock.ShowLock();
		Frames(1.1f);
		Dial18(lc.rightLock, 2, 1, 5);
		Frames(2.1f);
		Assert.All(lc.butterfly, b => Assert.False(b.gameObject.activeSelf));
		AssertOpened(18);
	}

	[Fact]
	public void Room19StakeFreesTheLeverThatOpensTheBridge()
	{
		Use(19);
		Door019Lock lk = On<Door019Lock>("Lock");
		lk.controller = room;
		lk.lever = Sprite("LeverOnLock").gameObject;
		Add<Collider>(lk.lever);
		lk.lever.SetActive(false);
		lk.bridgeClosed = Sprite("BridgeClosed").gameObject;
		lk.bridgeOpen = Sprite("BridgeOpen").gameObject;
		lk.switchLevelRegion = Obj("Exit");
		lk.starLever = Star();
		// The lever itself becomes the item "LeverItem" once the stake frees it.
		Door019Lever lever = On<Door019Lever>("LeverItem");
		lever.controller = room;
		PickedItem leverItem = Add<PickedItem>(lever.gameObject);
		// The lever's PickedItem starts disabled; TakeLever with the stake held must turn it into
		// a picked item in state 1 within 0.2 s.
		leverItem.enabled = false;

		Hold("StakeItem");
		lever.TakeLever();
		Frames(0.2f);
		Assert.Equal(1, leverItem.currentState);
		// Selecting the lever and calling AddedLever shows it on the lock; OpenBridge then fades
		// the closed bridge to alpha 0 within 1.3 s.
		leverItem.currentCell.Click();
		lk.AddedLever();
		Frames(0.6f);
		Assert.True(lk.lever.activeSelf);
		lk.OpenBridge();
		Frames(1.3f);
		Assert.Equal(0f, lk.bridgeClosed.GetComponent<tk2dSprite>().color.a, 3);
		AssertOpened(19);
	}

	[Fact]
	public void Room25DialsHoldTheCode()
	{
		Use(25);
		Door025LockController lc = Add<Door025LockController>("Lock");
		lc.controller = room;
		// Three, nine and five taps leave the code unmatched and the door at state 0; one more tap
		// on the last dial matches it, names that dial's sprite "6" and locks all dials.
		lc.validCode = new[] { 4, 0, 7 };
		lc.numbers = new Door025Number[3];
		for (int i = 0; i < 3; i++) {
			Door025Number n = lc.numbers[i] = On<Door025Number>("Dial" + i);
			Add<tk2dSprite>(n.gameObject);
			n.lockController = lc;
		}
		Frames();
		Tap(3, lc.numbers[0].ChangeNumber);
		Tap(9, lc.numbers[1].ChangeNumber);
		Tap(5, lc.numbers[2].ChangeNumber);
		Assert.Equal(0, gm.GetDoorState());
		lc.numbers[2].ChangeNumber();
		Assert.Equal("6", lc.numbers[2].GetComponent<tk2dSprite>().spriteName);
		Assert.All(lc.numbers, n => Assert.False(Col(n).enabled));
		AssertOpened(25);
	}

	// Room 26: two patterns in the book, each a ring of points joined by rays.
	Door026Move first26;

	void Build26()
	{
		Use(26);
		// Both patterns share the tutorial, book and door: the seven-point one starts inactive,
		// and the six-point one leads to it through nextPatern.
		GameObject tutorial = Add<Door026Tutorial>("Tutorial").gameObject;
		Animator book = Add<Animator>("Book");
		Add<tk2dSprite>(book.gameObject);
		tk2dSprite door = Sprite("Door");
		Door026Move last = Pattern26(7, null, tutorial, book, door);
		last.gameObject.SetActive(false);
		first26 = Pattern26(6, last.gameObject, tutorial, book, door);
	}

	Door026Move Pattern26(int n, GameObject next, GameObject tutorial, Animator book, tk2dSprite door)
	{
		Door026Move m = Add<Door026Move>("Pattern" + n);
		m.controller = room;
		m.currentPatern = m.gameObject;
		m.nextPatern = next;
		m.patern = Sprite("Lines", m.gameObject).gameObject;
		m.tutorial = tutorial;
		m.book = book;
		m.door = door;
		m.stars = new[] { Star() };
		m.pointsPosition = new Door026Point[n];
		m.rays = new Door026Ray[n];
		for (int i = 0; i < n; i++) {
			Door026Point p = m.pointsPosition[i] = On<Door026Point>("Point" + i, m.gameObject);
			// Points lie on a ring of radius 2, with point i at angle 2πi/n; for n = 6, point 1 is
			// at about (1, 1.73).
			p.transform.position = new Vector3(2 * Mathf.Cos(i * 2 * (float)Math.PI / n), 2 * Mathf.Sin(i * 2 * (float)Math.PI / n));
			p.pic = Sprite("Lit", p.gameObject).gameObject;
			// A counter of 1 lets each point be entered once; Room26 raises point 1 to 2 for its
			// overshoot.
			p.counter = 1;
		}
		for (int i = 0; i < n; i++) {
			Door026Point p = m.pointsPosition[i], q = m.pointsPosition[(i + 1) % n];
			// Each point links to its two ring neighbours, and ray i joins point i to point (i +
			// 1) % n, so the n rays close the ring.
			p.connectionPoints = new[] { q, m.pointsPosition[(i + n - 1) % n] };
			Door026Ray r = m.rays[i] = Sprite("Ray" + i, m.gameObject).gameObject.AddComponent<Door026Ray>();
			r.pointLeft = p;
			r.pointRight = q;
		}
		return m;
	}

	// Presses on point 0 and moves the pointer round the ring for the given number of hops.
	static void Trace26(Door026Move m, int hops)
	{
		// The pointer starts on point 0 before StartMove, and hop i then moves it to point i % n:
		// 7 hops end on point 1 for six points and back on point 0 for seven.
		Input.mousePosition = m.pointsPosition[0].transform.position;
		m.StartMove();
		for (int i = 1; i <= hops; i++) {
			Input.mousePosition = m.pointsPosition[i % m.pointsPosition.Length].transform.position;
			Frames(0.35f);
		}
		m.OnRelease();
	}

	[Fact]
	public void Room26TracingBothPatternsOpensTheDoor()
	{
		Build26();
		// Point 1 can be entered twice: the finger goes on past the finished pattern to it.
		first26.pointsPosition[1].counter = 2;
		Frames();
		Trace26(first26, 7);
		Frames(0.6f);
		Door026Move last = first26.nextPatern.GetComponent<Door026Move>();
		Assert.True(last.gameObject.activeSelf);
		// Finishing the first pattern must show the second and set the tutorial state to 2.
		Assert.Equal(2, room.tutorialAnimator.GetInteger("State"));
		Frames();
		Trace26(last, 7);
		Frames(1.2f);
		Assert.Equal("Book_2", last.book.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal("Opened_door", last.door.spriteName);
		AssertOpened(26);
	}

	// Room 27: gems onto the shield, the banner, the key behind the shield, the lock.
	Door027Tutorial tut27;
	Door027Banner banner27;
	Door027Lock lock27;

	void Build27()
	{
		Use(27);
		tut27 = Add<Door027Tutorial>("Tutorial");
		tut27.controller = room;
		tut27.sword = Item("Sword");
		tut27.key = Hidden("Key");
		tut27.starSword = Star();
		tut27.starKey = Star();
		tut27.starLock = Star();
		Door027Shield shield = Add<Door027Shield>("Shield");
		shield.controller = room;
		shield.key = tut27.key.gameObject;
		shield.tutorialController = tut27;
		Door027Chest chest = Add<Door027Chest>("Chest");
		chest.controller = room;
		chest.tutorialController = tut27;
		Func<string, bool, Door027Item> gem = (name, active) => {
			Door027Item g = On<Door027Item>(name);
			g.controller = room;
			g.chest = chest;
			g.shield = shield;
			g.star = Star();
			// moveTo follows the name's length: KeyGem goes to (6, 3), LeftEye and HeatGem to (7,
			// 3), and RightEye to (8, 3).
			g.moveTo = new Vector3(g.name.Length, 3);
			g.gameObject.SetActive(active);
			return g;
		};
		tut27.keyGem = gem("KeyGem", true);
		// The left eye and the heart gem start inactive; moving the key gem must show the left
		// eye, and cutting the banner with the sword must show the heart.
		tut27.leftEye = gem("LeftEye", false);
		tut27.rightEye = gem("RightEye", true);
		tut27.heart = gem("HeatGem", false);
		tut27.heart.heat = Sprite("Heat").gameObject;
		chest.eye = tut27.leftEye.gameObject;
		shield.items = new[] { tut27.leftEye, tut27.rightEye, tut27.heart };
		banner27 = On<Door027Banner>("Banner");
		banner27.controller = room;
		banner27.heatGem = tut27.heart.gameObject;
		banner27.tutorialController = tut27;
		lock27 = On<Door027Lock>("Lock");
		lock27.controller = room;
	}

	[Fact]
	public void Room27GemsOnTheShieldFreeTheKeyForTheLock()
	{
		Build27();
		Frames();
		tut27.keyGem.MoveItem();
		Frames(0.6f);
		Assert.True(tut27.leftEye.gameObject.activeSelf);
		Assert.Equal(3, room.tutorialAnimator.GetInteger("State"));
		Frames();
		tut27.leftEye.MoveItem();
		tut27.rightEye.MoveItem();
		Hold(tut27.sword);
		banner27.CutBanner();
		Assert.True(tut27.heart.gameObject.activeSelf);
		Frames();
		tut27.heart.MoveItem();
		Frames(1.1f);
		// Once the heart is placed, its heat sprite must reach alpha 1 and the hidden key's
		// collider must come on, so the key can open the lock.
		Assert.Equal(1f, tut27.heart.heat.GetComponent<tk2dSprite>().color.a, 3);
		Assert.True(Col(tut27.key).enabled);
		Hold(tut27.key);
		lock27.OpenLock();
		Frames(0.6f);
		AssertOpened(27);
	}

	// Room 28: torch on the flame, cup on the water, the hammer on the wall cover, the key.
	Door028Tutorial tut28;
	Door028Flame flame28;
	Door028Water water28;
	Door028Cover cover28;
	Door028Door door28;

	void Build28()
	{
		Use(28);
		Add<TutorialManager>("TutorialManager");
		tut28 = Add<Door028Tutorial>("Tutorial");
		tut28.controller = room;
		tut28.torch = Item("Torch");
		tut28.cup = Item("Cup");
		tut28.hummerTop = Item("HammerTop");
		tut28.hummerStake = Item("HammerStake");
		// The hammer top and stake combine into the inactive Hammer item; the test expects it at
		// state 1 after the stake is picked and its cell clicked while the top is held.
		tut28.hummerTop.combineWith = tut28.hummerStake;
		tut28.hummerTop.combineResult = Hidden("Hammer", false);
		tut28.key = Hidden("Key", false);
		tut28.starTorch = Star(); tut28.starCandle = Star(); tut28.starCup = Star(); tut28.starWater = Star();
		tut28.starHammerStake = Star(); tut28.starHammerTop = Star(); tut28.starKey = Star(); tut28.starLock = Star();
		flame28 = On<Door028Flame>("Candle");
		flame28.flame = Add<ParticleSystem>(flame28.gameObject);
		flame28.controller = room;
		// The candle carries a disabled PickedItem; lighting the candle with the torch must move
		// that item to state 1.
		Add<PickedItem>(flame28.gameObject).enabled = false;
		water28 = On<Door028Water>("Water");
		water28.water = Add<ParticleSystem>(water28.gameObject);
		water28.controller = room;
		// The tutorial and the water share one cup-with-water item, which starts disabled; after
		// the cup is used on the water and 4.2 s of frames, the water must be inactive and this
		// item at state 1.
		tut28.cupWater = water28.newWater = Item("CupWater");
		tut28.cupWater.enabled = false;
		water28.cup = tut28.cupWater.gameObject;
		cover28 = On<Door028Cover>("WallCover");
		// The wall cover takes the item named "Hammer" and shows the key, which is then used on
		// the door lock.
		cover28.itemName = "Hammer";
		cover28.showItem = tut28.key.gameObject;
		cover28.controller = room;
		cover28.tutorialController = tut28;
		door28 = On<Door028Door>("Door");
		door28.controller = room;
	}

	[Fact]
	public void Room28TorchCupAndHammerBringTheKey()
	{
		Build28();
		Hold(tut28.torch);
		flame28.ClickFlame();
		Frames(1.1f);
		Assert.True(flame28.flame.isPlaying);
		Assert.Equal(1, flame28.GetComponent<PickedItem>().currentState);
		Assert.True(tut28.starCandle.isComplete);
		Hold(tut28.cup);
		water28.ClickCupWater();
		Frames(4.2f);
		Assert.False(water28.gameObject.activeSelf);
		Assert.Equal(1, tut28.cupWater.currentState);
		PickedItem hammer = tut28.hummerTop.combineResult;
		Hold(tut28.hummerTop);
		tut28.hummerStake.Click();
		tut28.hummerStake.currentCell.Click();
		Assert.Equal(1, hammer.currentState);
		hammer.currentCell.Click();
		cover28.ClickCover();
		Frames(0.6f);
		// Breaking the cover must set the tutorial state to 9.
		Assert.Equal(9, room.tutorialAnimator.GetInteger("State"));
		Hold(tut28.key);
		door28.OpenLock();
		AssertOpened(28);
	}

	[Fact]
	public void Room29SealsShowTheCode()
	{
		Use(29);
		Door029SymbolController sc = Add<Door029SymbolController>("Seals");
		sc.controller = room;
		// L, k and y sit at indexes 11, 10 and 15 of this array, each 4 above its tap count of 7,
		// 6 and 11.
		string[] names = { "Seal", "Seal_active", "a", "b", "d", "E", "F", "g", "I", "j", "k", "L", "m", "R", "x", "y" };
		sc.seals = new Door029Symbol[3];
		sc.symbolsSprite = new tk2dSprite[3];
		for (int i = 0; i < 3; i++) {
			Door029Symbol s = sc.seals[i] = On<Door029Symbol>("Seal" + i);
			Add<tk2dSprite>(s.gameObject);
			s.symbol = sc.symbolsSprite[i] = Sprite("Symbol" + i, s.gameObject, names);
			s.controller = room;
			s.symbolController = sc;
			s.star = Star();
		}
		Frames();
		Tap(7, sc.seals[0].ChangeSymbol);
		Tap(6, sc.seals[1].ChangeSymbol);
		Tap(11, sc.seals[2].ChangeSymbol);
		Assert.Equal(new[] { "L", "k", "y" }, sc.symbolsSprite.Select(s => s.spriteName));
		// With the code shown, every seal sprite must read Seal_active, and the door opens after
		// Frames(1.1f).
		Assert.All(sc.seals, s => Assert.Equal("Seal_active", s.GetComponent<tk2dSprite>().spriteName));
		Frames(1.1f);
		AssertOpened(29);
	}

	// Room 30: the spider guarding the key.
	Door030Spider spider30;
	Door030Door door30;

	void Build30()
	{
		Use(30);
		spider30 = Add<Door030Spider>("Spider");
		spider30.controller = room;
		spider30.head = Obj("Head");
		spider30.claw = Obj("Claw");
		spider30.leg = Obj("Leg");
		spider30.web = Obj("Web");
		spider30.torch = Item("Torch");
		// The key starts active but with its collider off.
		spider30.key = Hidden("Key").gameObject;
		spider30.starTorch = Star();
		spider30.starSpider = Star();
		spider30.starKey = Star();
		door30 = On<Door030Door>("Door");
		door30.controller = room;
	}

	[Fact]
	public void Room30TorchDrivesOffTheSpiderAndTheKeyOpensTheDoor()
	{
		Build30();
		Hold(spider30.torch);
		spider30.ClickSpider();
		Frames(0.6f);
		// Once the torch is used, the spider and the web must both be inactive within 0.6 s with
		// the key's collider on; eight seconds later the tutorial state reads 4.
		Assert.False(spider30.gameObject.activeSelf || spider30.web.activeSelf);
		Assert.True(Col(spider30.key.GetComponent<PickedItem>()).enabled);
		Frames(8f);
		Assert.Equal(4, room.tutorialAnimator.GetInteger("State"));
		Hold(spider30.key.GetComponent<PickedItem>());
		door30.OpenLock();
		AssertOpened(30);
	}

	[Fact]
	public void Room31KnobsAtTheirLastPointsOpenTheDoor()
	{
		Use(31);
		Door031CheckHandlers ch = Add<Door031CheckHandlers>("Handlers");
		ch.controller = room;
		ch.tutorialController = Add<Door031Tutorial>("Tutorial");
		ch.tutorialController.controller = room;
		Door031SlideHandler[] knobs = new Door031SlideHandler[4];
		for (int k = 0; k < 4; k++) {
			Door031SlideHandler h = knobs[k] = Ui<Door031SlideHandler>("Knob" + k);
			h.gameObject.AddComponent<tk2dSprite>().collection = new[] { "Rail", "Slot", "Knob", "Knob_active" };
			// Knob k sits at x = 2k with points at y = 0, 1 and 2; GetPosition is expected to
			// report the point index, 2 at the top.
			h.transform.position = new Vector3(2 * k, 0);
			h.controller = room;
			h.bottom = 0;
			h.top = 2;
			h.handlersController = ch;
			h.star = Star();
			h.points = new Transform[3];
			for (int i = 0; i < 3; i++) {
				Door031Point p = Add<Door031Point>("Point" + k + i);
				p.transform.position = new Vector3(2 * k, i);
				// Empty handlers and to arrays mean a point moves no other knob; only the point
				// linked below does.
				p.handlers = new Door031SlideHandler[0];
				p.to = new int[0];
				h.points[i] = p.transform;
			}
		}
		// Knob 1's top point pulls knob 0 up to its middle point.
		Door031Point linked = knobs[1].points[2].GetComponent<Door031Point>();
		linked.handlers = new[] { knobs[0] };
		linked.to = new[] { 1 };
		ch.handlers = knobs.Select(h => h.GetComponent<tk2dSprite>()).ToArray();
		ch.tutorialController.leftHandler = knobs[0];
		ch.tutorialController.rightHandler = knobs[1];
		Frames();

		// Dragging knob 1 to its top point (2, 2) must also pull knob 0 to point 1 and set the
		// tutorial state to 3.
		Drag(knobs[1].uiItem, new Vector2(2, 2));
		Frames(0.3f);
		Assert.Equal(1, knobs[0].GetPosition());
		Assert.Equal(3, room.tutorialAnimator.GetInteger("State"));
		foreach (int k in new[] { 0, 2, 3 }) {
			// Knobs 0, 2 and 3 are then dragged to their own top points at (2k, 2).
			Drag(knobs[k].uiItem, new Vector2(2 * k, 2));
			Frames(0.3f);
		}
		Assert.All(knobs, h => Assert.Equal(2, h.GetPosition()));
		Assert.All(ch.handlers, s => Assert.False(Col(s).enabled));
		AssertOpened(31);
	}

	// Room 32: nine mosaic parts, seven of them behind obstacles, and the key they bring.
	Door032PartsController parts32;
	Door032Box box32;
	Door032OpenDoor door32;

	void Build32()
	{
		Use(32);
		Add<TutorialManager>("TutorialManager");
		Door032Tutorial tut = Add<Door032Tutorial>("Tutorial");
		tut.controller = room;
		parts32 = Add<Door032PartsController>("Mosaic");
		parts32.controller = room;
		parts32.tutorialController = tut;
		parts32.activeMosaic = Sprite("ActiveMosaic").gameObject;
		PickedItem key = Hidden("Key", false);
		parts32.key = key.gameObject;
		parts32.parts = new Door032Part[9];
		for (int i = 0; i < 9; i++) {
			Door032Part p = parts32.parts[i] = On<Door032Part>("Part" + i);
			p.controller = room;
			p.moveTo = Obj("Home" + i).transform;
			// Part i's home is at (i, -3).
			p.moveTo.position = new Vector3(i, -3);
			p.partsController = parts32;
			p.star = Star();
			// Only parts 7 and 8 start tappable. Each part i below 7 is tied to obstacle i of
			// tut.obstacles: box, curtain, decor, right slide, spear, stone and phone.
			Col(p).enabled = i >= 7;
		}
		tut.parts = parts32.parts.Select(Col).ToArray();
		GameObject[] part = parts32.parts.Select(p => p.gameObject).ToArray();
		box32 = On<Door032Box>("Box");
		box32.boxTop = Sprite("BoxTop").gameObject;
		box32.part = part[0];
		box32.controller = room;
		box32.tutorialController = tut;
		box32.starBoxKey = Star();
		box32.keyForBox = Item("BoxKey");
		Door032Curtain curtain = Ui<Door032Curtain>("Curtain");
		curtain.transform.position = new Vector3(-3, 0);
		curtain.controller = room;
		curtain.part = part[1];
		curtain.tutorialController = tut;
		Door032SlideDecor decor = Ui<Door032SlideDecor>("Decor");
		decor.transform.position = new Vector3(0, 3);
		// The decor slides between x = -1 and 0.5 with moveTo -2; the right slide below works
		// between 2.5 and 4 with moveTo 5.
		decor.leftBorder = -1;
		decor.rightBorder = 0.5f;
		decor.moveTo = -2;
		decor.controller = room;
		decor.part = part[2];
		decor.tutorialController = tut;
		Door032SlideRight right = Ui<Door032SlideRight>("Right");
		right.transform.position = new Vector3(3, 3);
		right.leftBorder = 2.5f;
		right.rightBorder = 4;
		right.moveTo = 5;
		right.controller = room;
		right.part = part[3];
		right.tutorialController = tut;
		Door032SlideSpear spear = Ui<Door032SlideSpear>("Spear");
		spear.transform.localPosition = new Vector3(5, 0.65f);
		spear.controller = room;
		spear.part = part[4];
		spear.tutorialController = tut;
		Door032Stone stone = On<Door032Stone>("Stone");
		stone.controller = room;
		stone.part = part[5];
		stone.tutorialController = tut;
		Door032RotatePhone phone = On<Door032RotatePhone>("Phone");
		phone.part = Col(parts32.parts[6]);
		phone.tutorialController = tut;
		tut.obstacles = new Component[] { box32, curtain, decor, right, spear, stone, phone }.Select(Col).ToArray();
		door32 = On<Door032OpenDoor>("Door");
		door32.controller = room;
		door32.starKey = Star();
		door32.starLock = Star();
		door32.key = key;
	}

	[Fact]
	public void Room32FreedPartsCompleteTheMosaicAndItsKeyOpensTheDoor()
	{
		Build32();
		Hold(box32.keyForBox);
		box32.OpenBox();
		Frames(0.6f);
		Assert.Equal(1, room.tutorialAnimator.GetInteger("State"));
		Door032Tutorial tut = parts32.tutorialController;
		// Skip(1).Take(4) picks the curtain, decor, right slide and spear, the four dragged
		// obstacles.
		tk2dUIBaseItemControl[] drags = tut.obstacles.Skip(1).Take(4).Select(c => c.GetComponent<tk2dUIBaseItemControl>()).ToArray();
		Vector3[] by = { new Vector3(0.3f, 0), new Vector3(-1.6f, 0), new Vector3(1.2f, 0), new Vector3(0, 1) };
		// Widened past 1, the curtain is held at its full size.
		Drag(drags[0].uiItem, drags[0].transform.position - by[0]);
		Assert.Equal(Vector3.one, drags[0].transform.localScale);
		for (int i = 0; i < 4; i++) {
			// Each is dragged from its own position by its offset: curtain +0.3 in x, decor -1.6
			// in x, right slide +1.2 in x and spear +1 in y. The curtain's x scale must end at 0.5
			// and the spear's local y at 2.2.
			Drag(drags[i].uiItem, drags[i].transform.position + by[i]);
			Frames(0.6f);
		}
		Assert.Equal(0.5f, drags[0].transform.localScale.x, 3);
		Assert.Equal(2.2f, drags[3].transform.localPosition.y, 3);
		// The stone obstacle is freed by a tap, with no item held.
		tut.obstacles[5].GetComponent<Door032Stone>().ClickStone();
		// The phone held upright for over 0.2 s, then the phone's slide.
		Input.acceleration = new Vector3(0, 1, 0);
		Frames(0.9f);
		// By then all seven obstacle colliders must be off.
		Assert.All(tut.obstacles, c => Assert.False(c.enabled));
		foreach (Door032Part p in parts32.parts) {
			Assert.True(Col(p).enabled);
			// Each part, now tappable, is moved home in turn with Frames(0.6f) between.
			p.MovePart();
			Frames(0.6f);
		}
		Assert.All(parts32.parts, p => Assert.True(p.inSitu));
		Frames(2.1f);
		Assert.True(Col(parts32.key.GetComponent<PickedItem>()).enabled);
		// After 2.1 s more, the key's collider must be on and the tutorial state must be 22.
		Assert.Equal(22, room.tutorialAnimator.GetInteger("State"));
		Hold(door32.key);
		door32.ClickDoor();
		AssertOpened(32);
	}

	// The item-taking targets of rooms 17, 19, 27, 28, 30 and 32 refuse an item they do not take.
	[Fact]
	public void WrongItemIsRefusedAndTheDoorsStayShut()
	{
		// Each Build call runs Use, so room 32 is the active room from here on.
		Build27();
		Build28();
		Build30();
		Build32();
		// These three targets get no fields set; each must still refuse the held stone.
		Door017AmuletStone amulet = On<Door017AmuletStone>("AmuletStone");
		Door019Lever lever = On<Door019Lever>("LeverItem");
		Door019Lock lever19Lock = On<Door019Lock>("Lock");
		Frames();
		PickedItem stone = Hold("Stone");
		Action[] taps = { amulet.HitAmuletStone, lever.TakeLever, lever19Lock.AddedLever, banner27.CutBanner, lock27.OpenLock,
			flame28.ClickFlame, water28.ClickCupWater, cover28.ClickCover, door28.OpenLock, spider30.ClickSpider, door30.OpenLock,
			box32.OpenBox, door32.ClickDoor };
		foreach (Action tap in taps) {
			tap();
			// After every tap the held stone must still be at state 2, and after a second of
			// frames it must still be the active item.
			Assert.Equal(2, stone.currentState);
		}
		Frames(1f);
		Assert.Same(stone, inventory.GetActiveItem());
		// None of the rewards may appear: the heart gem and room 28's key stay inactive, the
		// spider's key keeps its collider off, and no room counts as complete.
		Assert.False(tut27.heart.gameObject.activeSelf || tut28.key.gameObject.activeSelf || Col(spider30.key.GetComponent<PickedItem>()).enabled);
		Assert.DoesNotContain(gm.rooms, r => r.IsCompleteLevel());
	}

	// Moves that the code undoes: a butterfly dropped off the lamp flies back (and the top lamp
	// alone does nothing), a wrong stone clears the input, a trace released early loses its rays.
	[Fact]
	public void WrongMovesAreUndone()
	{
		Build15();
		Build16();
		Build26();
		// sndDz gets a fresh AudioClip, so PlayedClips can be searched for this exact clip later.
		gm.sndDz = new AudioClip();
		Frames();
		// Build26 ran last, so room 15 is made active again before the butterfly is tried.
		Use(15);
		Door015Butterfly b = ctl15.butterFly[0];
		Vector3 start = b.transform.position;
		// Dropped at (1, 1), away from the lamp, the first butterfly must be back at its start
		// (-3, 2) within 1.1 s, with the tutorial state at 1.
		Drag(b.uiItem, new Vector2(1, 1));
		Frames(1.1f);
		Assert.False(b.inLamp);
		Assert.Equal(start, b.transform.position);
		Assert.Equal(1, room.tutorialAnimator.GetInteger("State"));
		// Taking the top lamp and checking with no butterflies in must leave the lamp item at
		// state 2 and the door shut.
		crow15.ClickCrow();
		crow15.item.currentCell.Click();
		ctl15.CheckButterfly();
		Assert.Equal(2, crow15.item.currentState);

		Use(16);
		// Tapping '3' then '2' breaks the code 3142: the input is emptied and every stone locked
		// until 1.1 s of frames have run, after which all unlock and a later "31" stays in
		// currentValue.
		Tap16("32");
		Assert.Equal("", ctl16.currentValue);
		Assert.All(ctl16.stones, s => Assert.False(Col(s).enabled));
		Frames(1.1f);
		Assert.All(ctl16.stones, s => Assert.True(Col(s).enabled));
		Tap16("31");
		Assert.Equal("31", ctl16.currentValue);

		Use(26);
		// Released after three hops, short of the six that close the ring, the trace leaves every
		// ray unused and plays the sndDz clip.
		Trace26(first26, 3);
		Assert.All(first26.rays, r => Assert.False(r.isUsed));
		Assert.Contains(gm.sndDz, AudioSource.PlayedClips);
		Assert.DoesNotContain(gm.rooms, r => r.IsCompleteLevel());
	}
}
