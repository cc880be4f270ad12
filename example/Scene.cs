// The engine's part, 1 of 3: the game's scene, built in code as the scene file would hold it. Every src component
// sits where the game uses it, with the fields, references, names and layout its code expects. Placeholder art:
// plainly coloured 4x4 textures, named audio clips. UI: 1 world unit = 1 pixel, far above the 3D world.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Build fills these references, and the command code uses them, for example UICameraObject to
	/// project UI points to the screen.
	/// </summary>
	public static GameObject UIRootObject, UICameraObject, ARCamera, Doll, DressMode, PlayMode;
	public static UIController UI;
	public static DressupHandler Handler;
	public static DressController Dress;
	public static PlayController Play;

	/// <summary>An object under parent at local pos with its components; public arrays, lists and strings left
	/// unset are empty (as Unity's serializer gives them); box colliders in the UI are button-sized (80 x 50 px).</summary>
	public static GameObject Make(string name, GameObject parent, Vector3 pos, params Type[] components)
	{
		// A null parent leaves the object at the scene root, and its position is then a world
		// position.
		GameObject go = new GameObject(name);
		bool ui = false;
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			// The whole parent chain is searched, so any depth below the UIRoot counts as UI.
			for (Transform t = parent.transform; t != null; t = t.parent)
				ui |= t.GetComponent<UIRoot>() != null;
		}
		go.transform.localPosition = pos;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		foreach (Type type in components)
		{
			Component c = go.AddComponent(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type ft = f.FieldType;
				// Only null fields that are not readonly are filled. Values the component sets
				// itself are kept, and other field types stay null.
				if (f.GetValue(c) != null || f.IsInitOnly)
					continue;
				if (ft == typeof(string))
					f.SetValue(c, string.Empty);
				else if (ft.IsArray)
					f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(c, Activator.CreateInstance(ft));
			}
			// Colliders outside the UI keep their default size. Build sets world colliders such as
			// Ground and BalloonHit by hand.
			if (c is BoxCollider && ui)
				((BoxCollider)c).size = new Vector3(80, 50, 2);
		}
		return go;
	}

	// A 4x4 texture running from colour a on the left to b on the right (plain when a == b).
	static Texture2D Art(string name, Color a, Color b)
	{
		// Components added with AddComponent directly, not through Make, get none of this field
		// filling. That is why Build sets some of their lists itself, such as
		// DataController.TempButtons.
		Texture2D t = new Texture2D(4, 4);
		t.name = name;
		for (int x = 0; x < 4; x++)
			for (int y = 0; y < 4; y++)
				t.SetPixel(x, y, Color.Lerp(a, b, x / 3f));
		t.Apply();
		return t;
	}

	/// <summary>Clears the engine, builds the whole scene and runs its first frames (a new start of the game).</summary>
	public static void Build()
	{
		Engine.Clear();
		// A new start: the game's own static state as a fresh process has it.
		CameraController.knownTrackers = null;
		GroupHighlight.highlit = null;
		ColorButtonPicker.selectedButtons = null;
		CameraRenderTexture.customImage = null;
		CameraRenderTexture.hasCustomImage = false;
		EtceteraBridge.pName = null;

		// UIController.instance is set in its Start, and the dress studio reads it when enabled: it starts first.
		UI = Make("UIController", null, Vector3.zero, typeof(UIController)).GetComponent<UIController>();
		// The state is set before the first frame runs, so the controller's Start sees INTRO.
		UI.cState = UIController.GameState.INTRO;
		Engine.Frame();

		// Art.
		Color white = Color.white, skinTone = new Color(0.78f, 0.66f, 0.55f), hairColor = new Color(1, 1, 0);
		Color shoeColor = new Color(0.15f, 0.39f, 0.55f);
		// Each of the four hues feeds one own print, one print, one pattern and one face, so all
		// four sets line up by index.
		Color[] hues = { new Color(1, 0.4f, 0.7f), new Color(0.5f, 0.3f, 1), new Color(0.3f, 0.8f, 1), new Color(1, 0.8f, 0.3f) };
		List<Texture> ownPrints = new List<Texture>(), prints = new List<Texture>(), patterns = new List<Texture>();
		Texture[] faces = new Texture[4];
		for (int i = 0; i < 4; i++)
		{
			ownPrints.Add(Art("ownprint" + i, hues[i], white));
			prints.Add(Art("print" + i, white, hues[i]));
			patterns.Add(Art("pattern" + i, hues[i], Color.black));
			faces[i] = Art("face" + i, skinTone, hues[i]);
		}
		// Each colour picker samples this red-to-blue strip where it is touched.
		Texture2D spectrum = Art("spectrum", Color.red, Color.blue);

		// The AR side: the AR camera looks down on the ground at 45 degrees; the dress studio's anchors hang in front of it.
		ARCamera = Make("ARCamera", null, new Vector3(0, 10, -10), typeof(Camera), typeof(CameraController));
		// The MainCamera tag makes this the camera Camera.main returns, which Commands.ScreenPoint
		// uses for world objects.
		ARCamera.tag = "MainCamera";
		ARCamera.transform.rotation = Quaternion.Euler(45, 0, 0);
		// Both anchors are children of the AR camera, so they move and turn with it.
		GameObject hold = Make("PrincessHoldPos", ARCamera, new Vector3(0, -1.5f, 4));
		GameObject head = Make("PrincessHeadPos", ARCamera, new Vector3(0, -3, 2.5f));
		// A box 1 unit tall centred at y = -0.5 spans y -1 to 0, so its top face is the ground
		// plane at y = 0.
		Make("Ground", null, new Vector3(0, -0.5f, 0), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		Make("ImageTarget", null, Vector3.zero, typeof(ImageTargetBehaviour), typeof(ModifiedTrackableEventHandler)).GetComponent<ImageTargetBehaviour>().size = new Vector2(10, 10);
		GameObject customTarget = Make("CustomTarget", null, Vector3.zero, typeof(ImageTargetBehaviour), typeof(ModifiedTrackableEventHandler));
		customTarget.GetComponent<ImageTargetBehaviour>().size = new Vector2(10, 10);
		GameObject builder = Make("UserDefinedTargetBuilder", null, Vector3.zero, typeof(UserDefinedTargetBuildingBehaviour), typeof(DefinedTargetListener));

		// The doll, on model 0 of each kind, with the dress studio and play studio controllers as children.
		Doll = Make("AllPrincess", null, Vector3.zero, typeof(DressupHandler), typeof(Animation), typeof(AudioSource), typeof(NavMeshAgent), typeof(PlayAnimationOnAnimEvent));
		Handler = Doll.GetComponent<DressupHandler>();
		DressMode = Make("DressMode", Doll, Vector3.zero, typeof(DressController));
		PlayMode = Make("PlayMode", Doll, Vector3.zero, typeof(AudioSource), typeof(PlayController));
		// PlayMode starts inactive, so only the dress studio's controller is live at start; the
		// PLAYSTUDIO button shows it later.
		PlayMode.active = false;
		Dress = DressMode.GetComponent<DressController>();
		Play = PlayMode.GetComponent<PlayController>();
		BoxCollider balloonHit = Make("BalloonHit", Doll, Vector3.zero, typeof(BoxCollider)).GetComponent<BoxCollider>();
		// Centred at y = 0.5 and 1 unit tall, the hit box spans y 0 to 1 above the doll's feet.
		balloonHit.center = new Vector3(0, 0.5f, 0);
		balloonHit.size = new Vector3(0.6f, 1, 0.6f);
		Handler.Dresses = Models(Doll, "DressModel", 4);
		Handler.Hairs = Models(Doll, "HairModel", 4);
		Handler.Shoes = Models(Doll, "ShoeModel", 3);
		// With a count of 1, Models adds no index, so the object is named plain "Skin" and is the
		// array's only entry.
		Handler.Skin = Models(Doll, "Skin", 1)[0];
		for (int i = 0; i < 4; i++)
			Handler.Dresses[i].renderer.material.SetTexture("_FaceTex", ownPrints[i]);
		Handler.Hairs[0].renderer.material.color = hairColor;
		Handler.Shoes[0].renderer.material.color = shoeColor;
		Handler.Skin.renderer.material.mainTexture = faces[0];
		Handler.Skin.renderer.material.color = skinTone;
		Handler.faces = faces;
		Handler.DressTextures = patterns;
		Handler.DressTexturePrints = prints;
		// Index 0 matches Models, which leaves only the first model of each kind active.
		Handler.DressIndex = Handler.HairIndex = Handler.ShoeIndex = 0;
		Handler.activeDressColor = white;
		Handler.activeDress2Color = Color.black;
		Handler.activeHairColor = hairColor;
		Handler.activeSkinTone = skinTone;
		Handler.activeShoeColor = shoeColor;
		Handler.dressModeObject = Dress;
		Handler.play = Play;
		Animation dollAnim = Doll.animation;
		// The clip name matches the first entry of animationList below.
		dollAnim.clip = new AnimationClip { name = "idle_01" };
		dollAnim.Play();
		NavMeshAgent agent = Doll.GetComponent<NavMeshAgent>();
		// The agent starts disabled.
		agent.enabled = false;
		PlayAnimationOnAnimEvent animEvents = Doll.GetComponent<PlayAnimationOnAnimEvent>();
		animEvents.animationObject = dollAnim;
		animEvents.animationList = new string[] { "idle_01", "twirl", "wave" };

		// The studios' world parts; templates are prefabs, out of the scene.
		GameObject dressLight = Make("DressLight", Make("DressStudio", null, Vector3.zero), new Vector3(0, 12, -6));
		GameObject playStudio = Make("PlayStudio", null, Vector3.zero);
		GameObject[] playLights = { Make("PlayLight1", playStudio, new Vector3(-4, 8, 0)), Make("PlayLight2", playStudio, new Vector3(4, 8, 0)) };
		GameObject floor = Make("DiscoFloor", playStudio, Vector3.zero, typeof(ChangeDiscoFloorColors));
		floor.GetComponent<ChangeDiscoFloorColors>().colorChangeRate = 0.5f;
		for (int i = 0; i < 4; i++)
			Make("Pane" + i, floor, new Vector3(i % 2 * 2 - 1, 0.01f, i / 2 * 2 - 1), typeof(Renderer));
		GameObject ball = Make("BeachBall", playStudio, new Vector3(3, 0.5f, 2), typeof(Rigidbody), typeof(BoxCollider), typeof(Renderer), typeof(LockPosition), typeof(BeachBall));
		ball.rigidbody.useGravity = false;
		ball.rigidbody.drag = 0.1f;
		LockPosition ballLock = ball.GetComponent<LockPosition>();
		// With gravity off, the lock holds the ball's height at 0.5, its resting centre.
		ballLock.lockY = true;
		ballLock.initialY = 0.5f;
		GameObject balloon = Make("Balloon", null, new Vector3(0, 5, 0), typeof(Renderer));
		// The balloon template is made at the scene root and handed to Engine.Prefab before the
		// spawner takes it as balloonPrefab.
		Engine.Prefab(balloon);
		Make("Balloons", playStudio, new Vector3(0, 6, 6), typeof(BalloonSpawner)).GetComponent<BalloonSpawner>().balloonPrefab = balloon;
		GameObject discoBall = Make("DiscoBall", playStudio, new Vector3(0, 7, 3), typeof(Animation), typeof(LoopAnimation));
		discoBall.animation.clip = new AnimationClip { name = "spin" };
		GameObject[] spots = { Make("Spot0", playStudio, new Vector3(-3, 6, 4)), Make("Spot1", playStudio, new Vector3(0, 6, 4)), Make("Spot2", playStudio, new Vector3(3, 6, 4)) };
		CycleActive cycler = Make("Cycler", playStudio, Vector3.zero, typeof(CycleActive)).GetComponent<CycleActive>();
		cycler.cycleObjects = spots;
		// The animation names pair with the spots by index: Spot0 with spin, Spot1 with sway,
		// Spot2 with bounce.
		cycler.cycleAnimations = new string[] { "spin", "sway", "bounce" };
		cycler.animationObject = discoBall;
		// The whole play studio starts inactive; PlayUI's EnableOtherOnEnable lists it, so showing
		// the play UI brings it back.
		playStudio.SetActiveRecursively(false);
		GameObject[] confetti = new GameObject[4];
		// The loop starts at 1, so confetti[0] stays null and only entries 1 to 3 are templates.
		for (int i = 1; i < 4; i++)
		{
			confetti[i] = Make("Confetti" + i, null, new Vector3(0, 6, 0), typeof(Renderer));
			Engine.Prefab(confetti[i]);
		}

		// The UI: a root far above the world, its camera "Camera" looking along +z, 1 unit = 1 pixel.
		UIRootObject = Make("UIRoot", null, new Vector3(0, 1000, 0), typeof(UIRoot));
		UICameraObject = Make("Camera", UIRootObject, new Vector3(0, 0, -50), typeof(Camera), typeof(UICamera));
		Camera uiCam = UICameraObject.camera;
		// Half the screen height as orthographic size makes one unit one pixel: a 720 px high
		// screen gives 360.
		uiCam.orthographicSize = Screen.height / 2f;
		GameObject intro = Make("IntroPanel", UIRootObject, Vector3.zero, typeof(HideOnStateNew));
		intro.GetComponent<HideOnStateNew>().hideOnState = UIController.GameState.INTRO;
		intro.GetComponent<HideOnStateNew>().inverse = true;
		Label(intro, "IntroLabel", 0, 60, "Dress up your princess!");
		// The START button is the one that moves the game from INTRO to Dress.
		Make("START", intro, new Vector3(0, -120), typeof(BoxCollider), typeof(ChangeStateOnClick)).GetComponent<ChangeStateOnClick>().newState = UIController.GameState.Dress;
		// The warning is a direct child of the root. Its HideOnStateNew is added by AddComponent,
		// so Make's field filling doesn't apply to it. It starts inactive.
		GameObject noTracker = Label(UIRootObject, "NoTrackerWarning", 0, 200, "Point the camera at the card");
		noTracker.AddComponent<HideOnStateNew>().hideOnState = UIController.GameState.Dress;
		noTracker.active = false;

		// Dress UI: the top menu, the hide toggle and the lower choice panels.
		GameObject dressUI = Make("DressUI", UIRootObject, Vector3.zero);
		GameObject top = Make("TopChoices", dressUI, new Vector3(0, 320));
		string[] menu = { "SHOWHAIR", "SHOWDRESS", "SHOWSKIN", "SHOWSHOE", "SAVEDRESS" };
		for (int i = 0; i < menu.Length; i++)
			Make(menu[i], top, new Vector3(-560 + 95 * i, 0), typeof(BoxCollider), typeof(UIButtonChoice));
		// Send points the button's SendMessageOnTap at the doll with the given message and returns
		// the button, so it can wrap Make inline.
		Send(Make("SAVEDEVICE", top, new Vector3(-85, 0), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "SaveDress");
		Send(Make("LOADDEVICE", top, new Vector3(10, 0), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "LoadDress");
		GameObject cameraModeButton = Make("CAMERAMODE", top, new Vector3(105, 0), typeof(BoxCollider), typeof(HideShowOnTap));
		GameObject playButton = Make("PLAYSTUDIO", top, new Vector3(200, 0), typeof(BoxCollider), typeof(HideShow), typeof(ChangeStateOnClick), typeof(AudioOnTap));
		GameObject hideToggle = Make("HIDECHOICES", dressUI, new Vector3(540, 320), typeof(BoxCollider), typeof(UIButtonChoice));
		Make("SHOWCHOICES", dressUI, new Vector3(-600, 250), typeof(BoxCollider), typeof(UIButtonChoice));
		// The lower background sits at the same height, y = -290, as the four choice panels it
		// stands behind.
		GameObject lower = Make("LowerBackground", UIRootObject, new Vector3(0, -290), typeof(UISprite), typeof(ResizeByScreen));
		lower.GetComponent<ResizeByScreen>().scaleWidth = true;
		// TapHint watches the lower background through HideIfTargetActive, with inverse set.
		HideIfTargetActive tapHint = Label(dressUI, "TapHint", 0, 250, "Pick a menu above").AddComponent<HideIfTargetActive>();
		tapHint.target = lower;
		tapHint.inverse = true;

		GameObject hairs = Make("HairChoices", UIRootObject, new Vector3(0, -290));
		GameObject hairSeed = Seed("HAIR00", Make("HairGrid", hairs, new Vector3(-560, 0), typeof(UIGrid)), GroupHighlight.Group.HairStyle);
		Make("Sprite (hair)", hairSeed, Vector3.zero, typeof(UISprite));
		Send(Make("PREVHAIR", hairs, new Vector3(-200, 0), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "SetPrevHairModel");
		Send(Make("NEXTHAIR", hairs, new Vector3(-110, 0), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "SetNextHairModel");
		// HairSwatch00 to 03 sit at x 0, 90, 180 and 270 inside HairColors. The first colour is
		// the starting hair colour given to the handler.
		Swatches(Make("HairColors", hairs, new Vector3(20, 0)), "HairSwatch", ColorButtonPicker.ColorType.Hair, 0, hairColor, new Color(0.45f, 0.25f, 0.1f), Color.black, new Color(0.9f, 0.2f, 0.1f));
		Picker("ColorPicker", hairs, 420, 0, spectrum);

		GameObject dresses = Make("DressChoices", UIRootObject, new Vector3(0, -290));
		// DressPattern is made without a parent, so the seed and buttons below can name it as
		// their receiver before it is placed.
		GameObject dressPattern = Make("DressPattern", null, Vector3.zero);
		// The extra SendMessageOnTap type is passed through Seed's params, so the copied dress
		// style buttons message DressPattern as well as acting as choices.
		Send(Seed("DRESS00", Make("DressGrid", dresses, new Vector3(-560, 40), typeof(UIGrid)), GroupHighlight.Group.DressStyle, typeof(SendMessageOnTap)), dressPattern, "SetStyleText");
		Send(Make("PREVDRESS", dresses, new Vector3(-200, 40), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "SetPrevDressModel");
		Send(Make("NEXTDRESS", dresses, new Vector3(-110, 40), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "SetNextDressModel");
		Send(Seed("DRESSPRINT00", Make("PrintGrid", dresses, new Vector3(-20, 40), typeof(UIGrid)), GroupHighlight.Group.DressPrintStyle, typeof(SendMessageOnTap)), dressPattern, "SetPrintText");
		Send(Make("PREVTEXTURE", dresses, new Vector3(340, 40), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "SetPrevDressTexture");
		Send(Make("NEXTTEXTURE", dresses, new Vector3(430, 40), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "SetNextDressTexture");
		Send(Seed("DRESSPATTERN00", Make("PatternGrid", dresses, new Vector3(-560, -40), typeof(UIGrid)), GroupHighlight.Group.DressPatternStyle, typeof(SendMessageOnTap)), dressPattern, "SetPattern");
		GameObject patternControls = Make("PatternControls", dresses, new Vector3(-120, -40));
		Picker("DressColorPicker", patternControls, 0, 0, spectrum);
		Picker("DressColor2Picker", patternControls, 180, 0, spectrum);
		// The first primary swatch is white and the first secondary swatch is black, the same as
		// the handler's starting dress colours.
		Swatches(patternControls, "DressSwatch", ColorButtonPicker.ColorType.DressPrimary, 340, white, hues[0], hues[2]);
		Swatches(Make("Dress2Colors", patternControls, new Vector3(-300, 150)), "Dress2Swatch", ColorButtonPicker.ColorType.DressSecondary, 0, Color.black, hues[1], hues[3]);
		// After the pattern controls, so its OnEnable decides their state when the panel is shown.
		dressPattern.transform.parent = dresses.transform;
		dressPattern.transform.localPosition = new Vector3(300, 110);
		// CheckIfPattern is added with AddComponent after the reparenting, so all its fields are
		// set here by hand.
		CheckIfPattern check = dressPattern.AddComponent<CheckIfPattern>();
		check.toggleIfPattern = patternControls;
		check.printText = Label(dressPattern, "PrintText", 0, 0, "Prints").GetComponent<UILabel>();
		check.patternText = Label(dressPattern, "PatternText", 0, 0, "Patterns").GetComponent<UILabel>();
		// The three labels share the local point (0, 0) under DressPattern.
		check.styleText = Label(dressPattern, "StyleText", 0, 0, "Styles").GetComponent<UILabel>();

		GameObject skins = Make("SkinChoices", UIRootObject, new Vector3(0, -290));
		Seed("SKIN00", Make("SkinGrid", skins, new Vector3(-560, 0), typeof(UIGrid)), GroupHighlight.Group.FaceStyle);
		Send(Make("PREVFACE", skins, new Vector3(-200, 0), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "SetPrevFace");
		Send(Make("NEXTFACE", skins, new Vector3(-110, 0), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "SetNextFace");
		Swatches(Make("SkinColors", skins, new Vector3(20, 0)), "SkinSwatch", ColorButtonPicker.ColorType.Skin, 0, skinTone, new Color(1, 0.87f, 0.77f), new Color(0.55f, 0.38f, 0.26f), new Color(0.36f, 0.22f, 0.14f));
		Picker("SkinColorPicker", skins, 420, 0, spectrum);

		GameObject shoes = Make("ShoeChoices", UIRootObject, new Vector3(0, -290));
		// SHOE00 uses the Other group, with otherGroupNum 1 set on its GroupHighlight.
		Seed("SHOE00", Make("ShoeGrid", shoes, new Vector3(-560, 0), typeof(UIGrid)), GroupHighlight.Group.Other).GetComponent<GroupHighlight>().otherGroupNum = 1;
		Send(Make("PREVSHOE", shoes, new Vector3(-200, 0), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "SetPrevShoeModel");
		Send(Make("NEXTSHOE", shoes, new Vector3(-110, 0), typeof(BoxCollider), typeof(SendMessageOnTap)), Doll, "SetNextShoeModel");
		// Shoes get a picker but no swatches.
		Picker("ShoeColorPicker", shoes, 420, 0, spectrum);

		// The data panel; the DataController object comes last so its OnEnable acts after its siblings are shown.
		GameObject data = Make("DataChoices", UIRootObject, Vector3.zero);
		// Like DressPattern, DataController is made unparented, so the buttons below can target it
		// before it is placed and given its component.
		GameObject dataObject = new GameObject("DataController");
		GameObject introInfo = Label(data, "IntroInfo", 0, 100, "Save your princess, or load one");
		GameObject saveTop = Send(Make("SAVETOP", data, new Vector3(-100, 200), typeof(BoxCollider), typeof(SendMessageOnTap)), dataObject, "OnSaveButton");
		// LOADTOP uses SendMessageOnClick2, which takes a target Transform and a message, unlike
		// the other buttons' SendMessageOnTap.
		GameObject loadTop = Make("LOADTOP", data, new Vector3(100, 200), typeof(BoxCollider), typeof(SendMessageOnClick2));
		loadTop.GetComponent<SendMessageOnClick2>().target = dataObject.transform;
		loadTop.GetComponent<SendMessageOnClick2>().message = "OnLoadButton";
		GameObject close = Make("BTN_DATACLOSE", data, new Vector3(300, 200), typeof(BoxCollider), typeof(UIButtonChoice));
		GameObject back = Send(Make("BACK", data, new Vector3(-300, -200), typeof(BoxCollider), typeof(SendMessageOnTap)), dataObject, "GoBack");
		GameObject saveSlot = Send(Make("SAVESLOT", data, new Vector3(-100, -200), typeof(BoxCollider), typeof(SendMessageOnTap)), dataObject, "SavePrincessSlot");
		GameObject loadSlot = Send(Make("LOADSLOT", data, new Vector3(100, -200), typeof(BoxCollider), typeof(SendMessageOnTap)), dataObject, "LoadPrincessSlot");
		// DebugLoading is added by AddComponent and reads its number from the LOADSLOT button's
		// SendMessageOnTap.
		DebugLoading debug = Label(data, "DebugLabel", 300, -200, "").AddComponent<DebugLoading>();
		debug.textLabel = debug.GetComponent<UILabel>();
		debug.princessNumber = loadSlot.GetComponent<SendMessageOnTap>();
		GameObject slotPanel = Make("SlotPanel", Make("SlotStrip", data, new Vector3(-300, 0)), Vector3.zero, typeof(UIPanel), typeof(UIDraggablePanel), typeof(LevelSelectSlideSnap));
		// The clip range is centred on the panel and is 1000 wide by 200 high.
		slotPanel.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 1000, 200);
		GameObject slotGrid = Make("SlotGrid", slotPanel, Vector3.zero, typeof(UIGrid));
		LevelSelectSlideSnap snap = slotPanel.GetComponent<LevelSelectSlideSnap>();
		snap.uiGridSorter = slotGrid.GetComponent<UIGrid>();
		snap.uiPanelSorter = slotPanel.GetComponent<UIPanel>();
		snap.uiPanelTransform = slotPanel.transform;
		snap.loadButton = loadSlot.GetComponent<SendMessageOnTap>();
		snap.saveButton = saveSlot.GetComponent<SendMessageOnTap>();
		// The template slot: a label, its button, and a mini doll that previews the design.
		GameObject slot = Make("NewPrincessButton", slotGrid, Vector3.zero, typeof(PrincessSaveNode));
		Label(slot, "Label", 0, -60, "NEW PRINCESS");
		PrincessSaveNode node = slot.GetComponent<PrincessSaveNode>();
		node.myButton = Send(Make("Button", slot, Vector3.zero, typeof(BoxCollider), typeof(SendMessageOnTap)), dataObject, "SavePrincessSlot").GetComponent<SendMessageOnTap>();
		GameObject mini = Make("MiniDoll", slot, new Vector3(0, 40));
		node.Dresses = Models(mini, "MiniDress", 4);
		node.Hairs = Models(mini, "MiniHair", 4);
		node.Shoes = Models(mini, "MiniShoe", 3);
		node.Skin = Models(mini, "MiniSkin", 1)[0];
		node.faces = faces;
		node.DressTextures = patterns;
		node.DressTexturePrints = prints;
		node.DefaultDressTexturePrints = ownPrints;
		node.HairPanel = mini;
		// The slot shares the slide snap's load and save buttons, which are the bottom LOADSLOT
		// and SAVESLOT.
		node.loadButton = snap.loadButton;
		node.saveButton = snap.saveButton;
		dataObject.transform.parent = data.transform;
		DataController dc = dataObject.AddComponent<DataController>();
		dc.NewPrincessButton = slot;
		dc.mUiGrid = slotGrid.GetComponent<UIGrid>();
		dc.mUiDragPanel = slotPanel.GetComponent<UIDraggablePanel>();
		// The list is set here because DataController is added with AddComponent, so Make's
		// empty-list filling never runs for it.
		dc.TempButtons = new List<GameObject>();
		dc.backButton = back;
		dc.closeButton = close;
		dc.saveButtonBottom = saveSlot;
		dc.loadButtonBottom = loadSlot;
		dc.saveButtonTop = saveTop;
		dc.loadButtonTop = loadTop;
		dc.introInfo = introInfo;

		// Play UI: effects, actions, the way back, the screenshot and the custom target; it brings the play studio.
		GameObject playUI = Make("PlayUI", UIRootObject, Vector3.zero, typeof(EnableOtherOnEnable));
		// Enabling the play UI brings the play studio with it.
		playUI.GetComponent<EnableOtherOnEnable>().enableThese = new GameObject[] { playStudio };
		Seed("EFFECT00", Make("EffectGrid", playUI, new Vector3(-560, -310), typeof(UIGrid)), GroupHighlight.Group.Effects);
		Send(Make("NEXTCONFETTI", playUI, new Vector3(-200, -310), typeof(BoxCollider), typeof(SendMessageOnTap)), PlayMode, "NextConfetti");
		Seed("ACTION00", Make("ActionGrid", playUI, new Vector3(-100, -310), typeof(UIGrid)), GroupHighlight.Group.Actions);
		Send(Make("NEXTACTION", playUI, new Vector3(90, -310), typeof(BoxCollider), typeof(SendMessageOnTap)), PlayMode, "NextAction");
		// The two tabs carry UISlicedSprite, and these become the play controller's highlight
		// sprites.
		GameObject effectsTab = Send(Make("EffectsTab", playUI, new Vector3(200, -310), typeof(BoxCollider), typeof(UISlicedSprite), typeof(SendMessageOnTap)), PlayMode, "SelectEffect");
		GameObject actionsTab = Send(Make("ActionsTab", playUI, new Vector3(300, -310), typeof(BoxCollider), typeof(UISlicedSprite), typeof(SendMessageOnTap)), PlayMode, "SelectAction");
		GameObject dressButton = Make("DRESSSTUDIO", playUI, new Vector3(-560, 320), typeof(BoxCollider), typeof(ChangeStateOnClick), typeof(HideShow));
		Send(Make("SNAP", playUI, new Vector3(-460, 320), typeof(BoxCollider), typeof(SendMessageOnTap)), PlayMode, "TakeScreenShot");
		GameObject customButton = Make("CUSTOMTARGET", playUI, new Vector3(-360, 320), typeof(BoxCollider), typeof(HideShowOnTap));
		// The captured image beside its button, hidden while the helper is open: shown again, it takes the last capture.
		GameObject display = Make("CustomImageDisplay", playUI, new Vector3(-250, 320), typeof(Renderer), typeof(ResizeByScreen), typeof(CameraRenderTexture));
		ResizeByScreen resize = display.GetComponent<ResizeByScreen>();
		// The display is sized to 10 percent of the screen width. Its height follows from the
		// width, and yIsZ is set.
		resize.scaleWidth = resize.scaleHeightByWidth = resize.yIsZ = true;
		resize.percentWidth = 0.1f;
		// A plain grey texture stands in until a custom image has been captured.
		display.GetComponent<CameraRenderTexture>().questionableTexture = Art("questionable", Color.gray, Color.gray);
		// HideOnState is added with AddComponent to the ScanHint label.
		Label(playUI, "ScanHint", 0, 250, "Show the card to the camera").AddComponent<HideOnState>();
		// The whole play UI starts inactive; the PLAYSTUDIO button shows it.
		playUI.SetActiveRecursively(false);

		// Camera mode in the dress studio: it hides the dress UI while shown.
		GameObject cameraMode = Make("CameraModeUI", UIRootObject, Vector3.zero, typeof(DisableOthersOnEnable));
		// DisableOthersOnEnable lists the dress UI, the lower background and all five choice
		// panels.
		cameraMode.GetComponent<DisableOthersOnEnable>().hideThese = new GameObject[] { dressUI, lower, hairs, dresses, skins, shoes, data };
		Send(Make("SNAPDRESS", cameraMode, new Vector3(-560, 320), typeof(BoxCollider), typeof(SendMessageOnTap), typeof(ToggleColliderOnEnable)), DressMode, "TakeScreenShot");
		Send(Make("ZOOMHEAD", cameraMode, new Vector3(-460, 320), typeof(BoxCollider), typeof(SendMessageOnTap)), DressMode, "ZoomHead");
		Send(Make("ZOOMBODY", cameraMode, new Vector3(-360, 320), typeof(BoxCollider), typeof(SendMessageOnTap)), DressMode, "ZoomBody");
		// Leaving camera mode shows only the dress UI. The lower background and the choice panels
		// stay hidden until a menu button shows them again.
		HideShowOnTap exitCamera = Make("EXITCAMERA", cameraMode, new Vector3(-260, 320), typeof(BoxCollider), typeof(WaitCollider), typeof(HideShowOnTap)).GetComponent<HideShowOnTap>();
		exitCamera.hideThese = new GameObject[] { cameraMode };
		exitCamera.showThese = new GameObject[] { dressUI };
		cameraModeButton.GetComponent<HideShowOnTap>().showThese = new GameObject[] { cameraMode };

		// The custom target: the scanning helper with its quality label and capture button, in place of the captured image.
		GameObject helper = Make("CustomPickerHelper", UIRootObject, Vector3.zero);
		GameObject quality = Label(helper, "ScanQuality", 0, 250, "");
		// CAPTURE messages the builder object, which holds both the target builder and its
		// listener.
		Send(Make("CAPTURE", helper, new Vector3(400, -250), typeof(BoxCollider), typeof(SendMessageOnTap)), builder, "CaptureCustomImage");
		HideShowOnTap closeHelper = Make("CUSTOMCLOSE", helper, new Vector3(500, -250), typeof(BoxCollider), typeof(HideShowOnTap)).GetComponent<HideShowOnTap>();
		closeHelper.hideThese = new GameObject[] { helper };
		closeHelper.showThese = new GameObject[] { display };
		helper.SetActiveRecursively(false);
		// The custom target button and CUSTOMCLOSE swap the same two objects in opposite
		// directions: the helper in place of the display, and back.
		customButton.GetComponent<HideShowOnTap>().hideThese = new GameObject[] { display };
		customButton.GetComponent<HideShowOnTap>().showThese = new GameObject[] { helper };
		GameObject alert = Make("CustomPickerAlert", UIRootObject, Vector3.zero);
		Label(alert, "AlertText", 0, 100, "Not enough detail, try again");
		// The alert's only button, ALERTOK, hides the alert.
		Make("ALERTOK", alert, new Vector3(300, -250), typeof(BoxCollider), typeof(HideShowOnTap)).GetComponent<HideShowOnTap>().hideThese = new GameObject[] { alert };
		alert.SetActiveRecursively(false);
		DefinedTargetListener listener = builder.GetComponent<DefinedTargetListener>();
		// The listener gets the custom image target, the helper, the alert and the helper's
		// quality label, all made above.
		listener.customImageTarget = customTarget.GetComponent<ImageTargetBehaviour>();
		listener.customPickerHelper = helper;
		listener.customPickerAlertNegative = alert;
		listener.scanningQualityLabel = quality.GetComponent<UILabel>();

		// Screenshot and sharing.
		GameObject shots = Make("ScreenshotUI", UIRootObject, Vector3.zero, typeof(SocialPictureSharing));
		GameObject shotButtons = Make("ScreenshotButtons", shots, Vector3.zero);
		GameObject preview = Make("ScreenshotPreview", shotButtons, new Vector3(0, 50), typeof(Renderer));
		GameObject border = Make("ScreenshotBorder", shotButtons, new Vector3(0, 50), typeof(UISprite));
		string[] shotActions = { "SaveLocal", "SaveFacebook", "ClosePrompt" };
		for (int i = 0; i < 3; i++)
			Send(Make(shotActions[i].ToUpper(), shotButtons, new Vector3(-200 + 200 * i, -230), typeof(BoxCollider), typeof(SendMessageOnTap)), shots, shotActions[i]);
		GameObject saved = Label(shots, "SaveSuccessful", 0, 150, "Saved!");
		GameObject pending = Label(shots, "SavePending", 0, 150, "Posting...");
		GameObject flash = Make("WhiteFlash", shots, Vector3.zero, typeof(Renderer), typeof(WhiteFlash), typeof(ChangeDrawDepth));
		// The flash's draw depth is set to 3000.
		flash.GetComponent<ChangeDrawDepth>().depth = 3000;
		foreach (GameObject go in new GameObject[] { preview, border, shotButtons, saved, pending, flash })
			go.SetActiveRecursively(false);
		SocialPictureSharing sharing = shots.GetComponent<SocialPictureSharing>();
		sharing.uiRoot = UIRootObject.GetComponent<UIRoot>();
		sharing.screenshotPreviewObject = preview;
		sharing.screenshotPreviewObjectRend = preview.renderer;
		sharing.screenshotBorder = border;
		sharing.buttonFunctions = shotButtons;
		sharing.saveSuccessful = saved;
		sharing.savePending = pending;
		sharing.shutterSound = new AudioClip { name = "shutter" };
		sharing.watermark = Art("watermark", Color.white, new Color(1, 0, 1));
		sharing.whiteFlash = flash;

		// Achievements, statistics, loading and the notification pop-up. The list item is a prefab.
		GameObject item = Make("ListItem", UIRootObject, Vector3.zero);
		// The list item is built under the UI root. It is then detached to the scene root before
		// Engine.Prefab takes it, so it is not shown as part of the UI.
		Label(Make("TitleObject", item, Vector3.zero), "LabelPack", 0, 0, "");
		Label(Make("KeyObject", item, Vector3.zero), "LabelKey", 0, 0, "");
		GameObject value = Make("ValueObject", item, Vector3.zero);
		foreach (string label in new string[] { "LabelName", "LabelDescription", "LabelPoints" })
			Label(value, label, 0, 0, "");
		Make("Icon", value, Vector3.zero, typeof(UISprite));
		item.transform.parent = null;
		Engine.Prefab(item);
		GameObject trophies = Make("TrophyPanel", UIRootObject, new Vector3(-100, 0), typeof(UIPanelTrophyAchievements));
		UIPanelTrophyAchievements trophyPanel = trophies.GetComponent<UIPanelTrophyAchievements>();
		trophyPanel.labelPoints = Label(trophies, "TrophyPoints", 0, 200, "").GetComponent<UILabel>();
		trophyPanel.listGridRoot = Make("TrophyGrid", Make("TrophyList", trophies, new Vector3(-300, 100), typeof(UIPanel), typeof(UIDraggablePanel)), Vector3.zero, typeof(UIGrid));
		// The trophy and stats panels share the same list item template.
		trophyPanel.listItemPrefab = item;
		Make("CLOSETROPHIES", trophies, new Vector3(300, 200), typeof(BoxCollider), typeof(HideShowOnTap)).GetComponent<HideShowOnTap>().hideThese = new GameObject[] { trophies };
		// Both list panels start inactive; the side bar buttons show them, and the stats button
		// also sends it "Init".
		trophies.SetActiveRecursively(false);
		GameObject stats = Make("StatsPanel", UIRootObject, new Vector3(-100, 0), typeof(UIPanelDataDisplay));
		UIPanelDataDisplay statsPanel = stats.GetComponent<UIPanelDataDisplay>();
		statsPanel.listGridRoot = Make("StatsGrid", Make("StatsList", stats, new Vector3(-300, 100), typeof(UIPanel), typeof(UIDraggablePanel)), Vector3.zero, typeof(UIGrid));
		statsPanel.listItemPrefab = item;
		Make("CLOSESTATS", stats, new Vector3(300, 150), typeof(BoxCollider), typeof(HideShowOnTap)).GetComponent<HideShowOnTap>().hideThese = new GameObject[] { stats };
		stats.SetActiveRecursively(false);
		Make("LoadingPanel", UIRootObject, Vector3.zero, typeof(UIPanelLoadingObject));
		GameObject loading = Make("LoadingProgressPanel", UIRootObject, new Vector3(-300, 270), typeof(UIPanelLoadingProgressObject));
		UIPanelLoadingProgressObject progress = loading.GetComponent<UIPanelLoadingProgressObject>();
		progress.labelProgressTitle = Label(loading, "LabelProgressTitle", 0, 20, "").GetComponent<UILabel>();
		progress.labelProgressMessage = Label(loading, "LabelProgressMessage", 0, 0, "").GetComponent<UILabel>();
		progress.labelProgressPercentage = Label(loading, "LabelProgressPercentage", 200, 0, "").GetComponent<UILabel>();
		// The progress panel's three labels and slider are made here for
		// UIPanelLoadingProgressObject; the `progress` command feeds it through
		// ContentProgressMessage.
		progress.sliderProgress = Make("ProgressSlider", loading, new Vector3(0, -20), typeof(UISlider)).GetComponent<UISlider>();
		GameObject notifications = Make("Notifications", UIRootObject, new Vector3(0, 400), typeof(UINotificationAchievement));
		UINotificationAchievement popup = notifications.GetComponent<UINotificationAchievement>();
		popup.notificationPanel = Make("NotificationPanel", notifications, Vector3.zero, typeof(LockPosition));
		// The notification panel has lockX set on its LockPosition.
		popup.notificationPanel.GetComponent<LockPosition>().lockX = true;
		popup.textTitle = Label(popup.notificationPanel, "Title", 0, 20, "").GetComponent<UILabel>();
		popup.textDescription = Label(popup.notificationPanel, "Description", 0, 0, "").GetComponent<UILabel>();
		popup.textScore = Label(popup.notificationPanel, "Score", 200, 0, "").GetComponent<UILabel>();
		popup.icon = Make("Icon", popup.notificationPanel, new Vector3(-200, 0), typeof(UISprite), typeof(UIButton)).GetComponent<UIButton>();

		// Help page (skipped for good once its box is ticked), the pause page it leads to, and the links.
		GameObject pause = Make("PausePanel", UIRootObject, new Vector3(-200, 0));
		// Images and texts pair by index: entry 0 is the demo sheet and entry 1 the puzzle.
		GameObject[] images = { Make("DemoImage", pause, Vector3.zero, typeof(UISprite)), Make("PuzzleImage", pause, Vector3.zero, typeof(UISprite)) };
		GameObject[] texts = { Label(pause, "DemoText", 0, 100, "Demo sheet"), Label(pause, "PuzzleText", 0, 100, "Puzzle") };
		// PauseContent follows the same pattern as DataController: made unparented, targeted by
		// PUZZLE and DEMO, then placed and given its manager.
		GameObject pauseContent = new GameObject("PauseContent");
		Send(Make("PUZZLE", pause, new Vector3(-100, -150), typeof(BoxCollider), typeof(SendMessageOnTap)), pauseContent, "SetPuzzle");
		Send(Make("DEMO", pause, new Vector3(0, -150), typeof(BoxCollider), typeof(SendMessageOnTap)), pauseContent, "SetDemo");
		Make("PAUSECLOSE", pause, new Vector3(100, -150), typeof(BoxCollider), typeof(HideShowOnTap)).GetComponent<HideShowOnTap>().hideThese = new GameObject[] { pause };
		pauseContent.transform.parent = pause.transform;
		PauseContentManager pauseManager = pauseContent.AddComponent<PauseContentManager>();
		pauseManager.imageObjects = images;
		pauseManager.textObjects = texts;
		pause.SetActiveRecursively(false);
		GameObject help = Make("HelpPage", UIRootObject, new Vector3(-200, 0), typeof(DontShowPageAgain));
		Label(help, "HelpText", 0, 100, "Tap a menu, then a choice");
		DontShowPageAgain dontShow = help.GetComponent<DontShowPageAgain>();
		// Ticking DontShowHelp is what DontShowPageAgain reads; showThisInstead names the pause
		// page.
		dontShow.dontShowCheckbox = Make("DontShowHelp", help, new Vector3(0, -100), typeof(BoxCollider), typeof(UICheckbox), typeof(UISprite)).GetComponent<UICheckbox>();
		dontShow.showThisInstead = pause;
		Make("HELPCLOSE", help, new Vector3(150, -100), typeof(BoxCollider), typeof(HideShowOnTap)).GetComponent<HideShowOnTap>().hideThese = new GameObject[] { help };
		help.SetActiveRecursively(false);
		GameObject info = Make("InfoPanel", UIRootObject, new Vector3(-200, 0));
		// The two link buttons use different components: OpenURLOnClick and WWWlink.
		Make("LINK_WEB", info, new Vector3(-100, 50), typeof(BoxCollider), typeof(OpenURLOnClick)).GetComponent<OpenURLOnClick>().linkToOpen = "http://www.example.com/dress-up";
		Make("LINK_STORE", info, new Vector3(100, 50), typeof(BoxCollider), typeof(WWWlink)).GetComponent<WWWlink>().toURL = "market://details?id=com.example.dressup";
		Make("INFOCLOSE", info, new Vector3(0, -50), typeof(BoxCollider), typeof(HideShow2)).GetComponent<HideShow2>().HideThese = new GameObject[] { info };
		info.SetActiveRecursively(false);

		// The side bar, placed by the screen's width; its editor tools rename its buttons and outline their labels.
		GameObject side = Make("SideBar", UIRootObject, Vector3.zero, typeof(PositionByScreen), typeof(RenameChildren), typeof(changeUISpritecolors));
		PositionByScreen place = side.GetComponent<PositionByScreen>();
		place.setX = true;
		place.positionByX = 0.5f;
		// positionByX 0.5 with offsetX -50 places the bar by the screen's width.
		place.offsetX = -50;
		RenameChildren sideRename = side.GetComponent<RenameChildren>();
		sideRename.oldName = "btn_";
		sideRename.execute = true;
		changeUISpritecolors outline = side.GetComponent<changeUISpritecolors>();
		outline.textColor = new Color(1, 0.85f, 0.4f);
		outline.outlineColor = Color.black;
		outline.exec = true;
		GameObject trophyButton = Make("btn_TROPHIES", side, new Vector3(0, 250), typeof(BoxCollider), typeof(HideShow));
		trophyButton.GetComponent<HideShow>().showThese = new GameObject[] { trophies };
		GameObject statsButton = Make("btn_STATS", side, new Vector3(0, 190), typeof(BoxCollider), typeof(HideShowOnTap), typeof(SendMessageOnClick2));
		statsButton.GetComponent<HideShowOnTap>().showThese = new GameObject[] { stats };
		statsButton.GetComponent<SendMessageOnClick2>().target = stats.transform;
		statsButton.GetComponent<SendMessageOnClick2>().message = "Init";
		Make("btn_HELP", side, new Vector3(0, 130), typeof(BoxCollider), typeof(HideShowOnTap)).GetComponent<HideShowOnTap>().showThese = new GameObject[] { help };
		Make("btn_INFO", side, new Vector3(0, -130), typeof(BoxCollider), typeof(HideShow2)).GetComponent<HideShow2>().ShowThese = new GameObject[] { info };
		// All four children of the bar are btn_ buttons, so Substring(4) labels them TROPHIES,
		// STATS, HELP and INFO.
		foreach (Transform button in side.transform)
			Label(button.gameObject, "Label", 0, 0, button.name.Substring(4));

		// Editor tools ticked in the scene: the choice buttons copied from their seeds, every sprite's alpha set.
		GameObject tools = Make("EditorTools", UIRootObject, Vector3.zero, typeof(TempScript));
		foreach (string seed in new string[] { "HAIR00", "DRESS00", "DRESSPRINT00", "DRESSPATTERN00", "SKIN00", "SHOE00", "EFFECT00", "ACTION00" })
		{
			// Each seed gets its own duplicateObject on the tools object. Find returns the
			// EFFECT00 and ACTION00 seeds even though PlayUI is already inactive, by falling back
			// to inactive matches.
			duplicateObject copier = tools.AddComponent<duplicateObject>();
			copier.seed = Find(seed);
			// Each toIteration is one less than the count its grid stands for: 3 for four hairs, 2
			// for three shoes, 1 for the two actions.
			copier.toIteration = seed == "SHOE00" ? 2 : seed == "ACTION00" ? 1 : 3;
		}

		// Mode switches: play studio (state Play), and back to the dress studio through the intro (state INTRO).
		HideShow toPlay = playButton.GetComponent<HideShow>();
		// Entering the play studio hides DressMode, the dress UI, the lower background and all
		// five choice panels, and shows PlayMode with its UI.
		toPlay.hideThese = new GameObject[] { DressMode, dressUI, lower, hairs, dresses, skins, shoes, data };
		toPlay.showThese = new GameObject[] { PlayMode, playUI };
		toPlay.showAfterSeconds = 0;
		playButton.GetComponent<ChangeStateOnClick>().newState = UIController.GameState.Play;
		playButton.GetComponent<AudioOnTap>().soundOnTap = new AudioClip { name = "click" };
		HideShow toDress = dressButton.GetComponent<HideShow>();
		toDress.hideThese = new GameObject[] { PlayMode, playUI, playStudio };
		// Going back shows the intro panel again, so the START button reaches the Dress state from
		// INTRO.
		toDress.showThese = new GameObject[] { DressMode, dressUI, intro };
		toDress.showAfterSeconds = 0;
		dressButton.GetComponent<ChangeStateOnClick>().newState = UIController.GameState.INTRO;
		// The panels are hidden last, after the seeds above have been looked up while still
		// active.
		foreach (GameObject go in new GameObject[] { lower, hairs, dresses, skins, shoes, data, cameraMode })
			go.SetActiveRecursively(false);

		// The remaining references.
		UI.hairChoices = hairs;
		UI.dressChoices = dresses;
		UI.skinChoices = skins;
		UI.shoeChoices = shoes;
		UI.dataChoices = data;
		UI.topChoices = top;
		UI.hideChoiceToggle = hideToggle;
		UI.lowerBackground = lower;
		UI.dressUI = dressUI;
		UI.doll = Handler;
		UI.uiCam = UICameraObject.GetComponent<UICamera>();
		Handler.HairPanel = hairs;
		Dress.doll = Doll;
		Dress.cameraModeObject = cameraMode;
		Dress.princessHoldPos = hold.transform;
		Dress.princessHeadPos = head.transform;
		Dress.dressLight = dressLight;
		Dress.playLights = playLights;
		Dress.UICam = uiCam;
		Dress.dollAgent = agent;
		Play.doll = Doll.transform;
		Play.dollAnim = dollAnim;
		Play.dollAgent = agent;
		Play.arCam = ARCamera.camera;
		Play.confettiEffects = confetti;
		// Entry 0 is left null, and the three named clips fill entries 1 to 3.
		Play.danceMusics = new AudioClip[] { null, new AudioClip { name = "music1" }, new AudioClip { name = "music2" }, new AudioClip { name = "music3" } };
		Play.actions = new List<string> { "dance_01", "dance_02" };
		Play.effectsHighlight = effectsTab.GetComponent<UISlicedSprite>();
		Play.actionsHighlight = actionsTab.GetComponent<UISlicedSprite>();
		Play.dressLight = dressLight;
		CameraController cameraController = ARCamera.GetComponent<CameraController>();
		cameraController.playController = Play;
		cameraController.NoTrackerWarning = noTracker;

		// Two frames run at the end, so the new scene has started and taken its first update
		// before the first command.
		Engine.Frames(2);
	}

	/// <summary>The object of that name (or path "A/B"), active ones first, else an inactive one, else null.</summary>
	public static GameObject Find(string name)
	{
		// The path is matched from its last name upward through the parents:
		// "SideBar/btn_HELP/Label" finds a Label whose parent is btn_HELP, under a parent SideBar.
		// The top name need not be a root.
		string[] path = name.Split('/');
		GameObject inactive = null;
		foreach (GameObject go in Engine.Objects)
		{
			Transform t = go.transform;
			int i = path.Length - 1;
			for (; i >= 0 && t != null && t.name == path[i]; i--)
				t = t.parent;
			// i >= 0 means a segment failed to match, or the parents ran out first.
			if (i >= 0)
				continue;
			// The first active match in Engine.Objects order is returned at once. Among inactive
			// ones, the first is kept only as a fallback.
			if (go.active)
				return go;
			if (inactive == null)
				inactive = go;
		}
		return inactive;
	}

	// Models named prefix0.. under parent, each with its renderer; only the first one shown.
	static GameObject[] Models(GameObject parent, string prefix, int count)
	{
		GameObject[] models = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			models[i] = Make(count == 1 ? prefix : prefix + i, parent, Vector3.zero, typeof(Renderer));
			// Only the first model starts active.
			models[i].active = i == 0;
		}
		return models;
	}

	static GameObject Label(GameObject parent, string name, float x, float y, string text)
	{
		GameObject go = Make(name, parent, new Vector3(x, y), typeof(UILabel));
		go.GetComponent<UILabel>().text = text;
		return go;
	}

	static GameObject Send(GameObject button, GameObject receiver, string message)
	{
		// This needs a SendMessageOnTap already on the button and returns the button, so calls can
		// nest inside Make.
		SendMessageOnTap send = button.GetComponent<SendMessageOnTap>();
		send.messageReceiver = receiver;
		send.message = message;
		return button;
	}

	// A choice button to be copied by duplicateObject, in a grid that lays the copies out when first shown.
	static GameObject Seed(string name, GameObject grid, GroupHighlight.Group group, params Type[] more)
	{
		UIGrid layout = grid.GetComponent<UIGrid>();
		// A 90 px cell width matches the swatch spacing. repositionNow asks the grid to lay its
		// copies out.
		layout.cellWidth = 90;
		layout.repositionNow = true;
		List<Type> types = new List<Type> { typeof(BoxCollider), typeof(UIButtonChoice), typeof(GroupHighlight) };
		types.AddRange(more);
		GameObject button = Make(name, grid, Vector3.zero, types.ToArray());
		button.GetComponent<GroupHighlight>().mGroup = group;
		// Each seed gets a Background sprite child as its GroupHighlight sprite, so the copies
		// carry one too.
		button.GetComponent<GroupHighlight>().mSprite = Make("Background", button, Vector3.zero, typeof(UISprite)).GetComponent<UISprite>();
		return button;
	}

	// Colour swatches named prefix00.., 90 px apart from x, each a ColorButtonPicker with its highlight sprite.
	static void Swatches(GameObject parent, string prefix, ColorButtonPicker.ColorType type, float x, params Color[] colors)
	{
		for (int i = 0; i < colors.Length; i++)
		{
			// Names are two digits from zero, as in DressSwatch00, and positions run x, x + 90, x
			// + 180 and so on.
			GameObject swatch = Make(prefix + i.ToString("00"), parent, new Vector3(x + 90 * i, 0), typeof(BoxCollider), typeof(Renderer), typeof(ColorButtonPicker));
			swatch.renderer.material.color = colors[i];
			swatch.GetComponent<ColorButtonPicker>().mColorType = type;
			Make("Highlight", swatch, Vector3.zero, typeof(UISprite));
		}
	}

	// A colour picker: a 160 x 50 px box showing a readable texture that DressupHandler samples where touched.
	static void Picker(string name, GameObject parent, float x, float y, Texture2D texture)
	{
		GameObject picker = Make(name, parent, new Vector3(x, y), typeof(BoxCollider), typeof(Renderer));
		// Make gives the UI box collider 80 x 50 px. Doubling the x scale stretches it to the 160
		// x 50 px picker.
		picker.transform.localScale = new Vector3(2, 1, 1);
		picker.renderer.material.mainTexture = texture;
	}
}
