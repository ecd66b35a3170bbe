/*
 * Plays rooms 69 through 85 of the puzzle game end to end. Each room builder places that room's
 * objects, wires their references and reward stars into the shared room, runs a frame, and returns
 * the pieces a test acts on. Every builder except Tiles69 calls Enter first, so a test can build
 * several rooms in a row and each builder fills its own room. The per-room tests play the intended
 * solution through click methods, simulated touches, pointer positions and tilt, and AssertOpened
 * checks the room opened. The last three tests reuse the same builders to play wrong codes,
 * refused or out-of-order items and misses, and check that the door state stays 0 or the puzzle
 * resets.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class Rooms69To85Tests : World
{
	/// <summary>
	/// Seventeen consecutive ids, 69 to 85, in order; Enter relies on this so that id - 69 indexes
	/// gm.rooms and gm.activeRoomIndex.
	/// </summary>
	public Rooms69To85Tests() : base(69, 70, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83, 84, 85) { }

	// Makes room id the active one; new objects go into it.
	void Enter(int id) { gm.activeRoomIndex = id - 69; room = gm.rooms[id - 69]; }

	/// <summary>
	/// Each call makes a new star; builders share one star object between scripts only where both
	/// must point at the same reward, as in rooms 71, 74 and 78.
	/// </summary>
	TutorialStar Star() { return Add<TutorialStar>("Star"); }

	// An object with a sprite (alpha as given) and, if asked, a collider.
	GameObject Go(string name, bool collider = false, float alpha = 1f, float x = 0f, float y = 0f)
	{
		// The sprite carries both the alpha that the Alpha helper reads back and the local
		// position; z always stays 0.
		tk2dSprite s = Sprite(name);
		s.color = new Color(1, 1, 1, alpha);
		s.transform.localPosition = new Vector3(x, y, 0);
		// On reads this collider, so only objects built with collider = true, by Ui, or by Hidden
		// may be passed to On.
		if (collider) Add<Collider>(s.gameObject);
		return s.gameObject;
	}

	// A tk2d-driven control with its UI item and collider on its own object.
	T Ui<T>(string name, float x = 0f, float y = 0f) where T : tk2dUIBaseItemControl, new()
	{
		T t = Add<T>(name);
		// The item and collider sit on the control's own object, so tests drive the control
		// through t.uiItem with Press, Move, Release or Drag.
		t.uiItem = Add<tk2dUIItem>(t.gameObject);
		Add<Collider>(t.gameObject);
		t.transform.localPosition = new Vector3(x, y, 0);
		return t;
	}

	// An item that cannot be taken until the room frees it (its collider is off).
	PickedItem Hidden(string name)
	{
		PickedItem p = Item(name);
		// The collider starts disabled; tests that expect the room to free the item assert that On
		// turns true.
		Add<Collider>(p.gameObject).enabled = false;
		Add<tk2dSprite>(p.gameObject);
		return p;
	}

	/// <summary>
	/// GetComponent returns no collider for an object without one and this throws; every object the
	/// tests pass here was built with a collider.
	/// </summary>
	static bool On(GameObject o) { return o.GetComponent<Collider>().enabled; }

	/// <summary>
	/// Builders set alpha 0 for pieces that start hidden or unlit and 1 for shown ones, so tests
	/// read visibility and lit state through this value.
	/// </summary>
	static float Alpha(GameObject o) { return o.GetComponent<tk2dSprite>().color.a; }

	// The finger: the touch and the pointer move together.
	static void Finger(tk2dUIItem ui, float x, float y, bool down = false)
	{
		// The pointer is set before the press or move, so code that reads either the item's touch
		// or Input.mousePosition sees the same point.
		Input.mousePosition = new Vector3(x, y, 0);
		if (down) ui.Press(new Vector2(x, y)); else ui.Move(new Vector2(x, y));
		Frames();
	}

	// ---- room builders, shared by the room's test and its mistakes ----

	Door069Item[] Tiles69()
	{
		Door069CellController c = Add<Door069CellController>("Cells");
		c.controller = room;
		c.fence = Go("Fence");
		c.switchLevelRegion = Go("Arrow");
		c.cells = new Door069Cell[3];
		Door069Item[] items = new Door069Item[3];
		// Tile i and cell i share y = i - 1, so tiles stand at -1, 0 and 1 on one vertical line,
		// each starting in the cell of the same index.
		for (int i = 0; i < 3; i++) {
			items[i] = Ui<Door069Item>("Tile" + i, 0, i - 1);
			items[i].cellsController = c;
			items[i].controller = room;
			items[i].star = Star();
			c.cells[i] = Add<Door069Cell>("Cell" + i);
			c.cells[i].transform.localPosition = new Vector3(0, i - 1, 0);
			c.cells[i].item = items[i];
		}
		// Cells 0 and 1 each want the other's tile, while cell 2 already holds its own, so one
		// swap of tiles 0 and 1 solves the room.
		c.cells[0].correctItem = items[1];
		c.cells[1].correctItem = items[0];
		c.cells[2].correctItem = items[2];
		Frames();
		return items;
	}

	(Door070Flack, Door070Gnome, Door070OpenDoor) Flask70()
	{
		Enter(70);
		// The flask starts at (2, -2); the miss test asserts that it returns here after a bad
		// drop.
		Door070Flack flask = Ui<Door070Flack>("FlackItem", 2, -2);
		flask.controller = room;
		flask.starWater = Star();
		// The room test expects this disabled PickedItem to reach currentState 1 once the flask is
		// filled, and then holds it.
		Add<PickedItem>(flask.gameObject).enabled = false;
		for (int i = 0; i < 3; i++) {
			// Three invisible drops (alpha 0) stand at (0, 2), each pointing back at the flask.
			Door070Water w = Go("Drop" + i, false, 0, 0, 2).AddComponent<Door070Water>();
			w.flack = flask;
		}
		Door070Gnome gnome = Go("Gnome", true).AddComponent<Door070Gnome>();
		gnome.controller = room;
		gnome.gnome = Add<Animator>("GnomeAnimator");
		gnome.starGnome = Star();
		gnome.starKey = Star();
		// The key stays hidden until the gnome accepts the filled flask; tests check this with
		// On(gnome.key).
		gnome.key = Hidden("Key").gameObject;
		Door070OpenDoor door = Add<Door070OpenDoor>("Door");
		door.controller = room;
		Frames();
		return (flask, gnome, door);
	}

	Door072Button[] Code72()
	{
		Enter(72);
		Door072Controller c = Add<Door072Controller>("Code");
		c.controller = room;
		// Button i carries value i + 1, so the code 3142 means the buttons at indexes 2, 0, 3 and
		// 1.
		c.validValue = "3142";
		c.buttons = new Collider[4];
		Door072Button[] b = new Door072Button[4];
		for (int i = 0; i < 4; i++) {
			// Buttons start at alpha 0; the wrong-code test expects every button back at 0 after a
			// failed try.
			b[i] = Go("Button" + (i + 1), true, 0).AddComponent<Door072Button>();
			c.buttons[i] = b[i].GetComponent<Collider>();
			b[i].value = (i + 1).ToString();
			b[i].buttonController = c;
			b[i].star = Star();
			b[i].controller = room;
		}
		Frames();
		return b;
	}

	(Door073HitBtn, Door073Elemental, Door073Button[]) Fight73()
	{
		Enter(73);
		Door073HitBtn hero = Go("Hero", true).AddComponent<Door073HitBtn>();
		Door073Elemental mob = Add<Door073Elemental>("Elemental");
		hero.elementalController = mob;
		hero.notReady = Go("NotReady", false, 0);
		hero.life = Go("Life");
		hero.heroLifeLine = Sprite("HeroLife");
		hero.grands = new[] { Go("Grand0"), Go("Grand1"), Go("Grand2"), Go("Grand3") };
		hero.controller = room;
		hero.star = Star();
		mob.lifeLine = Sprite("MobLife");
		// The three strike markers start unlit (alpha 0); Dodge reads which of them the elemental
		// lights.
		mob.leftBtn = Go("Left", true, 0);
		mob.frontBtn = Go("Front", true, 0);
		mob.rightBtn = Go("Right", true, 0);
		mob.buttons = Go("Buttons");
		mob.controller = room;
		mob.heroController = hero;
		mob.elementalParts = new[] { Go("Body") };
		mob.mobAnimation = Add<Animator>("MobAnimator");
		Door073Button[] dodge = new Door073Button[3];
		for (int i = 0; i < 3; i++) {
			dodge[i] = Add<Door073Button>("Dodge" + (i + 1));
			// btnId 1, 2 and 3 pair with left, front and right, the same order in which Dodge
			// returns its index plus one.
			dodge[i].btnId = i + 1;
			dodge[i].elemController = mob;
			dodge[i].controller = room;
		}
		Frames();
		return (hero, mob, dodge);
	}

	// The dodge buttons the elemental lights are the sides it strikes: the player presses an unlit one
	// (a lit one with wrong = true); 0 while none is lit.
	static int Dodge(Door073Elemental mob, bool wrong = false)
	{
		GameObject[] b = { mob.leftBtn, mob.frontBtn, mob.rightBtn };
		// If no marker is at alpha 1, there is nothing to dodge yet, and returning 0 tells the
		// caller to press nothing.
		if (!System.Array.Exists(b, o => Alpha(o) >= 1)) return 0;
		// Example: left is lit, front and right are not. With wrong = false, the first marker
		// whose lit test is false is front at index 1, so this returns 2 and dodge[1] is pressed.
		// With wrong = true, left gives 1. If all three are lit and wrong = false, FindIndex
		// yields -1 and this returns 0.
		return System.Array.FindIndex(b, o => (Alpha(o) >= 1) == wrong) + 1;
	}

	Door075Number[] Lock75()
	{
		Enter(75);
		// The lock sits at (0, 6) with its own collider turned off on the next line; only the
		// wheels get live colliders.
		Door075LockController l = Go("Lock", true, 1, 0, 6).AddComponent<Door075LockController>();
		l.GetComponent<Collider>().enabled = false;
		l.controller = room;
		l.door = Add<Collider>("Door");
		l.star = Star();
		l.numbers = new Door075Number[3];
		for (int i = 0; i < 3; i++) {
			// Each wheel is a sprite on the lock object with the ten frames "0" to "9"; the tests
			// count taps against these frame names.
			l.numbers[i] = Sprite("Wheel" + i, l.gameObject, "0", "1", "2", "3", "4", "5", "6", "7", "8", "9").gameObject.AddComponent<Door075Number>();
			Add<Collider>(l.numbers[i].gameObject);
			l.numbers[i].lockController = l;
		}
		Frames();
		// ShowLock is called directly after the first frame, and 1.1 s passes before the builder
		// returns the wheels.
		l.ShowLock();
		Frames(1.1f);
		return l.numbers;
	}

	/// <summary>
	/// Calls ChangeNumber the given number of times with no frame in between. In the wrong-code
	/// test, 3 taps and then 9 more on one wheel must land on "2": 12 steps wrap once around the
	/// ten frames.
	/// </summary>
	static void Tap(Door075Number n, int times) { for (int i = 0; i < times; i++) n.ChangeNumber(); }

	(Door076Mirror, PickedItem[], Door076AddedSplinter[]) Mirror76()
	{
		Enter(76);
		// The breaker starts hidden and carries the shake script; the room test tilts the device
		// and then expects the breaker's collider on.
		PickedItem breaker = Hidden("Breaker");
		breaker.gameObject.AddComponent<Door076ShakePhone>();
		Door076Mirror mirror = Go("Mirror", true).AddComponent<Door076Mirror>();
		mirror.dirtMirror = Go("Dirt");
		mirror.clearMirror = Go("Clear");
		// Both shards start hidden; holding the breaker on the mirror is expected to free them
		// both.
		PickedItem top = Hidden("TopSplinter"), bottom = Hidden("BottomSplinter");
		mirror.splinter1 = top.gameObject;
		mirror.splinter2 = bottom.gameObject;
		mirror.starGlass = Star();
		mirror.starBrush = Star();
		mirror.starBreaker = Star();
		mirror.starTop = Star();
		mirror.starBottom = Star();
		mirror.controller = room;
		mirror.breaker = breaker;
		mirror.brush = Item("Brush");
		Door076LightController light = Add<Door076LightController>("Light");
		light.topLight = Go("TopLight", false, 0);
		light.bottomLight = Go("BottomLight", false, 0);
		light.splinterLight = Go("SplinterLight", false, 0);
		light.mirror = mirror.gameObject;
		light.controller = room;
		Door076AddedSplinter[] slots = new Door076AddedSplinter[2];
		for (int i = 0; i < 2; i++) {
			// Slot 0 takes the item named TopSplinter and slot 1 BottomSplinter; the refusal test
			// offers the bottom shard to slot 0 and expects state 2.
			slots[i] = Go(i == 0 ? "TopSlot" : "BottomSlot", true, 0).AddComponent<Door076AddedSplinter>();
			slots[i].itemName = i == 0 ? "TopSplinter" : "BottomSplinter";
			slots[i].lightController = light;
			slots[i].star = Star();
		}
		light.topSplinter = slots[0];
		light.bottomSplinter = slots[1];
		Frames();
		// Tests index the items in this order: brush, breaker, top shard, bottom shard.
		return (mirror, new[] { mirror.brush, breaker, top, bottom }, slots);
	}

	(Door077Handle, Door077Diamond, Door077Door, GameObject) Chain77()
	{
		Enter(77);
		Door077Handle h = Go("Handle", true).AddComponent<Door077Handle>();
		// Both movers are dragged onto this hook at (0, 1); the anvil starts at (-2, -1) and the
		// basket at (2, -1).
		GameObject hook = Go("Hook", false, 1, 0, 1);
		Door077MoveItem[] hooks = new Door077MoveItem[2];
		for (int i = 0; i < 2; i++) {
			hooks[i] = Ui<Door077MoveItem>(i == 0 ? "Anvil" : "Basket", i == 0 ? -2 : 2, -1);
			hooks[i].controller = room;
			hooks[i].itemWrapper = hook;
			hooks[i].handleController = h;
			hooks[i].star = Star();
			hooks[i].starHook = Star();
		}
		// Each mover references the other; the miss test expects the anvil not to lock while the
		// basket already holds the hook.
		hooks[0].item = hooks[1];
		hooks[1].item = hooks[0];
		h.anvil = hooks[0];
		h.basket = hooks[1];
		h.chain = Go("Chain");
		h.chain1 = Go("Chain1");
		h.chain2 = Go("Chain2");
		h.woods = Go("Woods");
		h.brokenWoods = Go("BrokenWoods", false, 0);
		h.diamond = Item("DiamondInBasket");
		// The diamond in the basket starts invisible.
		h.diamond.gameObject.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		// The tool the broken wood frees; the diamond takes it as "Pick".
		h.breaker = Item("Pick");
		h.controller = room;
		h.starDiamond = Star();
		h.starHandle = Star();
		h.starHook = Star();
		h.starBreaker = Star();
		h.starDoor = Star();
		Door077Diamond d = Go("Diamond", true).AddComponent<Door077Diamond>();
		d.handleController = h;
		d.diamondInHole = Go("DiamondInHole");
		d.diamondInBasket = h.diamond.gameObject;
		Door077Door door = Go("Door", true).AddComponent<Door077Door>();
		door.diamondInDoor = Go("DiamondInDoor", false, 0);
		door.chain = h.chain;
		door.item1 = hooks[0];
		door.item2 = hooks[1];
		door.controller = room;
		Frames();
		return (h, d, door, hook);
	}

	(Door078Gun, Door078Ramrod, Door078GlassBall, Door078OpenLock) Gun78()
	{
		Enter(78);
		Add<TutorialManager>("Tutorial");
		Door078Gun gun = Go("Gun", true).AddComponent<Door078Gun>();
		// This disabled PickedItem is the loaded gun the ramrod works on; the room test expects it
		// at currentState 1 after the ramming strokes.
		gun.gameObject.AddComponent<PickedItem>().enabled = false;
		gun.controller = room;
		gun.gunCover = Go("GunCover");
		gun.bullet = Item("Bullet");
		gun.powder = Item("PowderItem");
		gun.ramrodItem = Item("RamrodItem");
		Door078Ramrod ram = Ui<Door078Ramrod>("Ramrod");
		// The ramrod starts untouchable; the room test expects its collider on only after powder,
		// bullet and ramrod item have gone in.
		ram.GetComponent<Collider>().enabled = false;
		ram.gameObject.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		ram.controller = room;
		ram.gun = gun.GetComponent<PickedItem>();
		ram.starRamrod = Star();
		gun.ramrod = ram.gameObject;
		gun.starBullet = Star();
		gun.starPowder = Star();
		gun.starRamrodItem = Star();
		// The gun and the ramrod share one star, and the gun and the lock below share the key and
		// lock stars.
		gun.starRamrod = ram.starRamrod;
		gun.starKey = Star();
		gun.starLock = Star();
		gun.starGun = Star();
		Door078GlassBall ball = Go("GlassBall", true).AddComponent<Door078GlassBall>();
		PickedItem key = Hidden("Key");
		ball.key = key.GetComponent<Collider>();
		Door078OpenLock lk = Add<Door078OpenLock>("Lock");
		lk.controller = room;
		lk.locker = Go("Locker");
		lk.starKey = gun.starKey;
		lk.starLock = gun.starLock;
		lk.key = key;
		Frames();
		return (gun, ram, ball, lk);
	}

	(Door080Ball, Door080BallController) Ball80()
	{
		Enter(80);
		Door080BallController bc = Add<Door080BallController>("Goal");
		bc.controller = room;
		bc.star = Star();
		Door080Ball ball = Ui<Door080Ball>("Ball");
		Add<Rigidbody>(ball.gameObject);
		ball.ballController = bc;
		// The only button sits at (1, 0), to the right of the ball's start at the origin, so a +x
		// tilt heads the ball toward it.
		ball.buttons = new[] { Go("Button", false, 1, 1, 0) };
		bc.ball = ball;
		Frames();
		return (ball, bc);
	}

	(Door082Circle, Door082Lock[], Collider) Dial82()
	{
		Enter(82);
		Door082Circle dial = Ui<Door082Circle>("Dial");
		Door082Trigger t = Add<Door082Trigger>("Pointer", dial.gameObject);
		Collider pointer = Add<Collider>(t.gameObject);
		t.validValue = "2413";
		t.controller = room;
		t.hiddenItem = new[] { Go("Cover") };
		t.circleController = dial;
		t.star = Star();
		t.locks = new Door082Lock[4];
		for (int i = 0; i < 4; i++) {
			// Locks stand on a unit cross: even i gets x = 1 - i and odd i gets y = 2 - i, so lock
			// 0 is at (1, 0), lock 1 at (0, 1), lock 2 at (-1, 0) and lock 3 at (0, -1).
			t.locks[i] = Go("Lock" + i, true, 1, i % 2 == 0 ? 1 - i : 0, i % 2 == 1 ? 2 - i : 0).AddComponent<Door082Lock>();
			t.locks[i].button = Go("LockButton" + i);
			t.locks[i].button.transform.parent = t.locks[i].transform;
			// Lock i has value i + 1, so validValue 2413 means the locks at indexes 1, 3, 0 and 2.
			t.locks[i].value = (i + 1).ToString();
		}
		Frames();
		// The dial is pressed once at the origin; after that, Pass only moves the pointer and
		// never presses again.
		dial.uiItem.Press(new Vector2(0, 0));
		return (dial, t.locks, pointer);
	}

	// The dial follows the pointer to the lock, and its pointer enters the lock's trigger, as the physics would report.
	static void Pass(Door082Lock l, Collider pointer, float after = 0.4f)
	{
		// The pointer moves to the lock's world position, and one frame runs before the trigger is
		// fired by hand.
		Input.mousePosition = l.transform.position;
		Frames();
		// The NonPublic | Instance lookup finds OnTriggerEnter even though it is not public; the
		// pointer collider is its single argument.
		typeof(Door082Lock).GetMethod("OnTriggerEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(l, new object[] { pointer });
		// after sets how long the lock runs on; the wrong-code test passes 0 to inspect the lock
		// before any of that time passes.
		Frames(after);
	}

	(Door083Paint[], Door083Part[]) Paint83()
	{
		Enter(83);
		Door083Controller c = Add<Door083Controller>("Painter");
		c.controller = room;
		c.paints = new Door083Paint[2];
		c.parts = new Door083Part[2];
		for (int i = 0; i < 2; i++) {
			c.paints[i] = Go("Paint" + i, true, 0).AddComponent<Door083Paint>();
			// Paint 0 is red and paint 1 is blue, while part 0 wants blue and part 1 wants red, so
			// each part needs the other index's paint.
			c.paints[i].color = i == 0 ? new Color(1, 0, 0) : new Color(0, 0, 1);
			c.paints[i].activeValve = Go("Valve" + i, false, 0);
			c.paints[i].controller = c;
			c.paints[i].star = Star();
			// Parts start half transparent (alpha 0.5) with a disabled MeshCollider.
			c.parts[i] = Go("Part" + i, false, 0.5f).AddComponent<Door083Part>();
			c.parts[i].gameObject.AddComponent<MeshCollider>().enabled = false;
			c.parts[i].controller = c;
			c.parts[i].validColor = i == 0 ? new Color(0, 0, 1) : new Color(1, 0, 0);
		}
		Frames(1.1f);
		return (c.paints, c.parts);
	}

	(Door084StoneFace, PickedItem, Door084Bell) Bell84()
	{
		Enter(84);
		Door084StoneFace face = Go("StoneFace", true, 0).AddComponent<Door084StoneFace>();
		face.itemName = "Face";
		face.starFace = Star();
		face.starStone = Star();
		face.controller = room;
		face.item = Item("Face");
		Door084Bell bell = Go("Bell", true).AddComponent<Door084Bell>();
		string[] faces = { "Bell_Face_1", "Bell_Face_2", "Bell_Face_3", "Bell_Face_4", "Bell_Face_5" };
		bell.firstPic = Sprite("FirstPic", null, faces);
		// firstPic starts on the first of the five faces, and secondPic starts invisible.
		bell.firstPic.SetSprite(faces[0]);
		bell.secondPic = Sprite("SecondPic", null, faces);
		bell.secondPic.color = new Color(1, 1, 1, 0);
		Door084BellController c = Add<Door084BellController>("Bells");
		// The bell must ring faces 1, 2, 3, 1 in this order.
		c.validValue = "1231";
		c.controller = room;
		c.bell = bell.GetComponent<Collider>();
		c.starFace = Star();
		bell.bellController = c;
		Frames();
		return (face, face.item, bell);
	}

	// A swipe on the bell (dx != 0) or a tap (dx = 0).
	static void Ring(Door084Bell bell, float dx)
	{
		// ButtonDown sees the pointer at the origin and ButtonRelease sees it at (dx, 0, 0), so
		// the sign of dx sets the swipe direction; 0.4 s then passes before the next ring.
		Input.mousePosition = Vector3.zero;
		bell.ButtonDown();
		Input.mousePosition = new Vector3(dx, 0, 0);
		bell.ButtonRelease();
		Frames(0.4f);
	}

	(Door085Button, Door085Button, Door085Cylinder[]) Lockers85()
	{
		Enter(85);
		Door085Controller c = Add<Door085Controller>("Lockers");
		c.controller = room;
		c.hiddenObj = new[] { Go("Bars") };
		// Slots 0..4; cylinders stand in slots 0 and 3. The left locker (kind 1) spans slots 1-2,
		// the right one (kind 0) slots 2-1. A cylinder blocks the locker of its own kind.
		c.cylinders = new Door085Cylinder[5];
		c.leftLock = Add<Door085Locker>("LeftLocker");
		c.leftLock.lockState = 1;
		c.leftLock.bottomPartLockState = 2;
		c.rightLock = Add<Door085Locker>("RightLocker");
		c.rightLock.lockState = 2;
		c.rightLock.bottomPartLockState = 1;
		foreach (int slot in new[] { 0, 3 }) {
			Door085Cylinder cyl = Go("Cylinder" + slot, true).AddComponent<Door085Cylinder>();
			cyl.lockerControllers = new[] { c.leftLock, c.rightLock };
			cyl.controller = c;
			cyl.star = Star();
			// Slot 0 holds the kind-1 cylinder that blocks the left locker, and slot 3 holds the
			// kind-0 cylinder that blocks the right one.
			cyl.cylinderState = slot == 0 ? 1 : 0;
			c.cylinders[slot] = cyl;
		}
		Door085Button[] b = new Door085Button[2];
		c.buttons = new Collider[2];
		for (int i = 0; i < 2; i++) {
			b[i] = Go(i == 0 ? "LeftButtons" : "RightButtons", true).AddComponent<Door085Button>();
			c.buttons[i] = b[i].GetComponent<Collider>();
			b[i].btnController = c;
			b[i].locker = i == 0 ? c.leftLock : c.rightLock;
			// lockerState ties each button to its locker's kind, 1 for the left and 0 for the
			// right, matching the cylinders' kinds.
			b[i].lockerState = i == 0 ? 1 : 0;
			// Five stops from -1 to 1 in steps of 0.5.
			b[i].state1 = -1; b[i].state2 = -0.5f; b[i].state3 = 0; b[i].state4 = 0.5f; b[i].state5 = 1;
			b[i].star = Star();
		}
		Frames();
		// The cylinders come back in slot order, so cyl[0] is the kind-1 cylinder from slot 0.
		return (b[0], b[1], new[] { c.cylinders[0], c.cylinders[3] });
	}

	// ---- one test per room ----

	[Fact]
	public void Room69TilesSwappedIntoTheirCellsOpenTheDoor()
	{
		Door069Item[] tiles = Tiles69();
		// Tile 0 is dragged from y = -1 to (0, 0), where cell 1 and tile 1 stand, which makes the
		// one swap the room needs.
		Drag(tiles[0].uiItem, new Vector2(0, 0));
		Frames(0.6f);
		AssertOpened(69);
	}

	[Fact]
	public void Room70FlaskOfDropsBuysTheKey()
	{
		var (flask, gnome, door) = Flask70();
		// The flask is pressed at its start and moved to the origin, below the drops at (0, 2).
		flask.uiItem.Press(flask.transform.position);
		Frames();
		flask.uiItem.Move(new Vector2(0, 0));
		// Eight seconds pass for the drops to fall, after which the flask's PickedItem is expected
		// at state 1.
		Frames(8f);
		PickedItem filled = flask.GetComponent<PickedItem>();
		Assert.Equal(1, filled.currentState);
		Hold(filled);
		gnome.ClickGnome();
		// After the gnome is clicked with the full flask, the key is expected free within 1.9 s.
		Frames(1.9f);
		Assert.True(On(gnome.key));
		Hold(gnome.key.GetComponent<PickedItem>());
		door.ClickDoor();
		AssertOpened(70);
	}

	[Fact]
	public void Room71PickTheRockTiltTheCartThriceThenTheKey()
	{
		Enter(71);
		Door071BlokerRock rock = Go("BlockerRock", true).AddComponent<Door071BlokerRock>();
		PickedItem pick = Item("Pick"), key = Hidden("Key");
		rock.controller = room;
		rock.dust = Add<ParticleSystem>("Dust");
		// Four stars for the four items, matched by index to rock.items: pick, key and two others.
		rock.stars = new[] { Star(), Star(), Star(), Star() };
		rock.starLock = Star();
		rock.starStone = Star();
		rock.items = new[] { pick, key, Item("Item2"), Item("Item3") };
		Door071Cart cart = Add<Door071Cart>("Cart");
		Add<Rigidbody>(cart.gameObject);
		cart.transform.localPosition = new Vector3(2, 0, 0);
		cart.controller = room;
		cart.rockOne = Go("RockOne");
		cart.rockTwo = Go("RockTwo");
		cart.rockThree = Go("RockThree", true);
		cart.ruinedRocks = Go("RuinedRocks", false, 0);
		cart.key = key.gameObject;
		cart.frontWheel = Go("FrontWheel");
		cart.backWheel = Go("BackWheel");
		Door071OpenDoor door = Add<Door071OpenDoor>("Door");
		door.controller = room;
		door.starLock = rock.starLock;
		Hold(pick);
		rock.ClickRock();
		Frames(0.5f);
		// Once the held pick has broken the rock, the rock's collider is expected off.
		Assert.False(On(rock.gameObject));
		// Three full tilts, left then right for 0.5 s each; acceleration is set back to zero
		// afterwards, before the key is checked.
		for (int i = 0; i < 3; i++) {
			Input.acceleration = new Vector3(-1, 0, 0);
			Frames(0.5f);
			Input.acceleration = new Vector3(1, 0, 0);
			Frames(0.5f);
		}
		Input.acceleration = Vector3.zero;
		Assert.True(On(key.gameObject));
		Hold(key);
		door.ClickDoor();
		AssertOpened(71);
	}

	[Fact]
	public void Room72CodeButtonsSpellTheValidValue()
	{
		Door072Button[] b = Code72();
		// c - '1' maps a digit to its button index, for example '3' to index 2, whose value is
		// "3".
		foreach (char c in "3142") { b[c - '1'].ClickButton(); Frames(0.3f); }
		AssertOpened(72);
	}

	[Fact]
	public void Room73HeroDodgesAndStrikesTheElementalDown()
	{
		var (hero, mob, dodge) = Fight73();
		// Runs up to 60 × 45 = 2700 frames and stops as soon as the room reports completion; each
		// frame strikes when the hero is clickable and dodges to an unlit side when one is lit.
		for (int f = 0; f < 60 * 45 && !room.IsCompleteLevel(); f++) {
			if (On(hero.gameObject)) hero.ClickHitBtn();
			int d = Dodge(mob);
			if (d > 0) dodge[d - 1].ClickBtn();
			Frames();
		}
		// The miss test sees health 22 before its first hit and 20 after, so 22 here means the
		// elemental never hit the hero.
		Assert.Equal(22, hero.health);
		AssertOpened(73);
	}

	[Fact]
	public void Room74MacheteCutsTheIvyIcebreakerCracksTheDoorTwice()
	{
		Enter(74);
		Door074Machete machete = Sprite("Machete").gameObject.AddComponent<Door074Machete>();
		PickedItem blade = machete.gameObject.AddComponent<PickedItem>();
		blade.enabled = false;
		Door074Ivies ivies = Go("Ivies").AddComponent<Door074Ivies>();
		PickedItem ice = Hidden("Icebreaker");
		ivies.rock = Go("Rock");
		ivies.icebreaker = ice.gameObject;
		ivies.brokenBox = Go("BrokenBox", false, 0);
		ivies.box = Go("Box");
		ivies.starMachete = Star();
		ivies.starStone = Star();
		ivies.starIcebreaker = Star();
		ivies.starDoor = Star();
		ivies.controller = room;
		ivies.machete = blade;
		Door074Crack crack = Go("Crack", true, 0).AddComponent<Door074Crack>();
		crack.crack2 = Go("Crack2", false, 0);
		crack.switchLevelRegion = Go("Arrow", false, 1, 5, 5);
		crack.controller = room;
		crack.starDoor = ivies.starDoor;
		Frames();
		// ClickMachete runs, and 0.2 s passes, before the machete's PickedItem is held against the
		// ivy.
		machete.ClickMachete();
		Frames(0.2f);
		Hold(blade);
		ivies.CutIvies();
		Frames(1f);
		Assert.True(On(ice.gameObject));
		Hold(ice);
		crack.CrackDoor();
		Frames(0.4f);
		// The first crack leaves the door state at 0; only the second opens the room.
		Assert.Equal(0, gm.GetDoorState());
		crack.CrackDoor();
		Frames(0.4f);
		AssertOpened(74);
	}

	[Fact]
	public void Room75DialsSevenTwoThree()
	{
		Door075Number[] n = Lock75();
		Tap(n[0], 6);
		Tap(n[1], 1);
		Tap(n[2], 2);
		Frames(1.1f);
		// All three wheels start on frame "0", so 6, 1 and 2 taps show frames "6", "1" and "2".
		Assert.Equal(new[] { "6", "1", "2" }, System.Array.ConvertAll(n, w => w.GetComponent<tk2dSprite>().spriteName));
		AssertOpened(75);
	}

	[Fact]
	public void Room76ShakeBrushBreakAndPlaceBothShards()
	{
		var (mirror, items, slots) = Mirror76();
		// A tilt of (1.2, 1.6), length 2 in the x-y plane, for 0.4 s is expected to free the
		// breaker.
		Input.acceleration = new Vector3(1.2f, 1.6f, 0);
		Frames(0.4f);
		Input.acceleration = Vector3.zero;
		Assert.True(On(items[1].gameObject));
		Hold(items[0]);
		mirror.OnDown();
		// While the brush is down, 130 frames alternate the pointer between x = 0 and x = 1;
		// afterwards the brush is expected to be used up and the dirt faded to alpha 0 or below.
		for (int i = 0; i < 130; i++) { Input.mousePosition = new Vector3(i % 2, 0, 0); Frames(); }
		// The test uses == null rather than Assert.Null, so the item type's own equality operator
		// decides whether the item is gone.
		Assert.True(items[0] == null);
		Assert.True(Alpha(mirror.dirtMirror) <= 0);
		Hold(items[1]);
		mirror.OnDown();
		// Holding the breaker on the mirror is expected to free both shards at once.
		Assert.True(On(items[2].gameObject) && On(items[3].gameObject));
		Hold(items[2]);
		slots[0].AddedSplinter();
		Hold(items[3]);
		slots[1].AddedSplinter();
		Frames(2.5f);
		AssertOpened(76);
	}

	[Fact]
	public void Room77AnvilBreaksTheWoodBasketCatchesTheDiamond()
	{
		var (h, diamond, door, hook) = Chain77();
		Drag(h.anvil.uiItem, hook.transform.position);
		// The anvil locks onto the empty hook, and the first pull is expected to break the wood.
		Assert.True(h.anvil.isLock);
		h.ClickHandle();
		Frames(0.7f);
		Assert.Equal(0, Alpha(h.woods));
		h.ClickHandle();
		Frames(0.8f);
		// The anvil goes back to its start at (-2, -1), which frees the hook for the basket.
		Drag(h.anvil.uiItem, new Vector2(-2, -1));
		Frames(0.5f);
		Drag(h.basket.uiItem, hook.transform.position);
		Assert.True(h.basket.isLock && !h.anvil.isLock);
		h.ClickHandle();
		Frames(0.4f);
		Hold(h.breaker);
		// The pick cracks the diamond free, and the next pull is expected to bring it up in the
		// basket at state 1.
		diamond.CrackDiamond();
		Frames(0.4f);
		h.ClickHandle();
		Frames(0.8f);
		Assert.Equal(1, h.diamond.currentState);
		Hold(h.diamond);
		door.AddedDiamond();
		Frames(1f);
		AssertOpened(77);
	}

	[Fact]
	public void Room78LoadTheGunShootTheBallTakeTheKey()
	{
		var (gun, ram, ball, lk) = Gun78();
		PickedItem bullet = gun.bullet, powder = gun.powder, rod = gun.ramrodItem, gunItem = ram.gun;
		// A click with nothing held is expected to set the bullet to state 1.
		gun.ClickGun();
		Frames(0.6f);
		Assert.Equal(1, bullet.currentState);
		// Items go in the order powder, bullet, ramrod item; the refusal test shows a bullet
		// offered before the powder is turned away.
		Hold(powder);
		gun.ClickGun();
		Hold(bullet);
		gun.ClickGun();
		Hold(rod);
		gun.ClickGun();
		Frames(0.4f);
		Assert.True(On(ram.gameObject));
		Finger(ram.uiItem, 0, 0, true);
		// Three strokes of the ramrod from the press at y = 0, down to -2 and back up to 1.
		for (int i = 0; i < 3; i++) { Finger(ram.uiItem, 0, -2); Finger(ram.uiItem, 0, 1); }
		Frames(0.2f);
		Assert.Equal(1, gunItem.currentState);
		Hold(gunItem);
		ball.Fire();
		Frames(0.6f);
		Hold(lk.key);
		lk.ClickDoor();
		Frames(0.6f);
		AssertOpened(78);
	}

	[Fact]
	public void Room79GemsMovedRedToOneAndSevenGreenToThreeAndFive()
	{
		Enter(79);
		Door079CellsController board = Add<Door079CellsController>("Board");
		board.controller = room;
		board.hideItems = new[] { Go("Frame") };
		board.cells = new Door079Cell[8];
		for (int i = 0; i < 8; i++) {
			board.cells[i] = Go("Cell" + i, true, 1, i, 0).AddComponent<Door079Cell>();
			board.cells[i].cellController = board;
		}
		// A ring: each cell reaches its two neighbours. Red gems in 0 and 6, green in 2 and 4.
		for (int i = 0; i < 8; i++) {
			board.cells[i].nextCells = new[] { board.cells[(i + 7) % 8], board.cells[(i + 1) % 8] };
			if (i % 2 == 0) board.cells[i].gem = Go(i % 6 == 0 ? "Red" : "Green", false, 1, i, 0);
		}
		Frames();
		// Each move presses a gem's cell and then its next cell: 0→1, 2→3, 4→5, 6→7, so red ends
		// in cells 1 and 7 and green in 3 and 5.
		foreach (int from in new[] { 0, 2, 4, 6 }) {
			board.cells[from].PressCell();
			board.cells[from + 1].PressCell();
		}
		Frames(1.1f);
		AssertOpened(79);
	}

	[Fact]
	public void Room80TiltTheBallOntoTheButtonAndPressIt()
	{
		var (ball, _) = Ball80();
		Input.acceleration = new Vector3(1, 0, 0);
		// Runs at most 300 frames under a +x tilt, until the ball is within 0.05 of the button at
		// (1, 0); the ball is then pressed where it stands.
		for (int f = 0; f < 300 && Vector2.Distance(ball.transform.localPosition, ball.buttons[0].transform.localPosition) > 0.05f; f++) Frames();
		ball.uiItem.Press(ball.transform.position);
		AssertOpened(80);
	}

	[Fact]
	public void Room81PanelsDraggedUpAndSwipedToTheirSecondPictures()
	{
		Enter(81);
		Door081StellaController sc = Add<Door081StellaController>("Stelles");
		sc.controller = room;
		sc.switchLevelRegion = Go("Arrow", false, 1, 5, 5);
		Door081Stella[] s = new Door081Stella[2];
		for (int i = 0; i < 2; i++) {
			s[i] = Ui<Door081Stella>("Stella" + i, i * 4 - 2, 0);
			// Each panel may travel between y = 0 and y = 1.
			s[i].topLimit = 1;
			s[i].bottomLimit = 0;
			s[i].firstPic = Go("FirstPic" + i);
			s[i].secondPic = Go("SecondPic" + i, false, 0);
			s[i].stellesController = sc;
			s[i].star = Star();
		}
		sc.leftStella = s[0];
		sc.rightStella = s[1];
		Frames();
		foreach (Door081Stella st in s) {
			float x = st.transform.position.x;
			Finger(st.uiItem, x, 0, true);
			// The finger drags the panel to 1.5, and the test expects the panel to stop at
			// topLimit 1.
			Finger(st.uiItem, x, 1.5f);
			st.uiItem.Release();
			Assert.Equal(1, st.transform.localPosition.y);
			// Lifting the finger that dragged the panel up is no swipe.
			Frames(0.4f);
			Assert.False(st.isRightPic);
			Finger(st.uiItem, x, 1, true);
			// A one-unit sideways move at the top is the swipe that is expected to switch the
			// panel to its second picture.
			Finger(st.uiItem, x + 1, 1);
			st.uiItem.Release();
			Frames(0.4f);
		}
		AssertOpened(81);
	}

	[Fact]
	public void Room82DialPassesTheLocksInOrder()
	{
		var (_, locks, pointer) = Dial82();
		// The locks are visited at indexes 1, 3, 0 and 2, which are the positions (0, 1), (0, -1),
		// (1, 0) and (-1, 0).
		foreach (char c in "2413") Pass(locks[c - '1'], pointer);
		AssertOpened(82);
	}

	[Fact]
	public void Room83EachPartPaintedItsColour()
	{
		var (paints, parts) = Paint83();
		// Blue (paint 1) goes on part 0, then red (paint 0) on part 1.
		paints[1].ClickPaint();
		parts[0].OnClick();
		paints[0].ClickPaint();
		parts[1].OnClick();
		Frames(0.6f);
		AssertOpened(83);
	}

	[Fact]
	public void Room84FaceOnTheStoneThenTheBellsRingOneTwoThreeOne()
	{
		var (face, item, bell) = Bell84();
		Hold(item);
		// The face is placed on the stone, and the held item is expected to be used up.
		face.AddedFace();
		Assert.True(item == null);
		// A tap before any swipe rings the first face.
		Ring(bell, 0);
		// Tap rings face 1; a +1 swipe moves to face 2, which the tap rings; +1 moves to face 3,
		// which is tapped; two -1 swipes return to face 1, which is tapped: 1, 2, 3, 1.
		Ring(bell, 1);
		Ring(bell, 0);
		Ring(bell, 1);
		Ring(bell, 0);
		Ring(bell, -1);
		Ring(bell, -1);
		Ring(bell, 0);
		AssertOpened(84);
	}

	[Fact]
	public void Room85CylindersMovedAsideLockersToMinusOneAndFour()
	{
		var (left, right, cyl) = Lockers85();
		// Both cylinders are moved aside first, so neither locker is blocked.
		cyl[0].MoveCylinder();
		cyl[1].MoveCylinder();
		Frames(0.5f);
		// Two down presses go to the left locker, then two up presses to the right.
		left.ClickDownButton();
		Frames(0.5f);
		left.ClickDownButton();
		Frames(0.5f);
		right.ClickUpButton();
		Frames(0.5f);
		right.ClickUpButton();
		Frames(0.5f);
		AssertOpened(85);
	}

	// ---- the mistakes the rooms check ----

	[Fact]
	public void WrongCodesStartOver()
	{
		Door072Button[] b = Code72();
		// The buttons are pressed 3, 1, then 2 where 4 is due; the door stays shut, every button
		// is back at alpha 0, and a full 3142 then opens the room from scratch.
		foreach (char c in "312") { b[c - '1'].ClickButton(); Frames(0.3f); }
		Assert.Equal(0, gm.GetDoorState());
		Assert.All(b, x => Assert.Equal(0, Alpha(x.gameObject)));
		foreach (char c in "3142") { b[c - '1'].ClickButton(); Frames(0.3f); }
		AssertOpened(72);

		Door075Number[] n = Lock75();
		// The third wheel gets 3 taps, so the wheels read 6, 1, 3; the tutorial animator's State
		// is expected to be 4.
		Tap(n[2], 3);
		Tap(n[0], 6);
		Tap(n[1], 1);
		Frames(1.1f);
		Assert.Equal(0, gm.GetDoorState());
		Assert.Equal(4, room.tutorialAnimator.GetInteger("State"));
		// 9 more taps make 3 + 9 = 12 steps, which lands on frame "2" after passing "9".
		Tap(n[2], 9);
		Frames(1.1f);
		AssertOpened(75);

		var (_, locks, pointer) = Dial82();
		// Lock 2 is passed and then lock 1, where 4 is due.
		Pass(locks[1], pointer);
		Pass(locks[0], pointer, 0);
		// The wrong lock is never drawn pressed, and every lock is back up and takes a pass again.
		Assert.Equal(0, locks[0].button.transform.localPosition.y);
		Frames(0.4f);
		Assert.All(locks, l => Assert.Equal(0, l.button.transform.localPosition.y));
		foreach (char c in "2413") Pass(locks[c - '1'], pointer);
		AssertOpened(82);

		var (face, item, bell) = Bell84();
		Hold(item);
		face.AddedFace();
		// A +1 swipe followed by two taps rings 2, 2, which does not start 1231, so the door state
		// stays 0.
		Ring(bell, 1);
		Ring(bell, 0);
		Ring(bell, 0);
		Assert.Equal(0, gm.GetDoorState());
		// The swipe back to face 1 and then the full sequence are accepted after the failed try.
		Ring(bell, -1);
		Ring(bell, 0);
		Ring(bell, 1);
		Ring(bell, 0);
		Ring(bell, 1);
		Ring(bell, 0);
		Ring(bell, -1);
		Ring(bell, -1);
		Ring(bell, 0);
		AssertOpened(84);
	}

	[Fact]
	public void WrongItemsAndItemsOutOfOrderAreRefused()
	{
		var (_, gnome, _) = Flask70();
		// The gnome gets a stone instead of the flask, which is expected back at state 2 with the
		// key still hidden.
		PickedItem stone = Hold("Stone");
		gnome.ClickGnome();
		Frames(1.9f);
		Assert.Equal(2, stone.currentState);
		Assert.False(On(gnome.key));

		var (mirror, items, slots) = Mirror76();
		// The tilt this time is along z only.
		Input.acceleration = new Vector3(0, 0, 2);
		Frames(0.4f);
		Hold(items[1]);
		mirror.OnDown();
		// The bottom shard offered to the top slot comes back at state 2, and the slot keeps its
		// collider.
		Hold(items[3]);
		slots[0].AddedSplinter();
		Assert.Equal(2, items[3].currentState);
		Assert.True(On(slots[0].gameObject));

		var (h, diamond, _, _) = Chain77();
		// The pick is tried on the diamond before the wood is broken, and it is expected back at
		// state 2.
		Hold(h.breaker);
		diamond.CrackDiamond();
		Assert.Equal(2, h.breaker.currentState);

		var (gun, ram, _, _) = Gun78();
		PickedItem bullet = gun.bullet, powder = gun.powder;
		gun.ClickGun();
		Frames(0.6f);
		// The bullet goes before the powder and is refused; the ramrod item that follows does not
		// free the ramrod; the powder is still taken afterwards.
		Hold(bullet);
		gun.ClickGun();
		Assert.Equal(2, bullet.currentState);
		Hold(gun.ramrodItem);
		gun.ClickGun();
		Frames(0.4f);
		Assert.False(On(ram.gameObject));
		Hold(powder);
		gun.ClickGun();
		Assert.True(powder == null);
	}

	[Fact]
	public void MovesThatMissDoNotCount()
	{
		var (flask, _, _) = Flask70();
		flask.uiItem.Press(flask.transform.position);
		Frames();
		// The flask is dropped at (-3, 0), away from the drops. It is untouchable right after
		// release, then back at its start with its collider on after 0.6 s.
		flask.uiItem.Move(new Vector2(-3, 0));
		Frames();
		flask.uiItem.Release();
		Assert.False(On(flask.gameObject));
		Frames(0.6f);
		Assert.Equal(new Vector3(2, -2, 0), flask.transform.localPosition);
		Assert.True(On(flask.gameObject));

		var (hero, mob, dodge) = Fight73();
		hero.ClickHitBtn();
		// Runs up to 360 frames, pressing the lit side each time, until the first hit lands and
		// health drops from 22 to 20.
		for (int f = 0; f < 60 * 6 && hero.health == 22; f++) {
			int d = Dodge(mob, true);
			if (d > 0) dodge[d - 1].ClickBtn();
			Frames();
		}
		Assert.Equal(20, hero.health);

		var (h, _, _, hook) = Chain77();
		// The basket takes the hook first, so the anvil does not lock, and a pull leaves the wood
		// at alpha 1.
		Drag(h.basket.uiItem, hook.transform.position);
		Drag(h.anvil.uiItem, hook.transform.position);
		Assert.False(h.anvil.isLock);
		h.ClickHandle();
		Frames(0.7f);
		Assert.Equal(1, Alpha(h.woods));

		var (ball, goal) = Ball80();
		// Pressing the ball at its start, before it reaches the button, does not complete the
		// goal; a +x tilt still moves it right.
		ball.uiItem.Press(ball.transform.position);
		ball.uiItem.Release();
		Assert.False(goal.isComplete);
		Input.acceleration = new Vector3(1, 0, 0);
		Frames(0.5f);
		Assert.True(ball.transform.localPosition.x > 0);

		var (paints, parts) = Paint83();
		// Red goes on both parts; part 1 is right and part 0 is wrong, so the door stays shut.
		paints[0].ClickPaint();
		parts[0].OnClick();
		parts[1].OnClick();
		Frames(0.6f);
		Assert.Equal(0, gm.GetDoorState());

		var (left, right, cyl) = Lockers85();
		// With both cylinders in place, neither locker moves, and the states stay 1 and 2.
		left.ClickDownButton();
		right.ClickUpButton();
		Frames(0.5f);
		Assert.Equal(new[] { 1, 2 }, new[] { left.locker.lockState, right.locker.lockState });
		// After a down press on the right locker, moving the slot-0 cylinder is expected to leave
		// its state at 1.
		right.ClickDownButton();
		Frames(0.5f);
		cyl[0].MoveCylinder();
		Frames(0.5f);
		Assert.Equal(1, cyl[0].cylinderState);
	}
}
