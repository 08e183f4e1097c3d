/*
 * Builds the whole scene in code, sets the fields of each component, and runs one frame of the
 * engine's loop. Make and Add create every object, and Part, Spot, Shadow and ButtonFor build the
 * repeated kinds. Every component joins the engine's static lists. That is why the constructor
 * resets those lists first, and why an object made inactive is not woken until it is turned on and
 * a later frame runs. Tap, Press, Key and Wait feed input through the buttons and spots tables and
 * then run frames. State and Status read the result back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene as the engine would load it, with blank placeholder art, runs its first
/// frame, and gives the player's taps, button presses, keys and waits to the engine's frame loop.
/// </summary>
public class PeacockScene
{
	/// <summary>
	/// Each name becomes a trick button whose click passes that name to demo.PerformAnimation.
	/// State also tries these names after its three fixed ones.
	/// </summary>
	static readonly string[] tricks = { "feather", "spread", "fly", "dance", "talk", "bite", "jump" };
	/// <summary>
	/// The order gives the index that each scenery button passes to SetEnvironment. It matches the
	/// order of the scenery list and of the picture sprites.
	/// </summary>
	static readonly string[] sceneries = { "Jungle", "Island", "Urban", "Rural" };
	/// <summary>
	/// The position of each outfit is the index string its button passes to SetCloth. It is also
	/// the position of its textures in textureRerences.
	/// </summary>
	static readonly string[] outfits = { "Blue", "Gold", "White" };

	public readonly PeacockDemo demo;
	public readonly GameObject bird;
	public readonly Animator animator;
	public readonly Camera camera;
	public readonly RainEffect rain;
	public readonly CrackHandler cracks;
	public readonly PanelEnvironment envPanel;
	public readonly PanelClothes clothPanel;
	public readonly Text timer;
	public readonly Transform insects;
	/// <summary>
	/// Holds the scenery objects in the order of sceneries, all made inactive. Status lists the
	/// names of the ones active at the moment.
	/// </summary>
	public readonly List<GameObject> scenery = new List<GameObject>();
	/// <summary>
	/// Keyed by collider name. A name such as "talk|bite" is one box shared by two tricks.
	/// </summary>
	public readonly Dictionary<string, BoxCollider> spots = new Dictionary<string, BoxCollider>();
	/// <summary>
	/// Keyed by GameObject name. A second ButtonFor with the same name would replace the first
	/// one's entry, and Press would then run only the second one's click.
	/// </summary>
	public readonly Dictionary<string, (Button button, Action click)> buttons = new Dictionary<string, (Button, Action)>();

	public PeacockScene()
	{
		// Components register in Engine's static lists as soon as they are added. Without this
		// reset, a second scene would still find and update the first scene's objects.
		Engine.Reset();
		AudioController.playing.Clear();
		RainEffect.isRainingSeason = false;

		camera = Add<Camera>("Main Camera");
		camera.transform.position = new Vector3(0, 1, -10);
		ChangeEnvironment sky = camera.gameObject.AddComponent<ChangeEnvironment>();
		sky.sky = camera;
		// The chained assignment makes the camera start on the clear sky colour.
		sky.clearSkyColor = camera.backgroundColor = new Color(0.5f, 0.8f, 1f);
		sky.rainSkyColor = new Color(0.3f, 0.35f, 0.4f);
		sky.lightningColor = new Color(1f, 1f, 0.9f);
		sky.fadeCurve = AnimationCurve.Linear(0, 0, 1, 1);

		foreach (string name in sceneries)
			scenery.Add(Make(name, null, false));

		demo = Add<PeacockDemo>("Demo");
		demo.viewCam = camera;
		demo.totalDeadTime = 30;
		// Only bit 8 is set, which is the layer Spot gives every tap box.
		demo.layer = 1 << 8;
		demo.minMaxY = new Vector2(-300, 0);
		demo.inCurve = demo.outCurve = demo.throwDisplaceCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		demo.heightCurve = AnimationCurve.Linear(0, 1, 1, 0);
		demo.jumpCurve = AnimationCurve.EaseInOut(0, 0, 0.3f, 1);
		demo.rotateAroundEndCurve = AnimationCurve.Linear(0.7f, 0, 1, 1);

		// The bird with its animator table, tap spots, feather particles and feet shadows.
		bird = Make("Peacock");
		animator = bird.AddComponent<Animator>();
		demo.peacockAnimator = animator;
		demo.peacock = bird.AddComponent<Peacock>();
		bird.AddComponent<SoundTrigger>().peacockHandler = demo;
		// This state is reported before any trigger, and again once a state with a length has run
		// out.
		animator.defaultState = "StandAlone";
		// Pairs with states by index, so both arrays need the same length; the loop counts states
		// only. Both "bite" and "angry" send PlayBite.
		string[] sounds = { "PlayRoundFeather", "PlaySpread", "PlayFly", "PlayDance", "PlayTalk", "PlayBite", "PlayBite", "PlayFeed" };
		string[] states = { "feather", "spread", "fly", "dance", "talk", "bite", "angry", "feed" };
		for (int i = 0; i < states.Length; i++)
			animator.AddTransition(states[i], states[i], 2, sounds[i], "EndClip");
		// A length of 0 keeps "jump" until another trigger arrives. "idle" returns to StandAlone
		// at once.
		animator.AddTransition("jump", "jump", 0);
		animator.AddTransition("idle", "StandAlone", 0);

		Spot("talk|bite", 1.2f, 2.6f, 1, 1);
		Spot("dance|feed", 0, 1.2f, 1.6f, 1);
		Spot("feather", -1.6f, 1.6f, 1, 1.6f);
		Spot("jump", 0, 0.2f, 1, 0.6f);

		demo.peacock.featherBlastParticles = Make("FeatherBlast", bird.transform);
		demo.peacock.featherParticles = new[] { Add<ParticleSystem>("Feathers1", bird.transform), Add<ParticleSystem>("Feathers2", bird.transform) };

		demo.flyAroundPointTransform = Make("FlyAroundPoint").transform;
		demo.leftShadow = Shadow("LeftShadow", -0.3f);
		demo.rightShadow = Shadow("RightShadow", 0.3f);

		// Insects are thrown from beside the camera and land around the target point.
		demo.insectPrefab = new GameObject("Insect");
		demo.insectsParet = insects = Make("Insects").transform;
		demo.targetInsectPoint = Make("InsectTarget").transform;
		demo.targetInsectPoint.position = new Vector3(0.5f, 0, -1);
		demo.insectObject = Make("InsectBag", null, false).transform;

		rain = demo.rainController = Add<RainEffect>("Rain");
		rain.rainDuration = 2;
		rain.lightningPosibility = 2;
		// Status reports rain as on while any of these three is playing.
		rain.rainParticles = Enumerable.Range(0, 3).Select(i => Add<ParticleSystem>("Rain" + i, rain.transform)).ToList();
		rain.rainObject = Make("Lightning", null, false);
		rain.sunLight = Add<Light>("Sun");
		rain.sunLight.intensity = 0.5f;

		SpriteManager symbols = Add<SpriteManager>("SpriteManager");
		symbols.openSymbol = new Sprite { name = "Open" };
		symbols.closeSymbol = new Sprite { name = "Close" };

		// The UI: cracks over the screen, the bottom option panel with its two scrollers (the outfit
		// one with the bird's parts it dresses), the trick buttons and the ad pop-up.
		Transform canvas = Make("Canvas").transform;
		// Both the crack parent and each crack image start inactive. Status shows the fill of the
		// first crack only while both are active.
		cracks = demo.crackHandler = Add<CrackHandler>("Cracks", canvas, false);
		cracks.crackImagesParent = cracks.transform;
		cracks.animCurve = AnimationCurve.Linear(0, 0, 1, 1);
		cracks.crackImages = Enumerable.Range(0, 3).Select(i => Add<Image>("Crack" + i, cracks.transform, false)).ToList();

		// Adding a RectTransform replaces the object's plain Transform, so demo.parent is the
		// panel's own transform.
		demo.parent = Make("OptionPanel").AddComponent<RectTransform>();
		demo.parent.parent = canvas;
		demo.parent.anchoredPosition3D = new Vector3(0, demo.minMaxY.x, 0);
		ButtonFor("Options", demo.parent, demo.AnimatePanelInOut);
		// The same Close image serves as panelButton for both scroller panels.
		Image close = ButtonFor("Close", demo.parent, demo.HideOptions).image;
		Button envButton = ButtonFor("Sceneries", demo.parent, demo.SelectEnvironment);
		demo.buttonEnv = envButton.image;
		EnvironmentButton envPicture = envButton.gameObject.AddComponent<EnvironmentButton>();
		envPicture.environmentImages = sceneries.Select(s => new Sprite { name = s + "Picture" }).ToList();
		demo.buttonCloth = ButtonFor("Outfits", demo.parent, demo.SelectClothes).image;

		envPanel = demo.envScroller = Add<PanelEnvironment>("EnvironmentScroller", demo.parent, false);
		envPanel.controller = demo;
		envPanel.thisPanel = envPanel.gameObject.AddComponent<CanvasGroup>();
		envPanel.inCurve = envPanel.outCurve = AnimationCurve.Linear(0, 0, 1, 1);
		envPanel.panelButton = close;
		envPanel.allEnvironments = scenery;
		for (int i = 0; i < sceneries.Length; i++)
		{
			// The loop variable is copied so each lambda keeps its own index. If the lambdas
			// captured i, every button would see 4 once the loop ends.
			int index = i;
			ButtonFor(sceneries[i], envPanel.transform, () => { envPanel.SetEnvironment(index.ToString()); envPicture.SetCurrentEnvironment(index); });
		}

		PanelClothes clothes = clothPanel = demo.clothScroller = Add<PanelClothes>("ClothScroller", demo.parent, false);
		clothes.controller = demo;
		clothes.thisPanel = clothes.gameObject.AddComponent<CanvasGroup>();
		clothes.inCurve = clothes.outCurve = AnimationCurve.Linear(0, 0, 1, 1);
		clothes.panelButton = close;
		for (int i = 0; i < outfits.Length; i++)
		{
			// Copied for the same reason as index above, already in the string form that SetCloth
			// takes.
			string index = i.ToString();
			ButtonFor(outfits[i], clothes.transform, () => clothes.SetCloth(index));
		}
		clothes.textureRerences = outfits.Select(o => new PeacockClothProps
		{
			boduTexture = new Texture { name = o + "Body" },
			robTexture = new Texture { name = o + "Rob" },
			tailTexture = new Texture { name = o + "Tail" },
			crestTexture = new Texture { name = o + "Crest" }
		}).ToList();
		clothes.Lhand = Part<SkinnedMeshRenderer>("LeftHand");
		clothes.Rhand = Part<SkinnedMeshRenderer>("RightHand");
		clothes.body = Part<SkinnedMeshRenderer>("Body");
		clothes.crest = Part<SkinnedMeshRenderer>("Crest");
		clothes.tail = Part<SkinnedMeshRenderer>("Tail");
		clothes.head = Part<SkinnedMeshRenderer>("Head");
		clothes.rob = Part<SkinnedMeshRenderer>("Rob");
		clothes.rob2 = Part<MeshRenderer>("Rob2");
		clothes.allTails = new List<SkinnedMeshRenderer> { Part<SkinnedMeshRenderer>("Tail1"), Part<SkinnedMeshRenderer>("Tail2") };

		Transform trickBar = Make("Tricks", canvas).transform;
		// Every lambda captures its own t from Select. The feed button is added after these, so
		// allButtons holds 8 buttons, and Status counts how many of them are enabled.
		List<Button> all = tricks.Select(t => ButtonFor(t, trickBar, () => demo.PerformAnimation(t))).ToList();
		all.Add(demo.insectsButton = ButtonFor("feed", trickBar, demo.ThrowInsect));
		demo.allButtons = all.ToArray();

		UnityAdsManager ads = Add<UnityAdsManager>("AdsManager");
		ads.peacock = demo.gameObject;
		ads.showAdPopUp = Make("AdPopUp", canvas, false);
		AdvertisePopUp popUp = ads.showAdPopUp.AddComponent<AdvertisePopUp>();
		timer = popUp.timerText = Add<Text>("Timer", ads.showAdPopUp.transform);
		ButtonFor("WatchAd", ads.showAdPopUp.transform, ads.ShowUnityAd);

		// This one frame sends Awake, OnEnable and Start to the active behaviours and runs their
		// first Update. Objects built inactive wait for a later frame after they are turned on.
		Engine.Frame();
	}

	/// <summary>
	/// The active state is set before any component is added, so a component added later to an
	/// inactive object is not woken by the next frame.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		gameObject.SetActive(active);
		return gameObject;
	}

	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>A part of the bird that wears an outfit, with two materials.</summary>
	T Part<T>(string name) where T : Renderer, new()
	{
		T part = Add<T>(name, bird.transform);
		// Status reads the _MainTex texture of the first material. Until an outfit sets one, that
		// field is empty.
		part.materials = new[] { new Material(), new Material() };
		return part;
	}

	void Spot(string name, float x, float y, float width, float height)
	{
		// Layer 8 puts the box in demo.layer's mask. The box is centred on its position, 1 unit
		// deep.
		BoxCollider spot = Add<BoxCollider>(name, bird.transform);
		spot.gameObject.layer = 8;
		spot.transform.position = new Vector3(x, y, 0);
		spot.size = new Vector3(width, height, 1);
		spots[name] = spot;
	}

	GameObject Shadow(string name, float x)
	{
		// "LeftShadow" gives "LeftLeg", an object under the bird at height 0.4. The shadow itself
		// has no parent.
		Transform leg = Make(name.Replace("Shadow", "Leg"), bird.transform).transform;
		leg.position = new Vector3(x, 0.4f, 0);
		MatchLegs shadow = Add<MatchLegs>(name);
		shadow.legTarget = leg;
		shadow.sizeMinMax = new Vector2(1, 0.5f);
		shadow.heightMinMax = new Vector2(0.4f, 2);
		return shadow.gameObject;
	}

	Button ButtonFor(string name, Transform parent, Action click)
	{
		Button button = Add<Button>(name, parent);
		button.image = button.gameObject.AddComponent<Image>();
		// Press runs this stored action, not anything on the button component.
		buttons[name] = (button, click);
		return button;
	}

	public void Tap(float x, float y)
	{
		// The touch lasts only the frame run next, because the frame clears queued input at its
		// end.
		Input.QueueTouch(new Vector2(x, y));
		Engine.Frame();
	}

	/// <summary>
	/// The camera sits at (0, 1, -10), at 100 pixels a unit, with the screen centre at (360, 640).
	/// The feather spot at (-1.6, 1.6) lands at pixel (200, 700).
	/// </summary>
	public Vector3 SpotPixel(string name) => camera.WorldToScreenPoint(spots[name].transform.position);

	public void TapSpot(string name)
	{
		Vector3 pixel = SpotPixel(name);
		Tap(pixel.x, pixel.y);
	}

	/// <summary>Ignored while the button is disabled or not on screen, as the engine does.</summary>
	public void Press(string name)
	{
		(Button button, Action click) = buttons[name];
		// Even an ignored press still runs a frame, so time moves on.
		if (button.enabled && button.gameObject.activeInHierarchy)
			click();
		Engine.Frame();
	}

	public void Key(KeyCode key)
	{
		Input.QueueKey(key);
		Engine.Frame();
	}

	public void Wait(float seconds)
	{
		// At 1/60 s a frame, 2 seconds runs 120 frames. A wait of 0.005 s rounds to 0 frames, so
		// it runs none.
		for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
			Engine.Frame();
	}

	public string State()
	{
		if (!bird.activeSelf)
			return "off";
		// The fixed states come first, then the tricks. A current state outside this list makes
		// First throw.
		return new[] { "StandAlone", "angry", "feed" }.Concat(tricks).First(s => animator.GetCurrentAnimatorStateInfo(0).IsName(s));
	}

	/// <summary>One line of what the screen shows.</summary>
	public string Status()
	{
		Color sky = camera.backgroundColor;
		// Prints the group's alpha with two decimals, or "off" while the scroller's own object is
		// inactive.
		string Scroller(MonoBehaviour scroller, CanvasGroup group) => scroller.gameObject.activeSelf ? group.alpha.ToString("0.00") : "off";
		// Invariant culture makes every decimal print with a dot, whatever the machine's locale.
		return string.Format(CultureInfo.InvariantCulture,
			"bird {0} | scenery {1} | outfit {2} | sky {3:0.00} {4:0.00} {5:0.00} | sun {6:0.00} | rain {7} | lightning {8} | cracks {9} | insects {10} | panel {11:0} | sceneries {12} | outfits {13} | pop-up {14} | buttons {15}/{16} on",
			State(), string.Join(",", scenery.Where(s => s.activeSelf).Select(s => s.name)),
			clothPanel.body.materials[0].GetTexture("_MainTex")?.name, sky.r, sky.g, sky.b, rain.sunLight.intensity,
			rain.rainParticles.Any(p => p.isPlaying) ? "on" : "off", rain.rainObject.activeSelf ? "on" : "off",
			cracks.crackImages[0].gameObject.activeInHierarchy ? cracks.crackImages[0].fillAmount.ToString("0.00") : "off",
			UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.parent == insects), demo.parent.anchoredPosition3D.y,
			Scroller(envPanel, envPanel.thisPanel), Scroller(clothPanel, clothPanel.thisPanel),
			timer.gameObject.activeInHierarchy ? timer.text : "off", demo.allButtons.Count(b => b.enabled), demo.allButtons.Length);
	}
}
