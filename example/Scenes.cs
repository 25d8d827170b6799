// The scenes the game loads by name, built as the editor's scene files would hold them: the objects,
// components and inspector references that the scripts' fields and look-ups need. Each UI root has
// a child camera (orthographic, half-height 1: UIRoot scales the virtual 720 units to 2).
// Buttons are named as a player would see them and sit under the script that handles their message.
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builders that create every object of a scene in code and fill the scripts' inspector fields
	/// with them, and Register hands each builder to Player under the name the game loads. Builders
	/// take no arguments and return nothing, so anything a script needs is assigned onto its fields
	/// before the builder returns.
	/// </summary>
	public static class Scenes
	{
		// The atlas frame list under src/Resources/ that Orthello's default container reads.
		public const string AtlasFrameList = "Atlas/DefaultContainer";

		public static void Register()
		{
			// Startup and Apparition need only their scene script, so an inline lambda adds it to
			// one empty object.
			Player.RegisterScene("Startup", () => Obj("StartupScene").AddComponent<StartupScene>());
			Player.RegisterScene("Apparition", () => Obj("ApparitionScene").AddComponent<ApparitionScene>());
			Player.RegisterScene("Resources", Resources);
			Player.RegisterScene("MainMenu", MainMenu);
			Player.RegisterScene("LevelSelect", LevelSelect);
			// LevelSelect takes no arguments, so the same objects are built under all three names;
			// nothing here tells the builder which name was loaded.
			Player.RegisterScene("LocalLevelSelect", LevelSelect);
			Player.RegisterScene("WorkshopLevelSelect", LevelSelect);
			Player.RegisterScene("Game", Game);
			Player.RegisterScene("GameComplete", GameComplete);
		}

		#region Helpers

		// Width of the virtual screen, in UI units, at the UI height of 720.
		static float VW { get { return 720f * UnityEngine.Screen.width / UnityEngine.Screen.height; } }

		/// <summary>
		/// Creates an object at the scene root or under a parent given as either a GameObject or
		/// any Component, such as a UIRoot, Transform or script. Any other Object kind fails the
		/// Component cast.
		/// </summary>
		static GameObject Obj(string name, Object parent = null, float x = 0, float y = 0)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent is GameObject ? ((GameObject)parent).transform : ((Component)parent).transform;
			// Position and scale are set after parenting because assigning transform.parent keeps
			// the world transform. Resetting them makes x, y and a scale of one relative to the
			// parent, so children inherit its UI scaling.
			go.transform.localPosition = new Vector3(x, y, 0);
			go.transform.localScale = Vector3.one;
			return go;
		}

		static T Add<T>(string name, Object parent = null, float x = 0, float y = 0) where T : Component
		{
			return Obj(name, parent, x, y).AddComponent<T>();
		}

		/// <summary>
		/// Every root uses a virtual height of 720. Depth orders their cameras, and higher depths
		/// draw later: -1 for noise backgrounds, 0 for menus, 1 for the game UI, 10 for loading, 20
		/// for the fade, 30 for the cursor and 40 for debug.
		/// </summary>
		static UIRoot Root(string name, float depth = 0)
		{
			var root = Add<UIRoot>(name);
			root.manualHeight = 720;
			Cam(root, depth);
			return root;
		}

		/// <summary>
		/// Clearing only depth keeps whatever the cameras of lower depth drew, so stacked roots
		/// overlay one another instead of wiping each other.
		/// </summary>
		static Camera Cam(Object parent, float depth)
		{
			var cam = Add<Camera>("Camera", parent);
			cam.orthographic = true;
			cam.orthographicSize = 1;
			cam.depth = depth;
			cam.clearFlags = CameraClearFlags.Depth;
			return cam;
		}

		static UILabel Label(string name, Object parent, string text, float x = 0, float y = 0)
		{
			var label = Add<UILabel>(name, parent, x, y);
			label.text = text;
			return label;
		}

		/// <summary>
		/// The sprite's size is given through its transform: w and h, in UI units, become the x and
		/// y scale, and z stays 1. T lets callers add a subclass such as CornerColorSprite with the
		/// same setup.
		/// </summary>
		static T Sprite<T>(string name, Object parent, string sprite, float x, float y, float w, float h) where T : UISprite
		{
			var s = Add<T>(name, parent, x, y);
			s.spriteName = sprite;
			s.transform.localScale = new Vector3(w, h, 1);
			return s;
		}

		static UISprite Sprite(string name, Object parent, string sprite, float x, float y, float w, float h)
		{
			return Sprite<UISprite>(name, parent, sprite, x, y, w, h);
		}

		// A button: background sprite and label; its message is sent upwards from it (`send`).
		static Transform Button(string name, Object parent, string text, float x, float y, float w = 240)
		{
			// The empty parent carries the position, so the background (60 high, 240 wide by
			// default) and the label sit at its centre. The Transform is returned so callers can
			// parent to it, take its GameObject or find its label.
			var button = Obj(name, parent, x, y).transform;
			Sprite("Background", button, "button", 0, 0, w, 60);
			Label("Label", button, text);
			return button;
		}

		/// <summary>
		/// Adds the control script with its caption 200 units to the left, so a control at x 100
		/// puts its caption at -100. Only UICheckbox and UISlider get eventReceiver and
		/// functionName, so their changes are sent to that function on the receiver; any other T
		/// gets only the caption.
		/// </summary>
		static T Control<T>(string name, Object parent, string text, GameObject receiver, string function, float x, float y) where T : MonoBehaviour
		{
			var control = Add<T>(name, parent, x, y);
			Label("Label", control, text, -200);
			var checkbox = control as UICheckbox;
			var slider = control as UISlider;
			if (checkbox != null) { checkbox.eventReceiver = receiver; checkbox.functionName = function; }
			if (slider != null) { slider.eventReceiver = receiver; slider.functionName = function; }
			return control;
		}

		/// <summary>
		/// Builds a background root at camera depth -1, drawn before every other root. Its camera
		/// clears to a solid colour, wiping the previous frame before the depth-clearing cameras
		/// above it draw. The noise and frame sprites are 2000 by 720, wider than a 16:9 screen,
		/// which needs 1280.
		/// </summary>
		static NoiseSquareEffect Noise(string name)
		{
			var root = Root(name, -1);
			var noise = root.gameObject.AddComponent<NoiseSquareEffect>();
			noise.EffectCamera = root.GetComponentInChildren<Camera>();
			noise.EffectCamera.clearFlags = CameraClearFlags.SolidColor;
			noise.NoiseSprite = Sprite<CornerColorSprite>("Noise", root, "noise", 0, 0, 2000, 720);
			noise.FrameSprite = Sprite("Frame", root, "frame", 0, 0, 2000, 720);
			return noise;
		}

		/// <summary>
		/// The loading screen is a separate root at depth 10, over the game UI, with its text 300
		/// below centre. The GameObject is returned so the scene can switch it on and off.
		/// </summary>
		static GameObject Loading()
		{
			var root = Root("LoadingUI", 10);
			Label("Loading", root, "Loading...", 0, -300);
			return root.gameObject;
		}

		#endregion

		// Loaded additively by ResourceManager.Instance; every top object is kept across loads.
		static void Resources()
		{
			// ResourceManager is created first but gets its list of objects only at the end, once
			// all of them exist.
			var manager = Add<ResourceManager>("ResourceManager");

			var orthello = Add<OrthelloManager>("OrthelloManager");
			orthello.Orthello = Add<OT>("OT");
			// The Orthello camera is tagged MainCamera, so Camera.main returns it, and it sits 100
			// units back on z, in front of sprites at z 0. It is not made with Cam, so it keeps
			// its default clear flags and depth.
			orthello.OrthelloCamera = Add<Camera>("Camera", orthello.Orthello);
			orthello.OrthelloCamera.tag = "MainCamera";
			orthello.OrthelloCamera.orthographic = true;
			orthello.OrthelloCamera.transform.localPosition = new Vector3(0, 0, -100);
			orthello.DefaultContainer = Add<OTContainer>("Atlas", orthello.Orthello);
			orthello.DefaultContainer.frameListPath = AtlasFrameList;

			var audio = Add<AudioPlayer>("AudioPlayer");
			var music = Add<MusicPlayer>("MusicPlayer");
			var controller = Add<ControllerManager>("ControllerManager");
			var rumble = Add<RumbleManager>("RumbleManager");

			// The fade covers everything except the cursor and debug roots (depths 30 and 40). Its
			// black sprite is 4000 wide, enough for aspect ratios up to about 5.5 at a height of
			// 720.
			var fade = Root("ScreenFade", 20);
			fade.gameObject.AddComponent<ScreenFade>();
			Sprite("Sprite", Add<UIPanel>("Panel", fade), "white", 0, 0, 4000, 720).color = Color.black;

			var cursorRoot = Root("MouseCursor", 30);
			var cursor = cursorRoot.gameObject.AddComponent<MouseCursor>();
			// The cursor object hangs under a top-left anchor, so its local position is measured
			// from the screen's top-left corner rather than from the centre.
			var topLeft = Add<UIAnchor>("TopLeft", cursorRoot);
			topLeft.side = UIAnchor.Side.TopLeft;
			cursor.CursorTransform = Obj("Cursor", topLeft).transform;
			// Outline and fill are two 32-square sprites on one transform, so they move together
			// but can be coloured separately.
			cursor.CursorOutlineSprite = Sprite("Outline", cursor.CursorTransform, "cursor.outline", 0, 0, 32, 32);
			cursor.CursorFillSprite = Sprite("Fill", cursor.CursorTransform, "cursor.fill", 0, 0, 32, 32);

			var steam = Obj("Steam");
			steam.AddComponent<SteamCloudStorage>();
			steam.AddComponent<SteamStatsAndAchievements>();
			steam.AddComponent<SteamWorkshop>();

			var debug = Root("Debug", 40);
			// FPS sits near the top right. At 16:9, VW is 1280, so x = 640 - 80 = 560, and y 340
			// is 20 below the top edge at 360. The console starts 200 in from the left edge.
			Label("FPS", debug, "", VW / 2 - 80, 340).gameObject.AddComponent<NGUIFPS>();
			Label("DebugConsole", debug, "", -VW / 2 + 200, 200).gameObject.AddComponent<DebugConsole>();

			// Only top-level objects are listed; the camera, atlas, anchors and sprites are kept
			// as their children. OT is listed apart from OrthelloManager because it was created
			// without a parent, and steam is already a GameObject.
			manager.PersistentObjects = new Object[] {
				manager.gameObject, orthello.gameObject, orthello.Orthello.gameObject, audio.gameObject, music.gameObject,
				controller.gameObject, rumble.gameObject, fade.gameObject, cursorRoot.gameObject, steam, debug.gameObject };
		}

		static void MainMenu()
		{
			// The root holds MainMenuScene and is also the receiver for every checkbox and slider
			// below, so their function names are sent to this object.
			var root = Root("MainMenu");
			var scene = root.gameObject.AddComponent<MainMenuScene>();
			var receiver = root.gameObject;
			// w is read once, from the screen size at the time the scene is built.
			float w = VW;

			var background = Obj("Background", root);
			var rays = Sprite("Rays", background, "rays", 0, 0, 1200, 1200);
			var overlay = Sprite("Overlay", background, "overlay", 0, 0, 4000, 720);
			overlay.color = new Color(0, 0, 0, 0.5f);
			var title = Sprite("Title", background, "title", 0, 220, 640, 160);
			// PulseEffect gets the title as its only coloured sprite, the rays as its rotating
			// sprite and the half-transparent overlay.
			scene.PulseEffect = background.AddComponent<PulseEffect>();
			scene.PulseEffect.ColoredSprites = new UIWidget[] { title };
			scene.PulseEffect.RotatingSprite = rays;
			scene.PulseEffect.OverlaySprite = overlay;

			// MainRoot holds four groups (PC, PC demo, mobile and mobile demo), all built active;
			// the two mobile groups are left empty.
			scene.MainRoot = Obj("MainRoot", root);
			scene.MainPCRoot = Obj("MainPCRoot", scene.MainRoot.transform);
			Button("Play", scene.MainPCRoot, "Play", 0, 40);
			Button("BonusLevelsButton", scene.MainPCRoot, "Bonus Levels", 0, -40);
			Button("WorkshopButton", scene.MainPCRoot, "Workshop", 0, -120);
			Button("Options", scene.MainPCRoot, "Options", 0, -200);
			Button("Quit", scene.MainPCRoot, "Quit", 0, -280);
			scene.MainPCDemoRoot = Obj("MainPCDemoRoot", scene.MainRoot.transform);
			// The buy strip spans the full width and is centred at -360, the bottom edge, so only
			// its upper half, up to -310, is on screen. The 320-wide button sits inside it at
			// -340.
			Sprite("BuyFullVersionBackground", scene.MainPCDemoRoot, "buy", 0, -360, w, 100);
			Button("BuyFullVersion", scene.MainPCDemoRoot, "Buy Full Version", 0, -340, 320);
			scene.MainMobileRoot = Obj("MainMobileRoot", scene.MainRoot.transform);
			scene.MainMobileDemoRoot = Obj("MainMobileDemoRoot", scene.MainRoot.transform);
			// The version label sits at the bottom right, 80 in from the edge: w / 2 - 80.
			scene.VersionLabel = Label("Version", scene.MainRoot, "", w / 2 - 80, -340);

			// OptionsRoot is left active here, while ControlsRoot and ControllerOptionsRoot are
			// switched off after their children are built.
			scene.OptionsRoot = Obj("OptionsRoot", root);
			var options = scene.OptionsRoot.transform;
			scene.OptionsPCRoot = Obj("OptionsPCRoot", options);
			// The caption lands at x -100 (100 - 200), in line with the Resolution title.
			scene.FullScreenCheckbox = Control<UICheckbox>("FullScreen", scene.OptionsPCRoot, "Full Screen", receiver, "FullScreenChecked", 100, 120);
			Label("ResolutionTitle", scene.OptionsPCRoot, "Resolution", -100, 40);
			// The resolution row at y 40 reads, from left to right: the title, a narrow '<' at 20,
			// the value at 130 and a narrow '>' at 240.
			Button("PreviousResolution", scene.OptionsPCRoot, "<", 20, 40, 60);
			scene.CurrentResolutionLabel = Label("CurrentResolution", scene.OptionsPCRoot, "", 130, 40);
			Button("NextResolution", scene.OptionsPCRoot, ">", 240, 40, 60);
			Button("Controls", scene.OptionsPCRoot, "Controls", 0, -200);
			scene.OptionsMobileRoot = Obj("OptionsMobileRoot", options);
			// Unlock All Levels, Volume and OK hang straight from the options root, so they show
			// whichever of the PC or mobile groups is on.
			scene.UnlockAllLevelsCheckbox = Control<UICheckbox>("UnlockAllLevels", options, "Unlock All Levels", receiver, "UnlockAllLevelsChecked", 100, 200);
			scene.VolumeSlider = Control<UISlider>("Volume", options, "Volume", receiver, "VolumeSliderChanged", 100, -40);
			Button("OptionsOk", options, "OK", 0, -280);

			scene.ControlsRoot = Obj("ControlsRoot", root);
			scene.AlternateControlSchemeCheckbox = Control<UICheckbox>("AlternateControlScheme", scene.ControlsRoot, "Alternate Controls", receiver, "AlternateControlSchemeChecked", 100, 120);
			Button("ControllerOptions", scene.ControlsRoot, "Controller Options", 0, -120, 320);
			Button("ControlsOk", scene.ControlsRoot, "OK", 0, -280);
			// The root is deactivated after its children exist, so only the root needs switching
			// back on.
			scene.ControlsRoot.SetActive(false);

			scene.ControllerOptionsRoot = Obj("ControllerOptionsRoot", root);
			var pad = scene.ControllerOptionsRoot.transform;
			scene.LeftStickSensitivitySlider = Control<UISlider>("LeftStickSensitivity", pad, "Left Stick", receiver, "LeftStickSensitivitySliderChanged", 100, 120);
			scene.RightStickSensitivitySlider = Control<UISlider>("RightStickSensitivity", pad, "Right Stick", receiver, "RightStickSensitivitySliderChanged", 100, 40);
			// The vibration slider has its own root so it can be hidden without hiding the stick
			// sliders.
			scene.VibrationRoot = Obj("VibrationRoot", pad);
			scene.VibrationSlider = Control<UISlider>("Vibration", scene.VibrationRoot, "Vibration", receiver, "VibrationSliderChanged", 100, -40);
			Button("ControllerOptionsOk", pad, "OK", 0, -280);
			scene.ControllerOptionsRoot.SetActive(false);
		}

		// The map scrolls by moving the root's camera, under an offset of half a screen, so that the
		// panel's x = 0 is the left edge at camera 0; the fixed controls ride on the camera.
		static void LevelSelect()
		{
			float w = VW;
			var noise = Noise("Background");
			// Built with Add rather than Root because its camera sits under the offset object, not
			// directly under the root.
			var root = Add<UIRoot>("LevelSelect");
			root.manualHeight = 720;
			var scene = root.gameObject.AddComponent<LevelSelectScene>();
			var panel = root.gameObject.AddComponent<LevelSelectPanel>();
			root.gameObject.AddComponent<BoxCollider>();
			// CameraOffset is at x = w / 2 (640 at 16:9), so with the camera at local 0 its view
			// spans panel x 0 to 1280. UIDraggableCamera on the camera lets a drag move it.
			var cam = Cam(Obj("CameraOffset", root, w / 2), 0);
			cam.gameObject.AddComponent<UIDraggableCamera>();

			scene.LevelSelectPanel = panel;
			// The loading root and both controllers are separate top-level objects that the scene
			// reaches through these fields.
			scene.LoadingUIRoot = Loading();
			scene.LocalLevelSelectController = Add<LocalLevelSelectController>("LocalLevelSelectController");
			// The help object is a child of the local controller and starts hidden.
			scene.LocalLevelSelectController.HelpRoot = Obj("Help", scene.LocalLevelSelectController);
			scene.LocalLevelSelectController.HelpRoot.SetActive(false);
			scene.WorkshopLevelSelectController = Add<WorkshopLevelSelectController>("WorkshopLevelSelectController");

			panel.UiRoot = root;
			panel.LevelSelectScene = scene;
			panel.NoiseSquareEffect = noise;
			// The two camera markers and the right spacer are created at the root's origin and
			// handed to the panel.
			panel.CameraTopLeftMarker = Obj("CameraTopLeft", root);
			panel.CameraBottomRightMarker = Obj("CameraBottomRight", root);
			panel.SpacerRight = Obj("SpacerRight", root);
			panel.LevelSelectNameLabel = Label("Title", cam, "", 0, 320);
			panel.PCButtonsPanel = Add<UIPanel>("PCButtons", cam);
			// The arrows sit 50 in from each screen edge, at ±590 on a 1280-wide screen, and share
			// one UIPanel under the camera.
			panel.LeftButton = Button("LeftButton", panel.PCButtonsPanel, "<", -w / 2 + 50, 0, 60).gameObject;
			panel.RightButton = Button("RightButton", panel.PCButtonsPanel, ">", w / 2 - 50, 0, 60).gameObject;
			// Main Menu sits at the bottom left, 140 in from the edge.
			Button("MainMenu", cam, "Main Menu", -w / 2 + 140, -320);
			// NoLevelsLabel is the wrapper GameObject, not the UILabel, so hiding it hides its
			// caption.
			panel.NoLevelsLabel = Obj("NoLevels", cam);
			Label("Label", panel.NoLevelsLabel, "no levels");
			panel.NoLevelsLabel.SetActive(false);

			// Prototypes live far off screen; the panel copies them.
			var prototypes = Obj("Prototypes", root, 0, 10000);
			// Level button layout: a 120-square background inside its own container, node and lock
			// at the centre, the star at the top-right corner (45, 45), the name 90 below and the
			// preview 70 above.
			var button = Obj("LevelButton", prototypes).AddComponent<LevelButton>();
			button.BackgroundContainer = Obj("BackgroundContainer", button);
			button.Background = Sprite("Background", button.BackgroundContainer, "level.button", 0, 0, 120, 120);
			button.Node = Sprite("Node", button, "level.node", 0, 0, 40, 40);
			button.Star = Sprite("Star", button, "level.star", 45, 45, 30, 30);
			button.Lock = Sprite("Lock", button, "level.lock", 0, 0, 40, 40);
			button.LevelNumberLabel = Label("Number", button, "");
			button.LevelNameLabel = Label("Name", button, "", 0, -90);
			button.PreviewTexture = Add<UITexture>("Preview", button, 0, 70);
			// The colour tween targets only the background and the scale tween only its container,
			// so a press leaves the node, star, lock and labels unscaled. UIDragCamera pairs with
			// the camera's UIDraggableCamera, so a drag that starts on a button still scrolls the
			// map.
			var color = button.gameObject.AddComponent<UIButtonColor>();
			color.tweenTarget = button.Background.gameObject;
			button.gameObject.AddComponent<UIButtonScale>().tweenTarget = button.BackgroundContainer.transform;
			button.gameObject.AddComponent<UIButtonSound>();
			button.gameObject.AddComponent<UIDragCamera>();
			panel.LevelButtonPrototype = button.gameObject;
			// The line prototypes are 1 by 1, so a copy's scale gives its length and thickness. A
			// Left pivot makes a horizontal line grow from its left end; a TopLeft pivot makes a
			// diagonal grow from its top-left corner.
			var line = Sprite("HorizontalLine", prototypes, "line", 0, 0, 1, 1);
			line.pivot = UIWidget.Pivot.Left;
			panel.HorizontalLinePrototype = line.gameObject;
			line = Sprite("DiagonalLine", prototypes, "line.diagonal", 0, 0, 1, 1);
			line.pivot = UIWidget.Pivot.TopLeft;
			panel.DiagonalLinePrototype = line.gameObject;
		}

		// LevelPlayer and the static sprite batch stay off until GameScene.Load turns them on.
		static void Game()
		{
			float w = VW;
			// GameScene lives on its own top-level object, and everything below is reached through
			// its fields.
			var scene = Add<GameScene>("Game");
			scene.NoiseSquareEffect = Noise("Background");
			scene.LoadingUIRoot = Loading();
			scene.StaticSpriteBatch = Add<OTSpriteBatch>("StaticSpriteBatch");
			scene.StaticSpriteBatch.gameObject.SetActive(false);
			scene.LevelPlayer = Add<LevelPlayer>("LevelPlayer");
			// LevelPlayer gets the same inactive batch object that the scene holds.
			scene.LevelPlayer.StaticSpriteBatch = scene.StaticSpriteBatch;
			scene.LevelPlayer.gameObject.SetActive(false);

			// The game UI at depth 1 draws over the noise background (-1) and under the loading
			// root (10).
			var root = Root("GameUI", 1);
			var side = scene.SidePanel = Add<SidePanel>("SidePanel", root);
			scene.LevelPlayer.SidePanel = side;
			side.GameScene = scene;
			side.LevelPlayer = scene.LevelPlayer;
			side.SidePanelAnchor = side.gameObject.AddComponent<UIAnchor>();
			side.SidePanelAnchor.side = UIAnchor.Side.Left;
			// With the panel anchored to the left edge, a 120-wide background centred at 60 spans
			// 0 to 120 from that edge; the buttons and labels use the same x.
			side.PanelBackground = Sprite("Background", side, "panel", 60, 0, 120, 720);
			side.LevelNumberLabel = Label("LevelNumber", side, "", 60, 320);
			side.PieceButtons = new PieceButton[5];
			// Five piece buttons are stacked 100 apart from y 200 downward: i = 4 gives 200 - 400
			// = -200.
			for (int i = 0; i < 5; i++)
			{
				var piece = side.PieceButtons[i] = Add<PieceButton>("Piece" + (i + 1), side, 60, 200 - i * 100);
				// The colour tween acts on the button's background, and the scale acts on the
				// whole button.
				piece.tweenTarget = Sprite("Background", piece, "piece.button", 0, 0, 90, 90).gameObject;
				piece.scaleTarget = piece.transform;
				// The piece sprite name is left empty here. The icon at -20, the 'x' at 10 and the
				// count at 28 read left to right.
				piece.PieceSprite = Sprite("Piece", piece, "", -20, 0, 32, 32);
				piece.XLabel = Label("X", piece, "x", 10, 0);
				piece.CountLabel = Label("Count", piece, "", 28, 0);
			}
			Button("Reset", side, "Reset", 60, -320, 100);

			var complete = scene.LevelCompletePanel = Add<LevelCompletePanel>("LevelCompletePanel", root);
			complete.gameObject.AddComponent<UIPanel>();
			complete.GameScene = scene;
			complete.UiRoot = root;
			// The level-complete strip spans the screen width at y -320, with its OK button 100 in
			// from the right edge.
			complete.PanelBackground = Sprite("Background", complete, "panel", 0, -320, w, 80);
			Label("Title", complete, "Level Complete", 0, -320);
			Button("OK", complete, "OK", w / 2 - 100, -320, 120);
			// Both overlays are children of the game root, not of their panels. This one stays
			// white; the pause overlay below is tinted black at 0.6 alpha.
			complete.OverlayObject = Sprite("CompleteOverlay", root, "white", 0, 0, 4000, 720).gameObject;

			var pause = scene.PauseMenuPanel = Add<PauseMenuPanel>("PauseMenu", root);
			pause.GameScene = scene;
			pause.gameObject.AddComponent<UIAnchor>();
			var menu = Add<UIPanel>("Panel", pause);
			Label("Title", menu, "Paused", 0, 200);
			Button("Resume", menu, "Resume", 0, 80);
			Button("LevelSelect", menu, "Level Select", 0, 0);
			Button("MainMenu", menu, "Main Menu", 0, -80);
			// The pause slider reports to the pause panel's own object, not to the scene.
			pause.VolumeSlider = Control<UISlider>("Volume", menu, "Volume", pause.gameObject, "VolumeSliderChanged", 100, -180);
			pause.OverlayObject = Sprite("PauseOverlay", root, "white", 0, 0, 4000, 720).gameObject;
			pause.OverlayObject.GetComponent<UISprite>().color = new Color(0, 0, 0, 0.6f);

			scene.TutorialController = Add<TutorialController>("Tutorial", root);
			scene.TutorialController.InstructionLabel = Label("Instruction", scene.TutorialController, "", 60, 300);

			// The controller is top-level while its UI lives under the game root. Its Publish,
			// Busy and Result groups, the snapshot and the overlay are all hidden together when
			// LocalLevelUI is switched off.
			var local = scene.LocalLevelGameController = Add<LocalLevelGameController>("LocalLevelGameController");
			local.UiRoot = Obj("LocalLevelUI", root);
			local.PublishUiRoot = Obj("Publish", local.UiRoot.transform);
			local.PublishPromptLabel = Label("Prompt", local.PublishUiRoot, "Publish this level?");
			// The label is found as the first UILabel under the button, and the button has only
			// one.
			local.PublishButtonLabel = Button("Publish", local.PublishUiRoot, "Publish", 0, -80).GetComponentInChildren<UILabel>();
			local.BusyUiRoot = Obj("Busy", local.UiRoot.transform);
			local.BusyLabel = Label("BusyLabel", local.BusyUiRoot, "");
			local.ResultUiRoot = Obj("Result", local.UiRoot.transform);
			local.ResultLabel = Label("ResultLabel", local.ResultUiRoot, "");
			local.NextButton = Button("Next", local.ResultUiRoot, "Next", 0, -80).gameObject;
			local.SnapshotTexture = Add<UITexture>("Snapshot", local.PublishUiRoot, 0, 100);
			local.OverlayObject = Obj("Overlay", local.UiRoot.transform);
			local.UiRoot.SetActive(false);
		}

		static void GameComplete()
		{
			// Game complete: a scene script on one object and a separate root with one centred
			// label.
			Obj("GameCompleteScene").AddComponent<GameCompleteScene>();
			Label("Title", Root("GameCompleteUI"), "Thank you for playing", 0, 0);
		}
	}
}
