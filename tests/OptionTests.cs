/*
 * Each test rebuilds the scene, optionally with arguments such as a language or a gift code,
 * starts it, and drives the OptionControl singleton through SendMessage. Checks cover dialog
 * visibility, the map move buttons, the settings in DataControl and PlayerPrefs, and the lines
 * printed for sounds, URLs and shares. Settings saved before Scene.Start show how Start restores
 * them.
 */
using UnityEngine;
using Xunit;

public class OptionTests {
	private static OptionControl Started(params string[] args){
		Game.Build(args);
		Scene.Start();
		return OptionControl.Instance;
	}

	[Fact]
	public void PanelOpensOutsideBattleAndCloses(){
		OptionControl option= Started();
		// While the battle root is active, the open request is ignored; Show opens the panel
		// directly once the battle root is off.
		BattleControl.Instance._battle_all.SetActive(true);
		Game.Send("Option", "OnTouchOptionOpen");
		Assert.False(option._option_dlg.activeSelf);
		BattleControl.Instance._battle_all.SetActive(false);
		Game.Send("Option", "Show");
		Assert.True(option._option_dlg.activeSelf);
		Assert.False(TouchControl.Instance._map_move_btns.activeSelf);
		Game.Send("Option", "OnTouchOptionClose");
		Assert.False(option._option_dlg.activeSelf);
		Assert.True(TouchControl.Instance._map_move_btns.activeSelf);
	}

	[Fact]
	public void SoundMusicAndFreeDiamondSwitchesFlipAndSave(){
		OptionControl option= Started();
		Game.Output.GetStringBuilder().Clear();
		// Turning sound off sets the NGUI volume to 0, hides the switch's inner mark and saves the
		// setting. A sound played while it is off prints nothing.
		Game.Send("Option", "OnChangeSound");
		Assert.Equal(0, NGUITools.soundVolume);
		Assert.False(option._sound_inside.activeSelf);
		Assert.False(DataControl.Instance.IsSoundOn());
		SoundManager.Instance.PlaySound("normal_attack");
		Assert.Equal("", Game.Output.ToString());
		Game.Send("Option", "OnChangeSound");
		Assert.Equal(1, NGUITools.soundVolume);

		Game.Send("Option", "OnChangeMusic");
		Assert.False(SoundManager.Instance._background.isPlaying);
		Assert.False(DataControl.Instance.IsMusicOn());
		Game.Send("Option", "OnChangeMusic");
		Assert.True(SoundManager.Instance._background.isPlaying);

		// Flipping the free-diamond switch does not touch the background music.
		Game.Send("Option", "OnChangeFreeDiamond");
		Assert.False(option._freediamond_inside.activeSelf);
		Assert.True(DataControl.Instance.IsNeverShowFreeDiamondSetting());
		Assert.True(SoundManager.Instance._background.isPlaying);
	}

	[Fact]
	public void StartRestoresSavedSettingsAndEnglishLayout(){
		Game.Build();
		// Settings are saved before Scene.Start so that Start has to read them back.
		DataControl.Instance.SetSoundOn(false);
		DataControl.Instance.SetMusicOn(false);
		DataControl.Instance.SetNeverShowFreeDiamond(true);
		DataControl.Instance.SetControlSetting(1);
		Scene.Start();
		OptionControl option= OptionControl.Instance;
		Assert.Equal(0, NGUITools.soundVolume);
		Assert.False(SoundManager.Instance._background.isPlaying);
		Assert.False(option._freediamond_inside.activeSelf);
		Assert.True(option._control_selections[1].activeSelf);
		// Scheme 1 shows the joystick at 150 by 150.
		Assert.True(option._joystick.transform.parent.gameObject.activeSelf);
		Assert.Equal(new Vector2(150, 150), option._joystick.GetComponent<RectTransform>().sizeDelta);
		Assert.False(option._control_choose_dlg.activeSelf);
		// In English the share row stays hidden, and the panel uses the 332-high background at y
		// -150.
		Assert.False(option._share_content.activeSelf);
		Assert.Equal(332, option._option_bg.height);
		Assert.Equal(-150, option._option_dlg.transform.localPosition.y);
	}

