/*
 * Builds each scene that the scripts load by name. Register maps scene names to builder methods in
 * Host.scenes. Each builder starts with GameControl, which resets the GUI cell counter and adds
 * the tagged ControlBasics, then makes objects with Make, Add and Box. Fill then gives a script's
 * null reference fields placeholders, so a builder sets the fields it cares about before calling
 * Fill, and Fill leaves those alone. GUI elements take successive cells from the shared counter,
 * so the order of the Fill calls within a scene decides where each button lands.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: builds each scene that the scripts load by name, with the objects their
/// scripts need. Art, sound, particles and bones are blank placeholders; GUI elements are placed
/// on a 480 x 320 screen, a cell each, and named after their field.
/// </summary>
public static class Scenes
{
	public const string Cave = "cave1";
	public const string Level = "level1";
	/// <summary>
	/// The next free GUI cell in the current scene; GameControl sets it to 0 and Gui takes one per
	/// element.
	/// </summary>
	static int cell;

	public static void Register()
	{
		Host.scenes["mode_select"] = ModeSelect;
		Host.scenes["levelselectionextreme"] = CaveSelection;
		Host.scenes[Cave] = CaveScene;
		Host.scenes["item_shop"] = ItemShopScene;
		Host.scenes["in_app_purchase"] = InAppPurchase;
		Host.scenes[Level] = ClassicLevel;
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// The local position is set after the parent, so it is relative to that parent whatever
		// the parent assignment did to the position.
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	static T Add<T>(string name, Vector3 position = new Vector3(), Transform parent = null) where T : Component
	{
		return Make(name, position, parent).AddComponent<T>();
	}

	static Collider Box(GameObject go, string tag, Vector3 size, bool trigger = false)
	{
		go.tag = tag;
		Collider box = go.AddComponent<Collider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static ControlBasics GameControl()
	{
		// Every builder calls this first, so each scene's GUI cells start again at the top-left
		// cell.
		cell = 0;
		ControlBasics control = Add<ControlBasics>("gameControl");
		control.tag = "gameControl";
		return control;
	}

	/// <summary>
	/// Fills the script's empty fields of placeholder kinds: sounds, textures, particles, bones
	/// and props become blank ones, GUI fields become elements on the screen named prefix + field.
	/// </summary>
	static T Fill<T>(T script, string prefix = "", params string[] except) where T : MonoBehaviour
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// Only public or SerializeField fields that are still null and not named in except are
			// filled. Value-type fields come back boxed and are never null, so they are never
			// touched, and string fields and types not listed below stay null.
			if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(script) != null || Array.IndexOf(except, f.Name) >= 0)
				continue;
			string name = prefix + f.Name;
			Type type = f.FieldType;
			object blank = null;
			if (type == typeof(AudioClip))
				blank = new AudioClip { name = name };
			else if (type == typeof(Texture))
				blank = new Texture { name = name };
			else if (type == typeof(GUITexture) || type == typeof(GUIText))
				blank = Gui(type, name, script.transform);
			else if (type == typeof(GameObject))
				blank = Make(name, Vector3.zero, script.transform);
			else if (type == typeof(Transform))
				blank = Make(name, Vector3.zero, script.transform).transform;
			else if (type == typeof(ParticleEmitter))
				blank = Make(name, Vector3.zero, script.transform).AddComponent<ParticleEmitter>();
			else if (type == typeof(Rigidbody) || type == typeof(TextMesh))
			{
				// A Rigidbody or TextMesh field gets a separate prop handed to Host.Prefab rather
				// than a child of the script. The prop gets a Rigidbody in both cases, and for a
				// TextMesh field the field holds the TextMesh added on top.
				GameObject prop = Host.Prefab(new GameObject(name));
				blank = prop.AddComponent<Rigidbody>();
				if (type == typeof(TextMesh))
					blank = prop.AddComponent<TextMesh>();
			}
			if (blank != null)
				f.SetValue(script, blank);
		}
		return script;
	}

	static Component Gui(Type type, string name, Transform parent)
	{
		int c = cell++;
		// Cells run eight across and six down from the top row, and wrap after 48. For example, c
		// = 0 gives (0, 5/6), c = 9 gives (1/8, 4/6), and c = 48 lands back on c = 0's place. The
		// position is local to parent, while GUITexture.screenRect reads the world position.
		GameObject go = Make(name, new Vector3(c % 8 / 8f, (5 - c / 8 % 6) / 6f, 0), parent);
		Component gui = go.AddComponent(type);
		if (gui is GUITexture)
			((GUITexture)gui).pixelInset = new Rect(4, 4, 52, 45);
		return gui;
	}

	static void ModeSelect()
	{
		GameControl();
		Fill(Add<ModeSelectController>("modeSelect"));
		Transform model = Make("model", new Vector3(0, 0, 5)).transform;
		LookAtTarget look = model.gameObject.AddComponent<LookAtTarget>();
		// _target is non-public, so it is set by reflection; Fill is not run on this script.
		typeof(LookAtTarget).GetField("_target", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(look, Make("lookTarget", new Vector3(2, 1, 0)).transform);
		Add<MouseMove>("backgroundMouse", new Vector3(0, 0, 10));
	}

	static void CaveSelection()
	{
		GameControl();
		Add<TapJoyController>("tapJoy");
		// Filled before the selection script, so the menu's overlays take the first cells.
		LevelSelectionButtonsExtreme menu = Fill(Add<LevelSelectionButtonsExtreme>("menuButtons"));
		ExtremeCave first = Add<ExtremeCave>("cave one");
		first.number = 1;
		first.caveName = "Ice Cave";
		first.sceneName = Cave;
		first.scoreloopMode = 1;
		first.unlocked = true;
		// This cave stays locked, since unlocked defaults to false, until CheckUnlocked finds
		// bought-cave2 set to 1.
		ExtremeCave second = Add<ExtremeCave>("cave two");
		second.number = 2;
		second.caveName = "Lava Cave";
		second.sceneName = "cave2";
		second.scoreloopMode = 2;
		second.tjItemName = "cave2";
		LevelSelectionExtreme selection = Add<LevelSelectionExtreme>("levelSelection");
		// menuButtons and cavesList are set before Fill, which skips fields that are already
		// non-null.
		selection.menuButtons = menu;
		selection.cavesList = new ExtremeCave[] { first, second };
		Fill(selection);
	}

	static PickupExtreme Pickup(PickupExtreme.pickupTypeEnum type, int dropChance)
	{
		GameObject prop = Make("pickup " + type, Vector3.zero);
		Box(prop, "pickup", new Vector3(0.6f, 0.6f, 1), true);
		Make("model", Vector3.zero, prop.transform).AddComponent<MeshAnimation>();
		PickupExtreme pickup = prop.AddComponent<PickupExtreme>();
		pickup.pickupType = type;
		pickup.dropChance = dropChance;
		Fill(pickup);
		// Handed to Host.Prefab only after its fields are set and Fill has run.
		Host.Prefab(prop);
		return pickup;
	}

	static PlayerController Climber(string characterName)
	{
		GameObject go = Make("player " + characterName, new Vector3(0, 0.6f, 0));
		// The box centre at y 0.6 with height 0.8 puts its bottom at 0.2, just above the start
		// platform's top at 0.15.
		Box(go, "Player", new Vector3(0.6f, 0.8f, 0.6f));
		go.AddComponent<Rigidbody>();
		GameObject model = Make("model", Vector3.zero, go.transform);
		model.AddComponent<MeshAnimation>();
		model.AddComponent<Animation>();
		PlayerController player = go.AddComponent<PlayerController>();
		player.characterName = characterName;
		// mountedRocket is excluded, so it stays null instead of getting a placeholder.
		return Fill(player, "", "mountedRocket");
	}

	static void CaveScene()
	{
		GameControl();
		Add<TapJoyController>("tapJoy");
		GameObject cameraObject = Make("camera", new Vector3(0, 2, -16));
		// Tagged so that Camera.main, which looks up the MainCamera tag, finds this camera.
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<SmoothFollowCamera2DExtreme>();
		GameController game = Add<GameController>("gameController");
		game.cave1BackgroundPrefab = Host.Prefab(new GameObject("background"));
		List<GameObject> floors = new List<GameObject>();
		for (int i = 0; i < 12; i++)
		{
			Collider floor = Box(Host.Prefab(new GameObject("floor " + i)), "staticPlatform", new Vector3(3, 0.3f, 1));
			// Floor centres cycle through five x offsets: i % 5 from 0 to 4 gives -3, -1.5, 0, 1.5
			// and 3, so floor 5 repeats floor 0's offset.
			floor.center = new Vector3(i % 5 * 1.5f - 3, 0, 0);
			floors.Add(floor.gameObject);
		}
		game.floorsPrefabs = floors.ToArray();
		// The drop chances given here add up to 130.
		game.pickupPrefabs = new GameObject[] {
			Pickup(PickupExtreme.pickupTypeEnum.POINTS, 60).gameObject,
			Pickup(PickupExtreme.pickupTypeEnum.POWER_JUMP, 20).gameObject,
			Pickup(PickupExtreme.pickupTypeEnum.MAGNET, 20).gameObject,
			Pickup(PickupExtreme.pickupTypeEnum.ROCKET, 10).gameObject,
			Pickup(PickupExtreme.pickupTypeEnum.MEGA_HAMMER, 10).gameObject,
			Pickup(PickupExtreme.pickupTypeEnum.HEALTH, 10).gameObject };
		// Filled after the prefab arrays are set, so Fill leaves them as they are.
		Fill(game);
		Box(Make("start platform", new Vector3(0, 0, 0)), "staticPlatform", new Vector3(3, 0.3f, 1));
		// The walls are one unit thick and 10000 tall, so their inner faces sit at x -4.3 and 4.2.
		Box(Make("left wall", new Vector3(-4.8f, 0, 0)), "wallCollider", new Vector3(1, 10000, 1));
		Box(Make("right wall", new Vector3(4.7f, 0, 0)), "wallCollider", new Vector3(1, 10000, 1));
		GameObject water = Make("water", new Vector3(0, -7, 0));
		Box(water, "WaterRising", new Vector3(20, 2, 1), true);
		Fill(water.AddComponent<WaterRisingExtreme>());
		water.AddComponent<WaterFollow>().target = cameraObject.transform;
		Box(Make("wind", new Vector3(-3, 3, 0)), "wind", new Vector3(2, 2, 1), true).gameObject.AddComponent<WindZoneExtreme>().direction = WindZoneExtreme.Directions.Right;
		Box(Make("enemy", new Vector3(3, 1, 0)), "ExtremeEnemy", new Vector3(0.8f, 0.8f, 1), true).gameObject.AddComponent<EnemyWalking>();
		Box(Make("flying enemy", new Vector3(0, 3.5f, 0)), "ExtremeEnemy2", new Vector3(0.8f, 0.8f, 1), true).gameObject.AddComponent<EnemyFlying>();
		Box(Make("block", new Vector3(-2, 6, 0)), "destroBlock", new Vector3(1, 0.5f, 1)).gameObject.AddComponent<DestructableObjectExtreme>();
		Make("Pointer", Vector3.zero);
		Climber("");
		Climber("ninja");
		// This relies on Fill having just created getReadyText as a GUIText element before its
		// text is set.
		Fill(Add<InGameGUI>("inGameGUI")).getReadyText.text = "Get ready";
	}

	static void ItemShopScene()
	{
		GameControl();
		TapJoyController tapJoy = Add<TapJoyController>("tapJoy");
		Transform slider = Add<MoveSlider>("itemSlider").transform;
		List<ItemShopItem> items = new List<ItemShopItem>();
		foreach (string name in new string[] { "", "ninja" })
		{
			ItemShopItem item = Add<ItemShopItem>("item " + name, Vector3.zero, slider);
			item.itemName = name;
			item.tjItemName = name;
			// Only the default climber, named by the empty string, starts unlocked.
			item.unlocked = name == "";
			item.tapJoy = tapJoy;
			// The prefixes keep the two items' GUI element names apart, for example climber.X and
			// ninja.X for the same field X.
			items.Add(Fill(item, name == "" ? "climber." : name + "."));
		}
		ItemShop shop = Add<ItemShop>("itemShop");
		shop.itemShopItems = items.ToArray();
		Fill(shop);
	}

	static void InAppPurchase()
	{
		GameControl();
		Fill(Add<InAppShopGUI>("inAppShop"));
	}

	static void ClassicLevel()
	{
		GameControl();
		GameObject cameraObject = Make("camera", new Vector3(0, 1, -10));
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		Box(Make("ground", new Vector3(0, -0.5f, 0)), "ground", new Vector3(12, 1, 1));
		Box(Make("wall", new Vector3(-6.5f, 3, 0)), "wallCollider", new Vector3(1, 12, 1));
		Box(Make("climbable", new Vector3(4, 2, 0)), "climbable", new Vector3(1, 4, 1), true);
		Box(Make("enemy", new Vector3(-2, 0.5f, 0)), "enemy", new Vector3(0.8f, 1, 1)).gameObject.AddComponent<EnemyAI1>();
		Box(Make("ice obstacle", new Vector3(2, 0.5f, 0)), "destroObstacle", new Vector3(0.8f, 1, 1)).gameObject.AddComponent<DestroObstacle>();
		Box(Make("chest", new Vector3(-4.5f, 0.5f, 0)), "chestObject", new Vector3(0.8f, 1, 1)).gameObject.AddComponent<ChestObject>();

		// With the ground's top at y 0, CharacterMotor's rays from x ±0.25 reach 0.6 down and hit
		// it at 0.52. It then snaps the hero to 0 + 0.5 + 0.02 = 0.52, so the hero starts already
		// resting.
		GameObject hero = Make("hero", new Vector3(0, 0.52f, 0));
		Box(hero, "Player", new Vector3(0.8f, 1, 0.8f));
		hero.AddComponent<CharacterMotor>();
		hero.AddComponent<PlayerStats>();
		hero.AddComponent<KeepZ>();
		GameObject model = Make("model", Vector3.zero, hero.transform);
		model.AddComponent<MeshAnimation>();
		model.AddComponent<Animation>();
		ControlScript control = hero.AddComponent<ControlScript>();
		// The thrown-ice prefab is set on the script before Fill, so Fill does not replace it with
		// a blank.
		GameObject thrown = Host.Prefab(new GameObject("thrown ice"));
		Box(thrown, "thrownIce", new Vector3(0.5f, 0.5f, 0.5f));
		thrown.AddComponent<Rigidbody>();
		control.thrownIceObstaclePrefab = thrown;
		Fill(control);

		GameHud hud = Add<GameHud>("gameHud");
		// Two points in viewport units, added before Fill; Fill skips the list because it is
		// already non-null.
		hud.coordsLocksList.Add(new Vector3(0.2f, 0.5f, 0));
		hud.coordsLocksList.Add(new Vector3(0.4f, 0.5f, 0));
		Fill(hud);
	}
}
