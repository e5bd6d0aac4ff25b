// The scenes, built in code as their scene files would hold them: objects, components and inspector
// values. Level 1 lays every level piece along a floor (x grows to the right, the floor's top is y 0).
using UnityEngine;
using UnityEngine.UI;

public static partial class Game {
	static void Build(string scene) {
		switch (scene) {
		case "Logo":
			View(null);
			Make("logo", 0, 0).AddComponent<menumanager>();
			break;
		case "Menu":
			Sound(Make("bgm", 0, 0, null, "bgm"), "bgm");
			var start = Button("start", 640, null);
			start.isStartButton = true;
			start.words = Make("words", 640, 300);
			start.levelSelecting = Lift("levels", 640, -300, 300, Make("levelList", 640, -300));
			start.title = Lift("title", 640, 900, 600, Make("titleText", 640, 900));
			for (int n = 1; n <= 2; n++) {
				var button = Make("level" + n, 440 + 200 * n, -300, start.levelSelecting.transform.GetChild(0).gameObject);
				button.AddComponent<Image>();
				Sound(button, null);
				var select = button.AddComponent<levelSelecting>();
				select.level = n;
				select.click = new AudioClip("click");
			}
			break;
		case "3":
			View(null);
			Make("end", 0, 0).AddComponent<menumanager>().isFinalScene = true;
			Button("back", 100, null).isGoBack = true;
			break;
		default:
			Level(int.Parse(scene));
			break;
		}
	}

	static void Level(int n) {
		var player = Player();
		View(player);
		var bgm = Make("bgm", 0, 10, null, "bgm");
		Sound(bgm, "impact");
		Make("title", 0, 8, null, "title");
		Make("cover", 0, 0).AddComponent<fakeLoading>().player = player;
		Box(Make("floor", 13, -0.5f), 38, 1);
		var door = Box(Box(Make("door", n == 1 ? 27 : 14, 1), 4, 2, true), 1, 2);
		door.AddComponent<Animator>();
		Sound(door, "door");
		door.AddComponent<finalPoint>().currentLevel = n;
		if (n == 2) {
			var finale = Box(Make("finale", 6, 2), 1, 4, true).AddComponent<finalTrigger>();
			finale.finalBGM = new AudioClip("finale");
			finale.BGM = bgm;
			return;
		}
		// Left of the start: a box, the pit with the deadzone, and portable wall B beyond it.
		Box(Make("box", -3, 0.5f, null, "grabbable"), 1, 1);
		var pit = Box(Make("deadzone", -8, -3), 4, 2, true);
		Sound(pit, null);
		pit.AddComponent<deadzone>().end = new AudioClip("end");
		Box(Make("floor", -12, -0.5f), 4, 1);
		PortableWall("wallB", -13, 5, 10, -1);
		// Right of the start: a ladder up to a ledge with portable wall A, a lift and its pressure
		// plate, the brick, the door and a plain layer-8 wall.
		var climb = Box(Make("ladder", 7, 3), 1, 6, true).AddComponent<ladder>();
		climb.speed = 3;
		climb.offset = Make("ladderOffset", 7, 3, climb.gameObject).transform;
		Box(Make("ledge", 10, 3.75f), 4, 0.5f);
		PortableWall("wallA", 12, 6, 4, 1);
		var lift = Lift("lift", 14, -0.15f, 3.75f, Box(Make("platform", 14, -0.15f), 2, 0.3f));
		var plate = Box(Make("plate", 17, 0.1f), 1, 0.2f, true);
		plate.AddComponent<Animator>();
		Sound(plate, "plate");
		plate.AddComponent<trigger>().triggerObject = lift;
		var brick = Box(Make("brick", 22, 0.5f), 1, 1);
		brick.AddComponent<movingBrick>();
		Make("brickMark", 22, 1, brick);
		Box(Make("wall", 32, 5), 1, 10).layer = 8;
	}

