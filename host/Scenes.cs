// The host's scenes: what Unity's scene files would hold, built in code, with blank textures and
// clips where art and sound would be.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each builder below creates, in code, the objects that one scene's scripts expect, and wires
/// their fields and message targets by hand.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program.Start calls this before its first Application.LoadLevel, so each name used there and
	/// by the game's scripts is bound to its builder here.
	/// </summary>
	public static void Register()
	{
		Engine.Register(GD.SCN_STATION, Station);
		// The loading scene is one object; SceneLoading.Start keeps it across the next load and
		// loads the target scene behind it.
		Engine.Register(GD.SCN_LOADING, () => Make("Loading", null).AddComponent<SceneLoading>());
		Engine.Register(GD.SCN_RACE, Race);
		Engine.Register(GD.SCN_RESULT, Result);
		Engine.Register("inventory", Inventory);
	}

	/// <summary>
	/// The local position is set after parenting, so x, y and z are relative to the parent; a null
	/// parent leaves the object at the root.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A clip with the default length; AudioSource.Play prints this name when it sounds.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Picture(string name, GameObject parent, string spriteName)
	{
		UISprite sprite = Make(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>A picture in a default and a Chinese atlas: its name, or its name with _cn.</summary>
	static UISprite NativePicture(string name, GameObject parent, string spriteName)
	{
		UISprite sprite = Picture(name, parent, spriteName);
		UISpriteNative native = sprite.gameObject.AddComponent<UISpriteNative>();
		native.defaultImageName = spriteName;
		native.chineseImageName = spriteName + "_cn";
		// Each atlas holds just the one sprite its image name points to.
		native.defaultAtlas = Atlas("Atlas " + name, native.defaultImageName);
		native.chineseAtlas = Atlas("Atlas " + name + "_cn", native.chineseImageName);
		return sprite;
	}

	/// <summary>
	/// The AudioSource is added first so BGMManager.PlayRandom finds it; with a single clip its
	/// random pick always chooses this one.
	/// </summary>
	static BGMManager Music(GameObject go, string clip)
	{
		go.AddComponent<AudioSource>();
		BGMManager bgm = go.AddComponent<BGMManager>();
		bgm.bgmClips = new[] { Clip(clip) };
		return bgm;
	}

	/// <summary>
	/// Sprite sizes come from the name's length, e.g. "btnNew" has 6 letters and gives 184 by 64;
	/// UISprite.MakePixelPerfect scales to these sizes.
	/// </summary>
	static UIAtlas Atlas(string name, params string[] sprites)
	{
		UIAtlas atlas = Prefab(name).AddComponent<UIAtlas>();
		foreach (string sprite in sprites)
			atlas.sprites[sprite] = new Vector2(160 + 4 * sprite.Length, 64);
		return atlas;
	}

	/// <summary>A picture button that sends function to target with itself, in a default and a Chinese atlas.</summary>
	static UIImageButton Button(string name, GameObject parent, GameObject target, string function)
	{
		GameObject go = Make(name, parent);
		// Without an enabled collider, Program.Click reports the button as not responding.
		go.AddComponent<Collider>();
		UIImageButton image = go.AddComponent<UIImageButton>();
		image.target = go.AddComponent<UISprite>();
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		// UIButtonSound plays this clip on each OnClick.
		go.AddComponent<UIButtonSound>().audioClip = Clip("click");
		go.AddComponent<UIImageButtonEnabler>();
		UIImageButtonNative native = go.AddComponent<UIImageButtonNative>();
		// Images follow "btn" + name, e.g. "New" gives btnNew, btnNewHover and btnNewPressed, in
		// that order.
		native.defaultImageName = new[] { "btn" + name, "btn" + name + "Hover", "btn" + name + "Pressed" };
		native.chineseImageName = native.defaultImageName.Select(s => s + "_cn").ToArray();
		native.defaultAtlas = Atlas("Atlas " + name, native.defaultImageName);
		native.chineseAtlas = Atlas("Atlas " + name + "_cn", native.chineseImageName);
		return image;
	}

	static void Station()
	{
		GameObject station = Make("Station", null);
		station.AddComponent<SceneStation>();
		Music(station, "bgmStation");
		// These buttons send msgNew, msgContinue, msgScore and msgMore to the station itself.
		foreach (string name in new[] { "New", "Continue", "Score", "More" })
			Button(name, station, station, "msg" + name);
		Button("Exit", station, station, "msgExitGame");
		foreach (string name in new[] { "Music", "Sound" })
		{
			// UICheckbox starts checked, so the first click sends false to msgPlayMusic or
			// msgPlaySound.
			UISprite sprite = Picture(name, station, "chk" + name);
			sprite.gameObject.AddComponent<Collider>();
			UICheckbox checkbox = sprite.gameObject.AddComponent<UICheckbox>();
			checkbox.eventReceiver = station;
			checkbox.functionName = "msgPlay" + name;
		}
	}

	/// <summary>
	/// The ball, shadow, vases, item models and atlases are all made as flagged prefabs.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = Make(name, null);
		go.prefab = true;
		return go;
	}

	static void Race()
	{
		GameObject race = Make("Race", null);
		SceneRace sceneRace = race.AddComponent<SceneRace>();
		Music(race, "bgmRace");

		GameObject panel = Make("Panel", null);
		MainPannel mainPanel = sceneRace.mainPanel = panel.AddComponent<MainPannel>();
		mainPanel.scoreLabel = Label("Score", panel);
		mainPanel.targetScoreLabel = Label("Target", panel);
		mainPanel.levelLabel = Label("Level", panel);
		mainPanel.timeLabel = Label("Time", panel);
		// The back sprite and the UITweenSprite share this object, while the front sprite that
		// fills is a sibling under the panel.
		GameObject bar = Make("TimeBar", panel);
		bar.AddComponent<UIFilledSprite>().spriteName = "timeBack";
		mainPanel.timeBar = bar.AddComponent<UITweenSprite>();
		mainPanel.timeBar.mFrSprite = Make("TimeFront", panel).AddComponent<UIFilledSprite>();
		mainPanel.timeBar.mFrSprite.spriteName = "timeFront";
		mainPanel.timeBar.fillstyle = UITweenSprite.FillStyle.Left;
		// It stays off until MainPannel.Activated starts it for GD.mGameTime seconds.
		mainPanel.timeBar.enabled = false;

		// The table runs from the emitter at z 0 to the vases at z 10; a ball crosses it in half a second.
		GameObject ball = Prefab("Ball");
		ball.tag = SceneRace.mBallTagName;
		ball.AddComponent<BilliardBall>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		ball.AddComponent<ESound>().audioClip = Clip("roll");
		GameObject emitter = Make("BallEmitter", null);
		BallEmitter ballEmitter = sceneRace.ballEmitter = emitter.AddComponent<BallEmitter>();
		ballEmitter.billiardBalls = new[] { ball };
		ballEmitter.shadowBall = Prefab("Shadow");
		ballEmitter.shadowHeight = -0.3f;
		ballEmitter.power = 1000;
		emitter.AddComponent<ESound>().audioClip = Clip("throw");

		// The vase row sits at z 10, the far end of the table from the emitter at the origin.
		GameObject vases = Make("VaseEmitter", null, 0, 0, 10);
		VaseEmitter vaseEmitter = sceneRace.vaseEmitter = vases.AddComponent<VaseEmitter>();
		vases.AddComponent<ESound>();
		vaseEmitter.audioBreakClip = Clip("break");
		vaseEmitter.audioShakeClip = Clip("shake");
		vaseEmitter.audioBombClip = Clip("bomb");
		vaseEmitter.audioShellClip = Clip("shell");
		vaseEmitter.vasePoses = new Transform[5];
		vaseEmitter.shellPoses = new Transform[5];
		vaseEmitter.markEffects = new Mark[5];
		// The digit textures are named 0 to 9, so a digit's value is its index in this array.
		Texture[] digits = Enumerable.Range(0, 10).Select(i => new Texture { name = i.ToString() }).ToArray();
		for (int i = 0; i < 5; ++i)
		{
			// Vases sit at x -4, -2, 0, 2 and 4, inside the side walls at x -7 and 7.
			float x = 2 * i - 4;
			vaseEmitter.vasePoses[i] = Make("Vase" + i, vases, x).transform;
			// Each shell position lies 1.5 nearer the emitter than its vase.
			vaseEmitter.shellPoses[i] = Make("ShellPos" + i, vases, x, 0, -1.5f).transform;
			GameObject mark = Make("Mark" + i, vases, x, 2);
			vaseEmitter.markEffects[i] = mark.AddComponent<Mark>();
			vaseEmitter.markEffects[i].numberTexture = digits;
			vaseEmitter.markEffects[i].numberObj = new GameObject[3];
			for (int d = 0; d < 3; ++d)
			{
				// A mark's three digits sit 0.5 apart along x.
				GameObject digit = vaseEmitter.markEffects[i].numberObj[d] = Make("Digit" + d, mark, d * 0.5f);
				digit.AddComponent<Renderer>();
				// Each digit's fade reports msgFinished to its mark when it ends.
				Tween(digit.AddComponent<Tween_Alpha>(), mark, "msgFinished");
			}
		}
		// Both effects wait at y 4, hidden until shown.
		vaseEmitter.goodEffect = Effect("Good", vases, "good");
		vaseEmitter.perfectEffect = Effect("Perfect", vases, "perfect");
		vaseEmitter.stars = Make("Stars", vases, 0, 3);
		vaseEmitter.starLists = new GameObject[3];
		for (int i = 0; i < 3; ++i)
		{
			// Stars sit at x -2, 0 and 2 under the Stars parent.
			GameObject star = vaseEmitter.starLists[i] = Make("Star" + i, vaseEmitter.stars, 2 * i - 2);
			star.AddComponent<ESound>().audioClip = Clip("star");
			Tween_Position move = Tween(star.AddComponent<Tween_Position>(), vases, "msgHideStars");
			move.to = star.transform.localPosition;
			// Each star rises from one unit below its resting place; from is derived from to, so
			// to is set first.
			move.from = move.to - new Vector3(0, 1, 0);
		}
		// Hidden only after the stars and their tweens exist, so the whole group starts inactive.
		vaseEmitter.stars.SetActiveRecursively(false);
		vaseEmitter.vaseLists = new[] { Vase("VaseA"), Vase("VaseB") };

		GameObject bomb = Make("Bomb", vases);
		vaseEmitter.bombObj = bomb.AddComponent<Bomb>();
		bomb.AddComponent<Collider>();
		// A trigger entering the bomb makes it call its own msgExplode.
		Listen(bomb, bomb, "msgExplode");
		GameObject explosion = Make("Explosion", bomb);
		explosion.AddComponent<Renderer>();
		vaseEmitter.bombObj.spriteExplosion = explosion.AddComponent<Sprite>();
		// Four frames at 10 per second play the explosion once in 0.4 s.
		vaseEmitter.bombObj.spriteExplosion.mTextures = Blank("explosion", 4);
		vaseEmitter.bombObj.spriteExplosion.mFramePerSec = 10;
		vaseEmitter.bombObj.bombObject = Make("BombModel", bomb);

		GameObject shell = Make("Shell", vases);
		vaseEmitter.shellObj = shell.AddComponent<Shell>();
		shell.AddComponent<Collider>();
		// A trigger entering the shell calls its own msgReflect.
		Listen(shell, shell, "msgReflect");
		vaseEmitter.shellObj.renderObj = Make("ShellModel", shell);
		vaseEmitter.shellObj.renderObj.AddComponent<Renderer>();
		vaseEmitter.shellObj.mTextures = Blank("shell", 2);
		vaseEmitter.shellObj.mFramePerSec = 10;
		// Reflection points along -z, back toward the emitter.
		vaseEmitter.shellObj.refletVector = new Vector3(0, 0, -1);
		vaseEmitter.shellObj.power = 1000;

		// Side walls 30 deep around z 5 cover z -10 to 20; the near wall at z -3 is behind the
		// emitter and the far wall at z 14 beyond the vases, and each carries RemoveBall.
		Wall("WallLeft", -7, 5, new Vector3(1, 5, 30));
		Wall("WallRight", 7, 5, new Vector3(1, 5, 30));
		Wall("WallNear", 0, -3, new Vector3(20, 5, 1));
		Wall("WallFar", 0, 14, new Vector3(20, 5, 1));
	}

	static Texture[] Blank(string name, int count)
	{
		// Frames are numbered from 0, e.g. Blank("shell", 2) gives shell0 and shell1.
		return Enumerable.Range(0, count).Select(i => new Texture { name = name + i }).ToArray();
	}

	/// <summary>A Once tween, stopped until played, that sends function to target at its end.</summary>
	static T Tween<T>(T tween, GameObject target, string function) where T : Tween_Base
	{
		tween.target = target;
		tween.functionName = function;
		tween.duration = 0.5f;
		// Disabled so it does nothing until Tween_Base.Play enables it.
		tween.enabled = false;
		return tween;
	}

	static GameObject Effect(string name, GameObject parent, string clip)
	{
		GameObject go = Make(name, parent, 0, 4);
		go.AddComponent<ESound>().audioClip = Clip(clip);
		// With no target or function, nothing is sent when the scale ends.
		Tween_Scale scale = Tween(go.AddComponent<Tween_Scale>(), null, null);
		scale.from = new Vector3(0.5f, 0.5f, 0.5f);
		scale.to = Vector3.one;
		go.SetActiveRecursively(false);
		return go;
	}

	static void Listen(GameObject go, GameObject target, string function)
	{
		ColliderListner listner = go.AddComponent<ColliderListner>();
		listner.target = target;
		listner.functionName = function;
		// Every listener here reacts to OnTriggerEnter.
		listner.trigger = ColliderListner.Trigger.OnTriggerEnter;
	}

	/// <summary>A vase prefab: its 2D and 3D models, and trigger zones left, middle and right.</summary>
	static GameObject Vase(string name)
	{
		GameObject go = Prefab(name);
		Vase vase = go.AddComponent<Vase>();
		vase.obj2D = Make("2D", go);
		vase.obj2D.AddComponent<Animation>();
		vase.obj3D = Make("3D", go);
		vase.obj3D.AddComponent<Animation>();
		string[] zones = { "Left", "Middle", "Right" }, functions = { "msgLeft", "msgBreak", "msgRight" };
		for (int i = 0; i < 3; ++i)
		{
			// Zones sit at x -0.6, 0 and 0.6 with widths 0.4, 0.8 and 0.4, so left covers -0.8 to
			// -0.4, middle -0.4 to 0.4 and right 0.4 to 0.8: adjacent, no overlap.
			GameObject zone = Make(zones[i], go, 0.6f * (i - 1));
			zone.AddComponent<Collider>().size = new Vector3(i == 1 ? 0.8f : 0.4f, 1, 1);
			Listen(zone, go, functions[i]);
		}
		return go;
	}

	static void Wall(string name, float x, float z, Vector3 size)
	{
		GameObject go = Make(name, null, x, 0, z);
		go.AddComponent<Collider>().size = size;
		go.AddComponent<RemoveBall>();
	}

	static void Result()
	{
		GameObject result = Make("Result", null);
		SceneResult scene = result.AddComponent<SceneResult>();
		Music(result, "bgmResult");
		scene.stageCleared = NativePicture("StageCleared", result, "stageCleared");
		scene.stageFailed = NativePicture("StageFailed", result, "stageFailed");
		scene.yourScore = Label("YourScore", result);
		scene.highestScore = Label("HighestScore", result);
		scene.nextBtn = Button("Next", result, result, "msgNextLevel");
		// Both pictures are children of the Next button, so they go active and inactive with it.
		scene.retryGame = NativePicture("RetryGame", scene.nextBtn.gameObject, "retryGame");
		scene.nextGame = NativePicture("NextGame", scene.nextBtn.gameObject, "nextGame");
		scene.tomainBtn = Button("ToMain", result, result, "msgToMain");
		scene.submitBtn = Button("Submit", result, result, "msgSubmitScore");
		// Unlike Tween(), this one is left enabled with the default one-second Once style, so it
		// grows the title from nothing at the start and then sends msgShowButtons to the result
		// object.
		Tween_Scale show = Make("Title", result).AddComponent<Tween_Scale>();
		show.from = Vector3.zero;
		show.to = Vector3.one;
		show.target = result;
		show.functionName = "msgShowButtons";
	}

	static void Inventory()
	{
		InvDatabase database = Make("Database", null).AddComponent<InvDatabase>();
		InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body };
		string[] names = { "Sword", "Shield", "Armor" };
		for (int i = 0; i < 3; ++i)
			database.items.Add(new InvBaseItem { id = i + 1, name = names[i], slot = slots[i], attachment = Prefab(names[i] + "Model") });

		GameObject player = Make("Player", null);
		InvEquipment equipment = player.AddComponent<InvEquipment>();
		// The player starts holding item 1, the Sword.
		player.AddComponent<EquipItems>().itemIDs = new[] { 1 };
		foreach (InvBaseItem.Slot slot in slots)
		{
			// Points are named e.g. WeaponPoint; InvEquipment.Attach searches the player's whole
			// tree for the point whose slot matches.
			Make(slot + "Point", player).AddComponent<InvAttachmentPoint>().slot = slot;
			// The clickable slot object is named after the slot, e.g. Weapon, and its label shows
			// the worn item's name.
			GameObject go = Make(slot.ToString(), null);
			go.AddComponent<Collider>();
			UIEquipmentSlot equipmentSlot = go.AddComponent<UIEquipmentSlot>();
			equipmentSlot.equipment = equipment;
			equipmentSlot.slot = slot;
			equipmentSlot.label = go.AddComponent<UILabel>();
		}

		UIItemStorage bag = Make("Bag", null).AddComponent<UIItemStorage>();
		// This must precede the Replace calls, because UIItemStorage.Replace hands back, unstored,
		// any item for a slot at or beyond maxItemCount.
		bag.maxItemCount = 4;
		// Bag slots 0 and 1 get the Shield and the Armor as game items 2 and 3; slots 2 and 3 stay
		// empty.
		bag.Replace(0, new InvGameItem(2, database.items[1]));
		bag.Replace(1, new InvGameItem(3, database.items[2]));
		for (int i = 0; i < bag.maxItemCount; ++i)
		{
			GameObject go = Make("Bag" + i, bag.gameObject);
			go.AddComponent<Collider>();
			UIStorageSlot storageSlot = go.AddComponent<UIStorageSlot>();
			storageSlot.storage = bag;
			storageSlot.slot = i;
			storageSlot.label = go.AddComponent<UILabel>();
		}

		GameObject random = Make("Random", null);
		random.AddComponent<Collider>();
		// A collider makes the Random object clickable through Program.Click.
		random.AddComponent<EquipRandomItem>().equipment = equipment;
	}
}
