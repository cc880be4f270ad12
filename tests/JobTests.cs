/*
 * Drives the game end to end through the typed commands of GameTest.Run, one fact per user job.
 * Each fact then checks the result on scene objects, materials, sprite colours, label texts, files
 * in the temporary data folder and the captured console log. Each fact starts from the fresh scene
 * and data folder that GameTest makes before it. Within a fact the command order is the scenario:
 * later asserts depend on what earlier taps opened or selected. Restart rebuilds the scene over
 * the same folder, which is how saved data is checked to persist.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of JOBS.md, run as a user runs it.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Walks through the four dress-up categories. Selecting an item must show its model and light
	/// its button, and the prev and next arrows move the selection one step.
	/// </summary>
	[Fact]
	public void DressTheDoll()
	{
		DressupHandler doll = Scene.Handler;
		Run("tap START", "tap SHOWDRESS", "tap DRESS02");
		// Dresses holds four models in order, and only index 2 is active after DRESS02, so the
		// active flags read false, false, true, false.
		Assert.Equal(new[] { false, false, true, false }, doll.Dresses.Select(d => d.active));
		// Lit is (1, 1, 0, 0.85) and Unlit is (1, 1, 1, 0.85). Same compares ToString text, so
		// colours are matched to three decimals.
		Same(Lit, Sprite("DRESS02/Background"));
		Same(Unlit, Sprite("DRESS00/Background"));
		Assert.True(Obj("StyleText").GetComponent<UILabel>().enabled);
		Run("tap DRESSPRINT02");
		// DRESSPRINT02 puts texture print2 into the _FaceTex slot of DressModel2, the model
		// DRESS02 showed.
		Assert.Equal("print2", Mat("DressModel2").GetTexture("_FaceTex").name);
		Assert.True(Obj("PrintText").GetComponent<UILabel>().enabled);
		// Pattern 01 is chosen while dress 2 is on, and PREVDRESS then steps to dress 1. The
		// pattern texture, white _Color and black _FaceColor are then read from DressModel1, and
		// the print label is off.
		Run("tap DRESSPATTERN01", "tap PREVDRESS");
		Material dress = Mat("DressModel1");
		Assert.True(doll.Dresses[1].active && On("PatternControls"));
		Assert.Equal("pattern1", dress.GetTexture("_FaceTex").name);
		Same(Color.white, dress.GetColor("_Color"));
		Same(Color.black, dress.GetColor("_FaceColor"));
		Assert.False(Obj("PrintText").GetComponent<UILabel>().enabled);
		Same(Lit, Sprite("DRESSPATTERN01/Background"));
		Run("tap SHOWHAIR", "tap HAIR02");
		Same(Lit, Sprite("HAIR02/Background"));
		Same(Unlit, Sprite("HAIR00/Background"));
		// From HAIR02, one NEXTHAIR step leaves only the fourth hair model, index 3, active.
		Run("tap NEXTHAIR");
		Assert.Equal(new[] { false, false, false, true }, doll.Hairs.Select(h => h.active));
		Run("tap SHOWSKIN", "tap SKIN03");
		Assert.Equal("face3", Mat("Skin").mainTexture.name);
		// The step after face3 gives face0, a wrap back to the first face.
		Run("tap NEXTFACE");
		Assert.Equal("face0", Mat("Skin").mainTexture.name);
		Run("tap SHOWSHOE", "tap SHOE02");
		Same(Lit, Sprite("SHOE02/Background"));
		// PREVSHOE from SHOE02 leaves only index 1 active among the three shoe models.
		Run("tap PREVSHOE");
		Assert.Equal(new[] { false, true, false }, doll.Shoes.Select(s => s.active));
	}

	/// <summary>
	/// A swatch sets a model colour and moves the highlight to itself. The pickers turn a tap or
	/// drag position into a colour along their spectrum.
	/// </summary>
	[Fact]
	public void ColourTheDoll()
	{
		Run("tap START", "tap SHOWHAIR", "tap HairSwatch02");
		// HairSwatch02 is black, and it is written both to HairModel0's material and to the hair
		// sprite on the HAIR02 button.
		Same(Color.black, Mat("HairModel0").color);
		Same(Color.black, Sprite("HAIR02/Sprite (hair)"));
		Same(Lit, Sprite("HairSwatch02/Highlight"));
		Same(Unlit, Sprite("HairSwatch00/Highlight"));
		Run("tap 1000 70"); // the left end of the hair picker's red-to-blue spectrum
		Same(Color.red, Mat("HairModel0").color);
		Run("tap SHOWSHOE", "drag ShoeColorPicker 70 0"); // to its right end
		Same(Color.blue, Mat("ShoeModel0").color);
		Run("tap SHOWSKIN", "tap SkinSwatch02");
		// SkinSwatch02 gives the skin material (0.55, 0.38, 0.26), compared at three decimals
		// through ToString.
		Same(new Color(0.55f, 0.38f, 0.26f), Mat("Skin").color);
		// With pattern 00 on dress 0, two swatch rows set the two colour slots of DressModel0.
		// DressSwatch01 sets _Color to (1, 0.4, 0.7) and Dress2Swatch02 sets _FaceColor to (1,
		// 0.8, 0.3).
		Run("tap SHOWDRESS", "tap DRESSPATTERN00", "tap DressSwatch01", "tap Dress2Swatch02");
		Same(new Color(1, 0.4f, 0.7f), Mat("DressModel0").GetColor("_Color"));
		Same(new Color(1, 0.8f, 0.3f), Mat("DressModel0").GetColor("_FaceColor"));
		Same(Lit, Sprite("DressSwatch01/Highlight"));
		Same(Unlit, Sprite("DressSwatch00/Highlight"));
	}

	/// <summary>
	/// Each category button shows LowerBackground and just its own choices panel. HIDECHOICES hides
	/// the whole menu, SHOWCHOICES brings the top row back, and the data panel stands in for the
	/// top row until it is closed.
	/// </summary>
	[Fact]
	public void DressModeMenus()
	{
		string[] menus = { "SHOWHAIR", "SHOWDRESS", "SHOWSKIN", "SHOWSHOE" };
		string[] panels = { "HairChoices", "DressChoices", "SkinChoices", "ShoeChoices" };
		Run("tap START");
		for (int i = 0; i < 4; i++)
		{
			Run("tap " + menus[i]);
			Assert.True(On("LowerBackground"));
			// The expected flags are true only at i. For i = 1 (SHOWDRESS) that is false, true,
			// false, false, read over panels, which lists the panels in the same order as menus.
			Assert.Equal(Enumerable.Range(0, 4).Select(j => j == i), panels.Select(On));
		}
		Run("tap HIDECHOICES");
		Assert.False(On("LowerBackground") || On("ShoeChoices") || On("TopChoices") || On("HIDECHOICES"));
		Run("tap SHOWCHOICES");
		Assert.True(On("TopChoices") && On("HIDECHOICES"));
		Run("tap SAVEDRESS");
		Assert.True(On("DataChoices"));
		Assert.False(On("TopChoices"));
		Run("tap BTN_DATACLOSE");
		Assert.False(On("DataChoices"));
	}

	[Fact]
	public void SaveAndLoadInTheDataPanel()
	{
		// answer Anna replies to the name prompt opened by NewPrincessButton, and the new list
		// entry is then named z_Anna with the name on its label.
		Run("tap START", "tap SHOWDRESS", "tap DRESS02", "tap SHOWHAIR", "tap HAIR03",
			"tap SAVEDRESS", "tap SAVETOP", "tap NewPrincessButton/Button", "answer Anna");
		Assert.Equal("Anna", Label("z_Anna/Label"));
		// Restart rebuilds the scene but keeps Dir, so the entry must come back from the
		// PlayerPrefs stored there.
		Restart();
		Run("tap START", "tap SAVEDRESS", "tap LOADTOP");
		// The entry's mini doll mirrors the saved choices: dress 2 and hair 3 are shown, and the
		// index-0 defaults are hidden.
		Assert.True(On("z_Anna/MiniDoll/MiniDress2") && On("z_Anna/MiniDoll/MiniHair3"));
		Assert.False(On("z_Anna/MiniDoll/MiniDress0") || On("z_Anna/MiniDoll/MiniHair0"));
		// Tapping the entry applies the saved design to the real doll and closes the data panel.
		Run("tap z_Anna/Button");
		Assert.True(Scene.Handler.Dresses[2].active && Scene.Handler.Hairs[3].active);
		Assert.False(Scene.Handler.Dresses[0].active || On("DataChoices"));
	}

	/// <summary>
	/// Does the same save, load and delete through native dialogs, which appear in the console as
	/// Prompt and Alert lines with their buttons in brackets. The answer command picks a button or
	/// supplies the typed text.
	/// </summary>
	[Fact]
	public void SaveLoadAndDeleteByDeviceDialogs()
	{
		Run("tap START", "tap SHOWDRESS", "tap DRESS01", "tap SAVEDEVICE");
		Assert.Contains("Prompt: Save Princess | Enter a Name for your Princess. \"Princess\"", Log);
		// Belle is saved with dress 1, and NEXTDRESS then moves to dress 2. Loading Belle must
		// therefore bring dress 1 back and turn dress 2 off.
		Run("answer Belle", "tap NEXTDRESS", "tap LOADDEVICE");
		Assert.Contains("Alert: Load which Princess? |  [Belle] [Cancel]", Log);
		Run("answer Belle");
		Assert.True(Scene.Handler.Dresses[1].active);
		Assert.False(Scene.Handler.Dresses[2].active);
		// Sends the message PromptLoadOrSave to EtceteraBridge, which opens the combined menu of
		// load, save and delete.
		Run("send EtceteraBridge PromptLoadOrSave");
		Assert.Contains("Alert: Princess [Load] [Save] [Delete] [Cancel]", Log);
		Run("answer Delete");
		Assert.Contains("Alert: Delete which Princess? [Belle] [Delete All] [Cancel]", Log);
		// Picking Belle asks for a confirmation, answered yes. The name list empties at once and
		// is still empty after Restart, so the deletion reached the stored data.
		Run("answer Belle", "answer yes");
		Assert.Empty(Scene.Handler.PrincessNames);
		Restart();
		Assert.Empty(Scene.Handler.PrincessNames);
	}

	[Fact]
	public void ViewTheDollInDressMode()
	{
		Transform doll = Scene.Doll.transform, hold = Obj("PrincessHoldPos").transform;
		Run("tap START", "tap 640 400", "wait 1");
		float turned = doll.localEulerAngles.y;
		Assert.InRange(turned, 340f, 355f); // auto-rotating backwards at 10 degrees a second
		// A second tap at the same point stops the turning: the angle read now is still the angle
		// half a second later, to three decimals.
		Run("tap 640 400");
		turned = doll.localEulerAngles.y;
		Run("wait 0.5");
		Assert.Equal(turned, doll.localEulerAngles.y, 3);
		// A 100-pixel horizontal drag spins the doll through its rigidbody, and within a second
		// its angular velocity is back to exactly zero.
		Run("drag 640 400 100 0");
		Assert.True(Scene.Doll.rigidbody.angularVelocity.magnitude > 1);
		Run("wait 1");
		Assert.Equal(Vector3.zero, Scene.Doll.rigidbody.angularVelocity);
		float y = hold.position.y;
		// A pinch of -30 lowers the hold point by 0.3 and leaves the doll at scale 2.
		Run("pinch -30");
		Assert.Equal(y - 0.3f, hold.position.y, 3);
		Assert.Equal(2f, doll.localScale.x);
		// ZOOMHEAD reparents the doll under PrincessHeadPos and ZOOMBODY puts it back under the
		// hold point. Dragging BalloonHit then shifts the hold sideways while its local z stays 4.
		Run("tap CAMERAMODE", "tap ZOOMHEAD");
		Assert.Same(Obj("PrincessHeadPos").transform, doll.parent);
		Run("tap ZOOMBODY", "drag BalloonHit 100 0");
		Assert.Same(hold, doll.parent);
		Assert.True(hold.localPosition.x > 1);
		Assert.Equal(4f, hold.localPosition.z, 3);
	}

	[Fact]
	public void PlayMode()
	{
		Transform doll = Scene.Doll.transform;
		Run("tap START", "tap PLAYSTUDIO", "tap EFFECT02"); // tapped as soon as its grid is shown
		// Play mode detaches the doll from any parent and sets its scale to 3. Effect 02 starts
		// music2 and spawns a Confetti2 clone.
		Assert.Null(doll.parent);
		Assert.Equal(3f, doll.localScale.x);
		Assert.True(Scene.PlayMode.audio.isPlaying);
		Assert.Equal("music2", Scene.PlayMode.audio.clip.name);
		Assert.True(On("Confetti2(Clone)"), "the spawned confetti is shown");
		Same(Lit, Sprite("EFFECT02/Background"));
		Same(Unlit, Sprite("EFFECT00/Background"));
		// TapWorld turns the ground point (3, 0, 2) into a screen tap through the AR camera. The
		// doll walks toward it and settles into its idle animation within three seconds.
		TapWorld(3, 2);
		Assert.Equal("walk", Playing);
		Run("wait 3");
		Assert.Equal("idle_02", Playing);
		Near(new Vector3(3, 0, 1.5f), doll.position); // where the tap met the ground (in front of the ball)
		// ACTION01 then NEXTACTION plays the action after the chosen one, and the doll turns to
		// face the AR camera about y only, with doll.up still world up.
		Run("tap ACTION01", "tap NEXTACTION");
		Assert.Equal("dance_01", Playing); // the one after the chosen one
		Vector3 toCamera = Scene.ARCamera.transform.position - doll.position;
		// The expected yaw is atan2(x, z) of the doll-to-camera vector in degrees, plus 360 and
		// mod 360 to land in the [0, 360) range of eulerAngles. For example, a camera straight
		// behind along -z gives atan2(0, -d) = 180, which stays 180. It is matched to one decimal.
		Assert.Equal((float)(Math.Atan2(toCamera.x, toCamera.z) * 180 / Math.PI + 360) % 360, doll.eulerAngles.y, 1);
		Near(Vector3.up, doll.up);
		Run("tap EffectsTab");
		// The selected tab is tinted Color32(255, 165, 165, 255) and the other is white. Through
		// Color, 165/255 prints as 0.647.
		Same(new Color32(255, 165, 165, 255), Sprite("EffectsTab"));
		Same(Color.white, Sprite("ActionsTab"));
		Run("tap ActionsTab");
		Same(Color.white, Sprite("EffectsTab"));
		Same(new Color32(255, 165, 165, 255), Sprite("ActionsTab"));
	}

	[Fact]
	public void ARTracking()
	{
		Transform doll = Scene.Doll.transform, arCamera = Scene.ARCamera.transform;
		Run("tap START");
		// Entering dress mode puts the camera device into continuous autofocus.
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.CurrentFocusMode);
		Assert.False(On("NoTrackerWarning"));
		// In play mode with no known target, the warning and scan hint show. Reporting ImageTarget
		// as found adds it to knownTrackers and hides both.
		Run("tap PLAYSTUDIO", "wait 0.1");
		Assert.True(On("NoTrackerWarning") && On("ScanHint"));
		Run("found ImageTarget", "wait 0.1");
		Assert.Equal(new[] { "ImageTarget" }, CameraController.knownTrackers.Select(t => t.name));
		Assert.False(On("NoTrackerWarning") || On("ScanHint"));
		TapWorld(3, 2);
		Run("wait 3");
		arCamera.position = new Vector3(4, 6, -8); // the device moves the AR camera as it tracks the card
		Run("wait 0.1");
		// After a frame the game has left the camera where the device put it, because a target is
		// known.
		Assert.Equal(new Vector3(4, 6, -8), arCamera.position);
		// Losing the target empties knownTrackers and shows the warning. It also resets the AR
		// camera to (0, 10, -10) and the doll to the origin, undoing the walk to (3, 2).
		Run("lost ImageTarget");
		Assert.Empty(CameraController.knownTrackers);
		Assert.True(On("NoTrackerWarning"));
		Near(new Vector3(0, 10, -10), arCamera.position);
		Near(Vector3.zero, doll.position);
	}

	[Fact]
	public void CustomImageTarget()
	{
		ImageTargetBehaviour target = Obj("CustomTarget").GetComponent<ImageTargetBehaviour>();
		UILabel quality = Obj("ScanQuality").GetComponent<UILabel>();
		// quality reports a frame quality to the target builder, and it is heard only while
		// scanning, which CUSTOMTARGET starts. HIGH, MEDIUM and LOW map to PERFECT in green, GOOD
		// in yellow and POOR in red.
		Run("tap START", "tap PLAYSTUDIO", "tap CUSTOMTARGET", "wait 1", "quality HIGH");
		Assert.Equal("PERFECT", quality.text);
		Same(Color.green, quality.color);
		Run("quality MEDIUM");
		Assert.Equal("GOOD", quality.text);
		Same(Color.yellow, quality.color);
		// A capture at LOW quality is refused: an alert shows and the target gets no Trackable.
		Run("quality LOW", "tap CAPTURE");
		Assert.Equal("POOR", quality.text);
		Same(Color.red, quality.color);
		Assert.True(On("CustomPickerAlert"));
		Assert.Null(target.Trackable);
		// Once the alert is dismissed, a MEDIUM capture builds a target. The builder hands its
		// source to the handlers on the next frame, hence the wait, and the first target is named
		// CUSTOMTARGET0.
		Run("tap ALERTOK", "quality MEDIUM", "tap CAPTURE", "wait 0.1");
		Assert.Equal("CUSTOMTARGET0", target.Trackable.Name);
		// The capture also keeps the camera image at screen width 1280 and turns the UI camera
		// back on.
		Assert.True(CameraRenderTexture.hasCustomImage);
		Assert.Equal(1280, CameraRenderTexture.customImage.width);
		Assert.True(Scene.UICameraObject.camera.enabled);
		Run("tap CUSTOMCLOSE");
		// Closing the builder shows the captured image on CustomImageDisplay, as the very same
		// texture object.
		Assert.True(On("CustomImageDisplay"));
		Assert.Same(CameraRenderTexture.customImage, Mat("CustomImageDisplay").mainTexture);
	}

	[Fact]
	public void ScreenshotAndShare()
	{
		Run("tap START", "tap PLAYSTUDIO", "tap SNAP");
		Assert.Contains("Sound: shutter", Log);
		Assert.True(On("WhiteFlash"));
		// Frames are stepped one at a time until Princess.png exists, so the next assert sees the
		// state at the moment the file was written.
		while (!File.Exists(Path.Combine(Dir, "Princess.png")))
			Engine.Frame();
		Assert.False(Scene.UICameraObject.camera.enabled); // still off when the screen is grabbed
		Run("wait 1");
		Assert.True(Scene.UICameraObject.camera.enabled);
		Assert.False(On("WhiteFlash"));
		Assert.True(File.Exists(Path.Combine(Dir, "Princess.png")));
		Assert.True(On("ScreenshotPreview") && On("ScreenshotBorder") && On("ScreenshotButtons"));
		Texture2D shot = (Texture2D)Mat("ScreenshotPreview").mainTexture;
		Assert.Equal(1280, shot.width);
		// Pixel (1265, 695) lies 15 in from x = 1280 and 25 in from y = 720, and the centre pixel
		// (640, 360) must be black.
		Same(new Color(1, 0, 1), shot.GetPixel(1265, 695)); // the watermark's right end, top right
		Same(Color.black, shot.GetPixel(640, 360));
		// The first SAVEFACEBOOK only logs in and posts nothing. The second writes post1.jpg,
		// whose first bytes FF D8 are the JPEG start-of-image marker, and shows SavePending until
		// the post answers 0.6 s later.
		Run("tap SAVEFACEBOOK");
		Assert.Contains("Facebook: log in", Log);
		Assert.False(Directory.Exists(Path.Combine(Dir, "posts")));
		Run("tap SAVEFACEBOOK");
		byte[] post = File.ReadAllBytes(Path.Combine(Dir, "posts", "post1.jpg"));
		Assert.Equal(new byte[] { 0xFF, 0xD8 }, post.Take(2));
		Assert.True(On("SavePending"));
		Run("wait 0.6");
		Assert.True(On("SaveSuccessful"));
		Assert.False(On("SavePending"));
		Run("tap CLOSEPROMPT", "tap SNAP", "wait 1", "tap SAVEFACEBOOK");
		// HandlePost is called by hand with an error text and no result, which hides both status
		// overlays and shows the error as an alert.
		SocialPictureSharing.instance.HandlePost("The post failed", null);
		Assert.False(On("SaveSuccessful") || On("SavePending"));
		Assert.Contains("Alert: The post failed", Log);
		// SAVELOCAL copies the shot byte for byte into the gallery folder, and a later snap and
		// save adds a second file beside the first.
		Run("tap SAVELOCAL");
		Assert.Equal(File.ReadAllBytes(Path.Combine(Dir, "Princess.png")), File.ReadAllBytes(Assert.Single(Directory.GetFiles(Path.Combine(Dir, "gallery")))));
		Run("tap CLOSEPROMPT");
		Assert.False(On("ScreenshotButtons") || On("ScreenshotPreview") || On("ScreenshotBorder") || On("SaveSuccessful"));
		Run("tap SNAP", "wait 1", "tap SAVELOCAL");
		Assert.Equal(2, Directory.GetFiles(Path.Combine(Dir, "gallery")).Length);
	}

	[Fact]
	public void AchievementsAndStatistics()
	{
		// The values are set directly on the current profiles before the trophy panel opens, so
		// the panel must show them.
		GameProfileAchievements.Current.SetAchievementValue("achieve_first_dress_default", true);
		GameProfileStatistics.Current.SetStatisticValue("stat_dresses_made", 1234);
		Run("tap TROPHIES", "wait 1");
		Assert.Equal("default", Label("AchievementItem0/KeyObject/LabelKey"));
		Assert.Equal("First Dress", Label("AchievementItem2/ValueObject/LabelName"));
		Assert.Equal("+10", Label("AchievementItem2/ValueObject/LabelPoints"));
		// An earned achievement's icon is fully opaque and an unearned one is dimmed to alpha
		// 0.33. TrophyPoints shows +10, the points of the one earned achievement.
		Assert.Equal(1f, Sprite("AchievementItem2/ValueObject/Icon").a);
		Assert.Equal(0.33f, Sprite("AchievementItem3/ValueObject/Icon").a);
		Assert.Equal("Save 5 princess designs.", Label("AchievementItem3/ValueObject/LabelDescription"));
		Assert.Equal("+10", Label("TrophyPoints"));
		Run("tap CLOSETROPHIES", "tap STATS", "wait 0.3");
		Assert.Equal("All Stats", Label("AStatisticItem0/TitleObject/LabelPack"));
		Assert.Equal("Dresses Made", Label("AStatisticItem2/ValueObject/LabelName"));
		// 1234 is shown as 1,234 under the invariant culture GameTest sets, and a statistic never
		// set shows 0.
		Assert.Equal("1,234", Label("AStatisticItem2/ValueObject/LabelPoints"));
		Assert.Equal("0", Label("AStatisticItem3/ValueObject/LabelPoints"));
		// key Space brings up notifications, each with a title and a score. The panel slides to y
		// = -470 within a second, and five seconds later the next notification replaces it.
		Run("key Space");
		Assert.Equal("First Achievement", Label("NotificationPanel/Title"));
		Assert.Equal("+5", Label("NotificationPanel/Score"));
		Run("wait 1");
		Assert.Equal(-470f, Obj("NotificationPanel").transform.localPosition.y, 2);
		Run("wait 5");
		Assert.Equal("First Achievement Tested", Label("NotificationPanel/Title"));
		Assert.Equal("+3", Label("NotificationPanel/Score"));
		// progress splits on the bar into title, message and fraction. 0.456 shows rounded as 46 %
		// and reaches the slider unchanged.
		Run("progress Loading|Dresses|0.456");
		Assert.Equal("Loading", Label("LabelProgressTitle"));
		Assert.Equal("Dresses", Label("LabelProgressMessage"));
		Assert.Equal("46 %", Label("LabelProgressPercentage"));
		Assert.Equal(0.456f, Obj("ProgressSlider").GetComponent<UISlider>().sliderValue);
	}

	[Fact]
	public void ShowHideAndMessageHelpers()
	{
		Run("tap START");
		Assert.Equal(UIController.GameState.Dress, Scene.UI.cState);
		Assert.False(On("IntroPanel"));
		Assert.True(On("TapHint"));
		// Camera mode hides the dress UI, the hint and the open choices panel, and enables the
		// SNAPDRESS and EXITCAMERA colliders. EXITCAMERA restores the UI and disables both
		// colliders again.
		Run("tap SHOWHAIR", "tap CAMERAMODE");
		Assert.False(On("TapHint") || On("DressUI") || On("HairChoices"));
		Assert.True(Obj("SNAPDRESS").collider.enabled && Obj("EXITCAMERA").collider.enabled);
		Run("tap EXITCAMERA");
		Assert.True(On("DressUI"));
		Assert.False(On("CameraModeUI") || Obj("SNAPDRESS").collider.enabled || Obj("EXITCAMERA").collider.enabled);
		Run("tap INFO");
		Assert.True(On("InfoPanel"));
		Run("tap INFOCLOSE");
		Assert.False(On("InfoPanel"));
		// Ticking DontShowHelp stores 1 in PlayerPrefs. The next HELP then opens the pause panel
		// on the puzzle page instead of the help page, and DEMO swaps in the demo image and text.
		Run("tap HELP", "wait 0.1", "tap DontShowHelp", "tap HELPCLOSE");
		Assert.Equal(1, PlayerPrefs.GetInt("DontShowHelp"));
		Run("tap HELP", "wait 0.1");
		Assert.False(On("HelpPage") || On("DemoImage"));
		Assert.True(On("PausePanel") && On("PuzzleImage") && On("PuzzleText"));
		Run("tap DEMO");
		Assert.True(On("DemoImage") && On("DemoText"));
		Assert.False(On("PuzzleImage"));
		// The trophy panel appears only between 0.3 and 0.6 seconds after the tap.
		Run("tap PAUSECLOSE", "tap TROPHIES", "wait 0.3");
		Assert.False(On("TrophyPanel"));
		Run("wait 0.3");
		Assert.True(On("TrophyPanel"));
		// PLAYSTUDIO plays the click sound and sets the state to Play, swapping the dress UI and
		// mode for the play ones.
		Run("tap CLOSETROPHIES", "tap PLAYSTUDIO");
		Assert.Contains("Sound: click", Log);
		Assert.Equal(UIController.GameState.Play, Scene.UI.cState);
		Assert.True(On("PlayUI") && On("PlayStudio") && On("PlayMode"));
		Assert.False(On("DressUI") || On("DressMode"));
	}

	[Fact]
	public void Links()
	{
		// The web link opens in an in-app web view and the store link through OpenURL, and both
		// are logged to the console.
		Run("tap INFO", "tap LINK_WEB", "tap LINK_STORE");
		Assert.Contains("WebView: http://www.example.com/dress-up", Log);
		Assert.Contains("OpenURL: market://details?id=com.example.dressup", Log);
	}

	[Fact]
	public void LayoutAndAmbience()
	{
		// These are the allowed floor colours, given as Color32 so the expected text matches the
		// panes' colours after conversion. Each of the four panes must show one of the six.
		Color[] floorColours = { new Color32(82, 13, 13, 255), new Color32(13, 82, 73, 255), new Color32(34, 82, 13, 255),
			new Color32(82, 67, 13, 255), new Color32(57, 13, 82, 255), new Color32(13, 24, 82, 255) };
		Run("tap START", "tap SHOWHAIR");
		// At 1280 x 720, the lower background is scaled to the screen width and the side bar sits
		// at x = 590.
		Assert.Equal(1280f, Obj("LowerBackground").transform.localScale.x);
		Assert.Equal(590f, Obj("SideBar").transform.localPosition.x);
		Run("send AllPrincess PlayAnim 2");
		Assert.Equal("wave", Playing);
		// Half a second into play mode, spot 0 is on and spot 1 is off. The disco ball plays spin,
		// and both its default clip and sway loop.
		Run("tap PLAYSTUDIO", "wait 0.5");
		Assert.True(On("Spot0"));
		Assert.False(On("Spot1"));
		Animation disco = Obj("DiscoBall").animation;
		Assert.Equal("spin", disco.playing);
		Assert.Equal(WrapMode.Loop, disco.clip.wrapMode);
		Assert.Equal(WrapMode.Loop, disco["sway"].wrapMode);
		for (int i = 0; i < 4; i++)
			Assert.Contains(Mat("Pane" + i).color.ToString(), floorColours.Select(c => c.ToString()));
		Assert.True(Obj("Balloons").GetComponentsInChildren<Renderer>().Length > 0, "spawned balloons are shown");
		// Turned by up to 90° about each axis; angles put straight into x, y and z gave w = 0, a half turn.
		foreach (Quaternion q in Obj("Balloons").GetComponentsInChildren<Renderer>().Select(r => r.transform.rotation))
			Assert.True(Math.Abs(q.w) > 0.001f, q + " is a half turn");
		// Walking the doll to (3, 2) sets the beach ball spinning. Two seconds later spot 1 turns
		// on and the disco ball switches to sway.
		GameObject ball = Obj("BeachBall");
		TapWorld(3, 2);
		Run("wait 3");
		Assert.True(ball.rigidbody.angularVelocity.magnitude > 1);
		Run("wait 2");
		Assert.True(On("Spot1"));
		Assert.Equal("sway", disco.playing);
		ball.transform.position = new Vector3(30, 4, 30); // knocked far away
		Run("wait 0.05");
		// Within one 0.05 s step the ball's height is pinned to 0.5, while x stays far out.
		Assert.Equal(0.5f, ball.transform.position.y);
		Assert.True(ball.transform.position.x > 25);
		Run("wait 5"); // its next distance check puts it back where it started (whence it may roll on)
		Assert.True(Vector3.Distance(new Vector3(3, 0.5f, 2), ball.transform.position) < 5);
		// SNAP shows the white flash, whose material is at render queue 3000.
		Run("tap SNAP");
		Assert.Equal(3000, Mat("WhiteFlash").renderQueue);
	}

	[Fact]
	public void EditorTools()
	{
		// In each pair the first object must exist and the second must not, so the scene holds no
		// further copies such as HAIR04.
		foreach (string[] copies in new[] { new[] { "HAIR03", "HAIR04" }, new[] { "DRESSPRINT03", "DRESSPRINT04" }, new[] { "SHOE02", "SHOE03" }, new[] { "ACTION01", "ACTION02" } })
		{
			Assert.NotNull(Obj(copies[0]));
			Assert.Null(Obj(copies[1]));
		}
		// The helper components are not attached in the scene, and the side bar's children come in
		// the order listed.
		Assert.Null(Obj("EditorTools").GetComponent<duplicateObject>());
		Assert.Null(Obj("EditorTools").GetComponent<TempScript>());
		Assert.Equal(new[] { "TROPHIES", "STATS", "HELP", "INFO" }, Obj("SideBar").transform.Cast<Transform>().Select(t => t.name));
		Assert.Null(Obj("SideBar").GetComponent<RenameChildren>());
		Assert.Null(Obj("SideBar").GetComponent<changeUISpritecolors>());
		// The STATS label has a black outline around (1, 0.85, 0.4) text, and the notification
		// icon has alpha 240/255, about 0.941.
		UILabel label = Obj("STATS/Label").GetComponent<UILabel>();
		Assert.Equal(UILabel.Effect.Outline, label.effectStyle);
		Same(new Color(1, 0.85f, 0.4f), label.color);
		Same(Color.black, label.effectColor);
		Assert.Equal(240f / 255f, Sprite("NotificationPanel/Icon").a);
	}
}