	// The player with its gun, ray point, feet sensor and intro, its shot and hit prefabs under an
	// inactive holder, and the on-screen stick and buttons. It stays inactive till the cover goes.
	static GameObject Player() {
		var prefabs = Make("prefabs", 0, -50);
		prefabs.SetActive(false);
		var player = Box(Make("player", 0, 0.9f, null, "Player"), 0.8f, 1.6f);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Animator>();
		player.AddComponent<SpriteRenderer>();
		Sound(player, null);
		var control = player.AddComponent<playerControl>();
		control.moveSpeed = 5;
		control.jumpForce = 4;
		control.distance = 0.6f;
		control.jumpSound = new AudioClip("jump");
		control.shootSound = new AudioClip("shoot");
		control.tele = new AudioClip("teleport");
		control.Lazer_1 = Shot("blueShot", true, prefabs);
		control.Lazer_2 = Shot("pinkShot", false, prefabs);
		// The art faces left, so the gun and the ray point start on the left.
		control.portalGun = Make("gun", -0.4f, 1.1f, player);
		control.raycastPoint = Make("rayPoint", -0.3f, 0.9f, player).transform;
		Box(Make("feet", 0, 0.1f, player), 0.5f, 0.2f).AddComponent<groundDetection>().player = player;
		var intro = Make("intro", 0, 0.9f, player);
		intro.AddComponent<Animator>();
		intro.AddComponent<initialPlayer>().player = player;
		var stick = Make("stick", 150, 150).AddComponent<Image>();
		stick.rectTransform.position = new Vector3(150, 150, 0);
		stick.rectTransform.sizeDelta = new Vector2(200, 200);
		control.joystick = stick.gameObject.AddComponent<virtualJoystick>();
		Button("jump", 1180, player).isJump = true;
		Button("blue", 1060, player).isBlue = true;
		Button("pink", 940, player).isPink = true;
		Button("replay", 100, player).isReplay = true;
		Button("back", 220, player).isGoBack = true;
		player.SetActive(false);
		return player;
	}

	static GameObject Shot(string name, bool blue, GameObject prefabs) {
		var shot = Box(Make(name, 0, -50, prefabs), 0.3f, 0.1f, true);
		shot.AddComponent<Rigidbody2D>().gravityScale = 0;
		var beam = shot.AddComponent<lazer>();
		beam.speed = 15;
		beam.isLazer1 = blue;
		beam.hit_Blue = Make("hitBlue", 0, -50, prefabs);
		beam.hit_Orange = Make("hitPink", 0, -50, prefabs);
		foreach (var hit in new[] { beam.hit_Blue, beam.hit_Orange }) {
			hit.AddComponent<Animator>();
			hit.AddComponent<destroy>();
		}
		return shot;
	}

	// A layer-8 wall tagged "portable" whose portal templates stand inactive at its face; facing is
	// +1 for a face on the wall's left, and each portal's right points into the wall.
	static void PortableWall(string name, float x, float y, float height, float facing) {
		var wall = Box(Make(name, x, y, null, "portable"), 1, height);
		wall.layer = 8;
		var holder = wall.AddComponent<portableWall>();
		holder.portal_1 = Portal(name + "Blue", x - facing / 2, y - height / 2 + 1, wall, facing, true);
		holder.portal_2 = Portal(name + "Pink", x - facing / 2, y - height / 2 + 1, wall, facing, false);
		holder.directionMark = Make(name + "Mark", x - facing / 2, y, wall);
	}

	static GameObject Portal(string name, float x, float y, GameObject wall, float facing, bool blue) {
		var door = Box(Make(name, x, y, wall, blue ? "portal_1" : "portal_2"), 0.4f, 2, true);
		door.transform.right = new Vector3(facing, 0, 0);
		var gate = door.AddComponent<portal>();
		gate.isPortal_1 = blue;
		gate.isPortal_2 = !blue;
		gate.force = 150;
		gate.offset = 1.5f;
		gate.lockTime = 0.5f;
		door.SetActive(false);
		return door;
	}

	// A verticalPlatform: child 0 the platform, 1 the resting point, 2 the raised point.
	static GameObject Lift(string name, float x, float low, float high, GameObject platform) {
		var lift = Make(name, x, low);
		lift.AddComponent<verticalPlatform>().movingSpeed = 2;
		platform.transform.parent = lift.transform;
		Make(name + "Rest", x, low, lift);
		Make(name + "Raised", x, high, lift);
		return lift;
	}

	static virtualButton Button(string name, float x, GameObject player) {
		var button = Make(name, x, 700);
		button.AddComponent<Image>();
		Sound(button, null);
		var press = button.AddComponent<virtualButton>();
		press.player = player;
		press.click = new AudioClip("click");
		return press;
	}

	static void View(GameObject player) {
		var view = Make("camera", 0, 1, null, "MainCamera");
		view.transform.position = new Vector3(0, 1, -10);
		view.AddComponent<Camera>();
		if (player == null) return;
		var follow = view.AddComponent<cameraFollowing>();
		follow.traget = player;
		follow.followingSpeed = 5;
	}

	static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged") {
		var made = new GameObject(name) { tag = tag };
		made.transform.position = new Vector3(x, y, 0);
		made.transform.parent = parent?.transform;
		return made;
	}

	static GameObject Box(GameObject owner, float width, float height, bool trigger = false) {
		var box = owner.AddComponent<Collider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return owner;
	}

	static void Sound(GameObject owner, string clip) => owner.AddComponent<AudioSource>().clip = clip == null ? null : new AudioClip(clip);
}
