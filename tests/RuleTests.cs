/*
 * Tests drive the dress-up scene with scripted taps, drags, pinches, dialog answers and tracker
 * events, then check models, materials, saved preferences, labels and log lines. The static
 * helpers at the top shorten those checks, and Look flattens every saved field of the doll, plus
 * what its models and materials show, into one string. Comparing two Look strings lets a test
 * prove that a whole design survived a save and load, or that bad input changed nothing. Each test
 * starts from a fresh scene, and Restart is used where a new start must read back what was stored
 * in PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Sends the raw choice code straight to MakeSelection, so tests can pass codes that no button
	/// carries, such as negative or malformed ones.
	/// </summary>
	static void Select(string choice) { Run("send UIController MakeSelection " + choice); }
	/// <summary>
	/// Single throws unless exactly one model in the group is active, so every call also checks
	/// that a choice never leaves two models, or none, showing.
	/// </summary>
	static string Shown(GameObject[] models) { return models.Single(m => m.active).name; }
	static Material DressMaterial { get { return Scene.Handler.Dresses.Single(d => d.active).renderer.material; } }
	static string[] Names { get { return Scene.Handler.PrincessNames.ToArray(); } }
	static int Option(string button) { return Obj(button).GetComponent<SendMessageOnTap>().option; }
	/// <summary>
	/// Writes to the achievement key formed from the code plus "_default", letting a test mark a
	/// trophy earned or unearned without playing for it.
	/// </summary>
	static void Earn(string code, bool earned = true) { GameProfileAchievements.Current.SetAchievementValue(code + "_default", earned); }

	// Every saved field of the doll, and what the models show.
	static string Look()
	{
		// Joining every index, colour, active model name and texture name into one space-separated
		// string means a single equality check catches a change in any of them.
		DressupHandler d = Scene.Handler;
		Material dress = DressMaterial, skin = d.Skin.renderer.material;
		return string.Join(" ", d.DressIndex, d.DressTextureIndex, d.DressTexturePrintIndex, d.isPrint, d.faceIndex, d.HairIndex, d.ShoeIndex,
			d.activeDressColor, d.activeDress2Color, d.activeHairColor, d.activeSkinTone, d.activeShoeColor, Shown(d.Dresses), Shown(d.Hairs), Shown(d.Shoes),
			dress.GetTexture("_FaceTex").name, dress.GetColor("_Color"), dress.GetColor("_FaceColor"), d.Hairs[d.HairIndex].renderer.material.color,
			d.Shoes[d.ShoeIndex].renderer.material.color, skin.mainTexture.name, skin.color);
	}

	[Fact]
	public void MakeSelectionReadsPrintAndPatternBeforeDressAndIgnoresWhatItCannotRead()
	{
		// The dress is chosen first so the print and pattern choices that follow can be checked
		// against a known model.
		Select("DRESS01");
		// A print code must not be read as a dress code: the model stays DressModel1 while only
		// the _FaceTex texture changes.
		Select("DRESSPRINT03");
		Assert.Equal("DressModel1", Shown(Scene.Handler.Dresses));
		Assert.Equal("print3", DressMaterial.GetTexture("_FaceTex").name);
		// The lower-case code shows that choices are matched without regard to case.
		Select("dresspattern02");
		Assert.Equal("DressModel1", Shown(Scene.Handler.Dresses));
		Assert.Equal("pattern2", DressMaterial.GetTexture("_FaceTex").name);
		// Each junk code either lacks a number or carries an unreadable one, and none of them may
		// change any field Look reports.
		string look = Look();
		foreach (string junk in new[] { "DRESSPRINTX", "DRESSPATTERN", "DRESS", "HAIRX", "SKIN", "SHOE", "FOO12" })
			Select(junk);
		Assert.Equal(look, Look());
		Select("SHOE02");
		Select("HAIR01");
		Select("SKIN03");
		Assert.Equal("ShoeModel2", Shown(Scene.Handler.Shoes));
		Assert.Equal("HairModel1", Shown(Scene.Handler.Hairs));
		Assert.Equal("face3", Mat("Skin").mainTexture.name);
	}

	[Fact]
	public void ChoicesWrapBelowZeroAndPastTheEnd()
	{
		// Each lambda reads, at the moment it is called, what one part of the doll currently
		// shows, so one loop can check every kind of choice.
		Func<string> dress = () => Shown(Scene.Handler.Dresses), hair = () => Shown(Scene.Handler.Hairs), shoe = () => Shown(Scene.Handler.Shoes);
		Func<string> face = () => Mat("Skin").mainTexture.name, print = () => DressMaterial.GetTexture("_FaceTex").name;
		// The expected names fit four dresses, four hairs, three shoes, four faces, four prints
		// and four patterns: DRESS-1 wraps to 3 and DRESS05 to 5 mod 4 = 1, SHOE04 to 4 mod 3 = 1,
		// and DRESSPATTERN-3 to -3 + 4 = 1.
		var cases = new (string, Func<string>, string)[] {
			("DRESS-1", dress, "DressModel3"), ("DRESS05", dress, "DressModel1"), ("HAIR-2", hair, "HairModel2"), ("HAIR06", hair, "HairModel2"),
			("SHOE-1", shoe, "ShoeModel2"), ("SHOE04", shoe, "ShoeModel1"), ("SKIN-1", face, "face3"), ("SKIN05", face, "face1"),
			("DRESSPRINT-1", print, "print3"), ("DRESSPRINT06", print, "print2"), ("DRESSPATTERN-3", print, "pattern1"), ("DRESSPATTERN04", print, "pattern0") };
		foreach ((string choice, Func<string> shown, string expected) in cases)
		{
			Select(choice);
			// The message names the failing choice and what it showed, because a bare Assert.True
			// would not say which case broke.
			Assert.True(expected == shown(), choice + " showed " + shown());
		}
	}

	[Fact]
	public void SavedNamesAreOneCommaStringWithEachNameOnce()
	{
		Run("tap START");
		foreach (string name in new[] { "Anna", "Belle", "Anna", "Cara" })
			Run("tap SAVEDEVICE", "answer " + name);
		// The stored string starts with a comma and holds the repeated name once, so saving under
		// a name already taken adds nothing to the list.
		Assert.Equal(",Anna,Belle,Cara", PlayerPrefs.GetString("PrincessNames"));
		Restart();
		Assert.Equal(new[] { "Anna", "Belle", "Cara" }, Names);
		// After a single entry is deleted, the stored list is written back with no leading comma.
		Run("send AllPrincess DeleteEntry Belle");
		Assert.Equal("Anna,Cara", PlayerPrefs.GetString("PrincessNames"));
		Run("send AllPrincess DeleteAll");
		Assert.Equal("", PlayerPrefs.GetString("PrincessNames"));
		Restart();
		Assert.Empty(Names);
	}

	[Fact]
	public void ASavedDesignComesBackWholeAfterANewStart()
	{
		// Every part of the doll gets a value that differs from a fresh start, including a colour
		// picked by dragging, so the comparison after loading covers them all.
		Run("tap START", "tap SHOWDRESS", "tap DRESS02", "tap DRESSPRINT03", "tap DRESSPATTERN01", "tap DressSwatch01", "tap Dress2Swatch02",
			"tap SHOWHAIR", "tap HAIR03", "tap HairSwatch01", "tap SHOWSKIN", "tap SKIN02", "tap SkinSwatch02",
			"tap SHOWSHOE", "tap SHOE01", "drag ShoeColorPicker 70 0", "tap SAVEDEVICE", "answer Anna");
		string saved = Look();
		Restart();
		// A restart must change the look, or the final equality would pass even if loading did
		// nothing.
		Assert.NotEqual(saved, Look());
		Run("tap START", "tap LOADDEVICE", "answer Anna");
		Assert.Equal(saved, Look());
	}

	[Fact]
	public void LoadingAnUnknownNameSaysSoAndLeavesTheLookAlone()
	{
		Run("tap START", "tap SAVEDEVICE", "answer Anna", "tap SHOWDRESS", "tap DRESS03");
		string look = Look();
		Run("tap LOADDEVICE", "answer Zed");
		// The unknown name yields an alert offering another try or a cancel, and the doll keeps
		// its current look.
		Assert.Contains("Alert: Zed does not exist |  [Try Something Else] [Cancel]", Log);
		Assert.Equal(look, Look());
		Run("answer Try Something Else");
		// Try Something Else shows the load prompt again, listing the one saved name, so the
		// prompt has now appeared twice.
		Assert.Equal(2, Count(Log, "Alert: Load which Princess? |  [Anna] [Cancel]"));
		Run("answer Cancel");
		Assert.Equal(look, Look());
	}

	[Fact]
	public void DataPanelNumbersItsSlotsAndRefusesATakenName()
	{
		Run("tap START", "tap SAVEDRESS", "tap LOADTOP");
		Assert.Equal("No Saves Available", Label("NewPrincessButton(Clone)/Label"));
		// With no saves, the placeholder slot carries no SendMessageOnTap, so tapping it can start
		// nothing.
		Assert.Null(Obj("NewPrincessButton(Clone)/Button").GetComponent<SendMessageOnTap>());
		Run("tap BACK", "wait 0.1", "tap SAVETOP", "tap NewPrincessButton/Button", "cancel",
			"tap NewPrincessButton/Button", "answer Anna", "tap NewPrincessButton/Button", "answer Belle");
		Assert.DoesNotContain("Duplicate name!", Log); // the cancelled prompt left no listener behind
		// The new-name slot holds option 0 and saved slots count up from 1 in the order they were
		// saved.
		Assert.Equal(new[] { 0, 1, 2 }, new[] { "NewPrincessButton/Button", "z_Anna/Button", "z_Belle/Button" }.Select(Option));
		Run("tap NewPrincessButton/Button", "answer Anna");
		Assert.Contains("Alert: Duplicate name! | Anna already exists", Log);
		Assert.Equal(new[] { "Anna", "Belle" }, Names);
		// Only the tapped slot is overwritten: its dress index becomes 1 while the other saved
		// princess keeps 0.
		Run("send AllPrincess SetNextDressModel", "tap z_Belle/Button");
		Assert.Equal(1, PlayerPrefs.GetInt("BelleDressIndex"));
		Assert.Equal(0, PlayerPrefs.GetInt("AnnaDressIndex"));
		Run("tap BACK", "wait 0.1", "tap LOADTOP");
		// In the load panel there is no new-name slot, so the saved slots are numbered from 0.
		Assert.Equal(new[] { 0, 1 }, new[] { "z_Anna/Button", "z_Belle/Button" }.Select(Option));
		Run("tap z_Anna/Button");
		Assert.Equal("DressModel0", Shown(Scene.Handler.Dresses));
	}

	[Fact]
	public void DeviceDialogsHandNoCancelAndDeleteAllToTheirCallbacksOnce()
	{
		Run("tap START", "tap SAVEDEVICE", "answer Anna", "tap SAVEDEVICE", "answer Belle");
		// Cancelling the first prompt must hand nothing on, or answering Load on the second would
		// open the load list twice.
		Run("send EtceteraBridge PromptLoadOrSave", "answer Cancel", "send EtceteraBridge PromptLoadOrSave", "answer Load");
		Assert.Equal(1, Count(Log, "Load which Princess?"));
		// Picking a name under Delete asks for confirmation first; answering No in the next step
		// leaves both names saved.
		Run("answer Cancel", "send EtceteraBridge PromptLoadOrSave", "answer Delete", "answer Anna");
		Assert.Contains("Alert: Delete Anna? |  [yes] [No]", Log);
		Run("answer No", "send EtceteraBridge PromptLoadOrSave", "answer Delete", "answer Cancel");
		Assert.Equal(new[] { "Anna", "Belle" }, Names);
		Run("send EtceteraBridge PromptLoadOrSave", "answer Save");
		Assert.Contains("Prompt: Save Princess | Enter a Name for your Princess. \"Belle\"", Log);
		// The bare answer submits an empty name, which saves under the name suggested by default;
		// the dismissed save and load dialogs that follow add nothing.
		Run("answer", "tap SAVEDEVICE", "cancel", "tap LOADDEVICE", "cancel", "tap SAVEDEVICE", "answer Cara", "answer OK");
		Assert.Equal(4, Count(Log, "SAVE SUCCESS")); // Anna, Belle, Belle again for the empty answer, Cara
		Assert.DoesNotContain("does not exist", Log); // the dismissed load dialog left no listener behind
		Assert.Equal(new[] { "Anna", "Belle", "Cara" }, Names);
		Run("send EtceteraBridge PromptLoadOrSave", "answer Delete", "answer Delete All");
		Assert.Contains("Alert: Delete all Princesses? |  [yes] [No]", Log);
		Run("answer yes");
		Assert.Empty(Names);
	}

	[Fact]
	public void SlotStripSnapsToWholeSlotsAndPointsTheButtonsAtTheCentredOne()
	{
		Run("tap START", "tap SAVEDEVICE", "answer Belle", "tap SAVEDEVICE", "answer Anna", "tap SAVEDRESS", "tap SAVETOP"); // laid out by name
		Transform strip = Obj("SlotPanel").transform;
		UIPanel panel = strip.GetComponent<UIPanel>();
		Run("drag z_Anna/Button -260 0", "wait 2"); // 1.3 cells: whole cells only
		Assert.Equal(-200f, strip.localPosition.x, 1);
		Assert.Equal(200f, panel.clipRange.x, 1);
		// Slot options follow save order while slots are laid out by name, so the second name
		// saved sits in the first cell after the new-name slot and carries option 2.
		Assert.Equal(2, Option("SAVESLOT"));
		Assert.Equal("Load2", Label("DebugLabel"));
		Run("drag z_Anna/Button -160 0", "wait 2"); // 1.8 cells: over half a cell goes on to the next
		Assert.Equal(-400f, strip.localPosition.x, 1);
		Assert.Equal(1, Option("SAVESLOT"));
		// Tapping the save slot overwrites the princess centred at that moment, then rebuilds the
		// list and puts the strip back at 0 with option 0.
		Run("tap SAVESLOT", "wait 2"); // the list rebuilt: at its start, the buttons on the slot shown there
		Assert.Equal("Belle", PlayerPrefs.GetString("LastSavedPrincess"));
		Assert.Equal(0f, strip.localPosition.x, 1);
		Assert.Equal(0, Option("SAVESLOT"));
		Run("drag NewPrincessButton/Button 600 0", "wait 3"); // never right of the first slot
		Assert.Equal(0f, strip.localPosition.x, 1);
		Run("tap BACK", "wait 0.1", "tap LOADTOP", "wait 0.2");
		Assert.Equal(1, Option("LOADSLOT")); // Anna's, shown first
		// A drag of 1000 units would pass the last cell, but the strip stops at -200, the last
		// visible slot, and loading from there picks the first name saved.
		Run("drag z_Anna/Button -1000 0", "wait 3"); // past the end: the last slot (the template is hidden)
		Assert.Equal(-200f, strip.localPosition.x, 1);
		Run("tap LOADSLOT");
		Assert.Contains("LOAD: Belle", Log);
	}

	[Fact]
	public void LayoutFollowsTheScreenForThreeSecondsAfterEachEnable()
	{
		Run("tap START");
		Screen.width = 1000;
		Screen.height = 600;
		Run("tap SHOWHAIR");
		Transform lower = Obj("LowerBackground").transform, side = Obj("SideBar").transform;
		// The 720 by 600 ratio gives 1.2 units a pixel, so 1000 pixels become a scale of 1200.
		Assert.Equal(new Vector3(1200, 1, 1), lower.localScale); // 1000 pixels at 720 / 600 units a pixel
		Assert.Equal(550f, side.localPosition.x); // half of that, less 50
		Run("wait 3");
		Screen.width = 1200;
		Run("wait 0.1");
		// Once the three seconds are over, the lower background keeps 1200 although the width is
		// now 1200 pixels, while the side bar reads 670, that is 1200 × 1.2 / 2 − 50.
		Assert.Equal(1200f, lower.localScale.x);
		Assert.Equal(670f, side.localPosition.x);
		Run("tap HIDECHOICES", "tap SHOWCHOICES", "tap SHOWHAIR");
		// Enabling the panel again restarts the window, so the new width gives 1200 × 1.2 = 1440.
		Assert.Equal(1440f, lower.localScale.x);
		Run("tap PLAYSTUDIO", "tap CUSTOMTARGET");
		Assert.Equal(new Vector3(144, 144, 144), Obj("CustomImageDisplay").transform.localScale); // a tenth of the width, all ways
	}

	[Fact]
	public void PinchNeverScalesTheDollUnderTwoNorBringsItPastItsLimit()
	{
		Transform doll = Scene.Doll.transform, hold = Obj("PrincessHoldPos").transform;
		// Pinching out by 150 takes the doll's scale to 2.5, and pinching back by 20 takes it to
		// 2.3.
		Run("tap START", "pinch 150");
		Assert.Equal(2.5f, doll.localScale.x, 3);
		Run("pinch -20");
		Assert.Equal(2.3f, doll.localScale.x, 3);
		Run("pinch -50");
		// Pinching in by 50 more stops the scale at 2.
		Assert.Equal(2f, doll.localScale.x);
		Run("pinch 400");
		// A large pinch out may move the hold position no further than local z 1.229432; any
		// further pinch out leaves it there, and pinching back moves it 0.5 down in world space.
		Assert.True(hold.localPosition.z <= 1.229432f);
		Vector3 limit = hold.position;
		Run("pinch 50");
		Assert.Equal(limit, hold.position);
		Run("pinch -50");
		Assert.Equal(limit.y - 0.5f, hold.position.y, 3);
	}

	[Fact]
	public void PlayIgnoresTheScreenBandsAndNearGroundAndEffectZeroIsSilent()
	{
		Transform doll = Scene.Doll.transform;
		// Taps and drags near the top and bottom of the screen, at y 600, 100, 590 and 110, must
		// not send the doll anywhere.
		Run("tap START", "tap PLAYSTUDIO", "tap 640 600", "tap 640 100", "drag 640 590 0 20", "drag 640 110 0 -20");
		// A tap 1.5 units from the start point does not move the doll or start the walk animation.
		TapWorld(1.5f, 0);
		Run("wait 0.5");
		Near(Vector3.zero, doll.position);
		Assert.NotEqual("walk", Playing);
		// A drag ending 150 pixels below the centre sends the doll to the ground there, near z −3,
		// and it idles once it arrives.
		Run("drag 640 360 0 -150", "wait 3");
		Assert.InRange(doll.position.z, -3f, -2.9f); // the ground seen 150 pixels below the centre
		Assert.Equal("idle_02", Playing);
		Run("tap EFFECT02", "tap EFFECT00");
		Assert.False(Scene.PlayMode.audio.isPlaying);
		Assert.Null(Obj("Confetti2(Clone)"));
		// Three steps of NEXTCONFETTI reach music3, and a fourth step gives silence with no
		// confetti clone.
		Run("tap NEXTCONFETTI", "tap NEXTCONFETTI", "tap NEXTCONFETTI");
		Assert.Equal("music3", Scene.PlayMode.audio.clip.name);
		Run("tap NEXTCONFETTI");
		Assert.False(Scene.PlayMode.audio.isPlaying);
		Assert.Null(Obj("Confetti3(Clone)"));
	}

	[Fact]
	public void TheDollIsResetWhenTheFirstCardIsFoundAndTheLastLostInPlayOnly()
	{
		Transform doll = Scene.Doll.transform;
		// Outside play mode, finding and losing a card leaves the doll parented to its hold
		// position at local zero instead of sending it walking.
		Run("tap START", "found ImageTarget", "lost ImageTarget", "wait 0.5");
		Assert.Same(Obj("PrincessHoldPos").transform, doll.parent);
		Near(Vector3.zero, doll.localPosition); // held, not sent walking
		Run("tap PLAYSTUDIO");
		TapWorld(3, 2);
		Run("wait 3", "found ImageTarget");
		Near(Vector3.zero, doll.position);
		TapWorld(3, 2);
		// Once a custom card is known, finding and losing the image card neither resets the doll
		// nor leaves that card in knownTrackers; only losing the last known card brings the doll
		// back to the origin.
		Run("wait 3", "found CustomTarget", "found ImageTarget", "lost ImageTarget");
		Assert.Equal(new[] { "CustomTarget" }, CameraController.knownTrackers.Select(t => t.name));
		Assert.Equal(3f, doll.position.x, 2); // still where it walked
		Run("lost CustomTarget");
		Near(Vector3.zero, doll.position);
	}

	[Fact]
	public void CaptureNeedsAGoodFrameAndScanningResumesOnlyWithNoCardSeen()
	{
		UserDefinedTargetBuildingBehaviour builder = Obj("UserDefinedTargetBuilder").GetComponent<UserDefinedTargetBuildingBehaviour>();
		ImageTargetBehaviour target = Obj("CustomTarget").GetComponent<ImageTargetBehaviour>();
		// A capture before any frame quality is known shows the picker alert, and scanning carries
		// on.
		Run("tap START", "tap PLAYSTUDIO", "tap CUSTOMTARGET", "tap CAPTURE"); // before any frame was judged
		Assert.True(On("CustomPickerAlert"));
		Assert.True(builder.mCurrentlyScanning);
		// At MEDIUM quality the capture builds a trackable, scanning stops, and the alert stays
		// hidden.
		Run("tap ALERTOK", "wait 0.5", "quality MEDIUM", "tap CAPTURE", "wait 0.1"); // the resumes queued while the helper opened have run
		Trackable first = target.Trackable;
		Assert.NotNull(first);
		Assert.False(builder.mCurrentlyScanning || On("CustomPickerAlert"));
		Run("wait 1", "quality HIGH", "tap CAPTURE", "wait 0.1");
		// A later capture swaps in a new trackable, and a card that is then found keeps scanning
		// off.
		Assert.NotSame(first, target.Trackable);
		Run("found ImageTarget", "wait 1");
		Assert.False(builder.mCurrentlyScanning);
	}

	[Fact]
	public void NotificationsShowOneAtATimeEachAfterThePreviousHasHidden()
	{
		Run("wait 1");
		foreach (string title in new[] { "A", "B", "C" })
			Run("send UINotificationAchievement QueueNotification " + title + " about" + title + " Achievement");
		Assert.Equal("A", Label("NotificationPanel/Title"));
		// At 5.3 seconds the first notice is still shown at local y 0, so the second must wait
		// until the panel has hidden.
		Run("wait 5.3");
		Assert.Equal("A", Label("NotificationPanel/Title"));
		Assert.Equal(0f, Obj("NotificationPanel").transform.localPosition.y, 2);
		Run("wait 0.4");
		Assert.Equal("B", Label("NotificationPanel/Title"));
		Assert.Equal("aboutB", Label("NotificationPanel/Description"));
		Run("wait 5.5");
		Assert.Equal("C", Label("NotificationPanel/Title"));
	}

	[Fact]
	public void TrophyTotalHasAPlusOnlyAboveZeroAndCountsOnlyEarnedTrophies()
	{
		Run("tap TROPHIES", "wait 1");
		Assert.Equal("0", Label("TrophyPoints"));
		// A trophy not yet earned shows an empty points label.
		Assert.Equal("", Label("AchievementItem5/ValueObject/LabelPoints"));
		Earn("achieve_photographer");
		Run("send TrophyPanel Init", "wait 0.5");
		Assert.Equal("0", Label("TrophyPoints"));
		Assert.Equal("0", Label("AchievementItem5/ValueObject/LabelPoints"));
		// An earned trophy shows its points, even 0, with its icon fully opaque, yet a total of 0
		// still shows no plus sign.
		Assert.Equal(1f, Sprite("AchievementItem5/ValueObject/Icon").a);
		foreach (string code in new[] { "achieve_test1", "achieve_stylist", "achieve_dancer" })
			Earn(code);
		Earn("achieve_first_dress", false);
		Run("send TrophyPanel Init", "wait 0.5");
		// The three newly earned trophies sum to 45, the unearned one adds nothing and shows a
		// dimmed icon at alpha 0.33.
		Assert.Equal("+45", Label("TrophyPoints"));
		Assert.Equal("", Label("AchievementItem2/ValueObject/LabelPoints"));
		Assert.Equal(0.33f, Sprite("AchievementItem2/ValueObject/Icon").a);
	}

	[Fact]
	public void ProgressIsClampedAndItsPercentStaysAcrossFrames()
	{
		UISlider slider = Obj("ProgressSlider").GetComponent<UISlider>();
		// A value of 1.3 is clamped to 100 %, and −0.2 to 0 %, with the slider at 0.
		Run("progress Load|Items|1.3", "wait 0.2");
		Assert.Equal("100 %", Label("LabelProgressPercentage"));
		Run("progress Load|Items|-0.2", "wait 0.2");
		Assert.Equal("0 %", Label("LabelProgressPercentage"));
		Assert.Equal(0f, slider.sliderValue);
		Run("progress Load|Items|0.25", "wait 1");
		Assert.Equal("25 %", Label("LabelProgressPercentage"));
		Assert.Equal(0.25f, slider.sliderValue);
	}

	[Fact]
	public void TheHelpPageTickedAwayStaysAwayAfterANewStart()
	{
		// Closing the help page without ticking the box stores nothing, so after a restart the
		// page opens again unticked.
		Run("tap HELP", "wait 0.1", "tap HELPCLOSE");
		Restart();
		Run("tap HELP", "wait 0.1");
		Assert.True(On("HelpPage"));
		Assert.False(Obj("DontShowHelp").GetComponent<UICheckbox>().isChecked);
		// Ticking the box before closing persists across a restart: help then stays hidden, the
		// pause panel shows, and the box stays ticked.
		Run("tap DontShowHelp", "tap HELPCLOSE");
		Restart();
		Run("tap HELP", "wait 0.1");
		Assert.False(On("HelpPage"));
		Assert.True(On("PausePanel"));
		Assert.True(Obj("DontShowHelp").GetComponent<UICheckbox>().isChecked);
	}
}