	[Fact]
	public void ControlSchemeIsAskedAfterGuideThenChosenSavedAndApplied(){
		Game.Build();
		// At this guide progress, Start opens the control-choice dialog and hides both the move
		// buttons and the joystick until a choice is made.
		DataControl.Instance._game_progress= GameProgress.Act1guaidHard6_LevelUp;
		Scene.Start();
		OptionControl option= OptionControl.Instance;
		Assert.True(option._control_choose_dlg.activeSelf);
		Assert.False(TouchControl.Instance._map_move_btns.activeSelf);
		Assert.False(option._joystick.transform.parent.gameObject.activeSelf);

		// Scheme 1 is stored as index 0 and gives a 300 by 300 joystick whose base moves and snaps
		// to the finger; scheme 3 hides the joystick.
		Game.Send("Option", "OnChooseControl1");
		Assert.True(option._control_selections[0].activeSelf);
		Assert.False(option._control_selections[3].activeSelf);
		Assert.Equal(0, DataControl.Instance.GetControlSetting());
		Assert.True(option._joystick.transform.parent.gameObject.activeSelf);
		Assert.True(option._joystick.MoveBase && option._joystick.SnapsToFinger);
		Assert.Equal(new Vector2(300, 300), option._joystick.GetComponent<RectTransform>().sizeDelta);
		Game.Send("Option", "OnChooseControl3");
		Assert.False(option._joystick.transform.parent.gameObject.activeSelf);

		// Saved data is wiped first, so the value checked below can only come from closing the
		// dialog, which stores scheme 3 as 2.
		PlayerPrefs.DeleteAll();
		Game.Send("Option", "OnTouchControlSettingClose");
		Assert.Equal(2, PlayerPrefs.GetInt("control_setting", -1));
		Assert.True(TouchControl.Instance._map_move_btns.activeSelf);
	}

	[Fact]
	public void HomeClearsMapBufferAndLoadsStart(){
		Started();
		// The buffered map is destroyed, so Unity's null check is true for the kept reference.
		GameObject buffered= MapBufferManager.GetInstance()._maps[0];
		Game.Send("Option", "OnTouchHome");
		Assert.True(buffered==null);
		Assert.Empty(MapBufferManager.GetInstance()._maps);
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void StoreReviewOpensTheLanguagesStore(){
		Started();
		Game.Send("Option", "OnTouchOptionComment");
		Localization.language= "Chinese";
		Game.Send("Option", "OnTouchOptionComment");
		// Splitting on the prefix puts the first printed URL, the English one, at index 1 and the
		// Chinese one at index 2.
		string[] urls= Game.Output.ToString().Split("open url: ");
		Assert.Contains("/us/", urls[1]);
		Assert.Contains("/cn/", urls[2]);
	}

	[Fact]
	public void GiftCodeIsRedeemedOnceAndUnknownCodesRefused(){
		// The argument sets up the gift code GIFT50 worth 50 diamonds.
		OptionControl option= Started("GIFT50=50");
		bool first= true;
		foreach(string code in new[]{ "GIFT50", "GIFT50", "NOSUCH", "" }){
			Game.Send("Option", "OnClickDuiHuan");
			Assert.True(option._duihuan_input.isSelected);
			Assert.Equal("", option._duihuan_input.value);
			option._duihuan_input.value= code;
			// The move buttons are hidden before each confirm so that the check below shows
			// whether that confirm restored them.
			TouchControl.Instance.ShowMapMoveBtns(false);
			Game.Send("Option", "ConfirmDuiHuan");
			// Only the first code closes the dialog and restores the buttons. The repeat, the
			// unknown code and the empty code keep it open, and the diamonds stay at 50.
			Assert.Equal(!first, option._duihuan_dlg.activeSelf);
			Assert.Equal(first, TouchControl.Instance._map_move_btns.activeSelf);
			Assert.Equal(50, PlayerPrefs.GetInt("diamond"));
			first= false;
		}
		// The refused codes leave the tip with the redemption message.
		Assert.Equal("Gift code redeemed! Diamonds x50", Utils.Instance._tip.text);
		Game.Send("Option", "CancelDuiHuan");
		Assert.False(option._duihuan_dlg.activeSelf);
		Assert.True(TouchControl.Instance._map_move_btns.activeSelf);
	}

	[Fact]
	public void ShareAddsTheDailyRewardOnceAndClearsTheRedDot(){
		// In Chinese the share row and its red dot are shown.
		OptionControl option= Started("Chinese");
		Assert.True(option._share_content.activeSelf);
		Assert.True(option._reddot.activeSelf);
		Game.Send("Option", "OnTouchOptionWeixin");
		Assert.Equal(GlobalUtils._share_reward, PlayerPrefs.GetInt("diamond"));
		Assert.False(option._reddot.activeSelf);
		// A second share adds no diamonds, though it still prints the share line.
		Game.Send("Option", "OnTouchOptionWeixin");
		Assert.Equal(GlobalUtils._share_reward, PlayerPrefs.GetInt("diamond"));
		Assert.Contains("wechat: shared to a friend", Game.Output.ToString());
	}
}
