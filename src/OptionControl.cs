/*
 * Controls the settings menu: sound, music, the free-diamond switch, a choice of four control
 * schemes, and gift-code redemption. Each change is saved through DataControl. Start replays the
 * saved settings by running the same toggles for each setting that differs from the field
 * defaults. It loads the control scheme without saving it again. Opening the menu hides the map
 * move buttons, and closing it or a dialog shows them again.
 */
using UnityEngine;
using System.Collections;
using CnControls;

public class OptionControl : MonoBehaviour {
	public GameObject _option_dlg;//设置菜单界面
	public GameObject _sound_inside;        //音效开关
	public GameObject _music_inside;        //音乐开关
	public GameObject _freediamond_inside;  //良心开关
	public GameObject _control_choose_dlg;   //操作方式选择
	public GameObject[] _control_selections; //控制方式选择
    public GameObject _share_content;
    public GameObject _reddot;

	public SimpleJoystick _joystick;
	public UITexture _option_bg;
	public GameObject _bottom_btns;


	/// <summary>
	/// Start assumes these starting values and flips each one whose saved value differs.
	/// </summary>
	private bool _sound_open=true;
	private bool _music_open=true;
	private bool _freediamond =true;
	private int _controlsetting=3;

	public static OptionControl Instance;
	

	public GameObject _duihuan_dlg;
	public UIInput _duihuan_input;
	public GameObject _duihuan_waiting;

	public OptionControl(){
		Instance= this;
	}
    
	//初始化
	// Use this for initialization
	void Start () {
		//初始化显示
		if(!DataControl.Instance.IsSoundOn()){
			// The toggles are coroutines that finish at once; starting one here flips the field,
			// the switch UI and the volume or music, and saves the same value again.
			StartCoroutine(OnChangeSound());
		}
		if(!DataControl.Instance.IsMusicOn()){
			StartCoroutine(OnChangeMusic());
		}
		if(DataControl.Instance.IsNeverShowFreeDiamondSetting()){
			StartCoroutine(OnChangeFreeDiamond());
		}
		// Players with no saved scheme who have reached the Act1guaidHard6_LevelUp progress step
		// are sent straight to the control chooser.
		if(!DataControl.Instance.HasControlSetting() && DataControl.Instance._game_progress>= GameProgress.Act1guaidHard6_LevelUp){
			TouchControl.Instance.ShowMapMoveBtns(false);
			OnTouchControlSetting();
		}
		// The field is set before OnChooseControl, so that call only updates the highlight, and
		// the scheme is applied by the explicit call below.
		_controlsetting= DataControl.Instance.GetControlSetting();
		OnChooseControl(_controlsetting, true);
		EffectiveControlSetting();
        
        string lang = null;
		if( Localization.language == "Chinese")
		{
        	if (lang == null || lang == "0")
        	{
        	    _share_content.SetActive(true);
                RefreshShareRedDot();
        	}
        	else
            	_share_content.SetActive(false);
        }
        else
        {
            // Other languages hide the share block and shrink and shift the menu to close the gap;
            // only English also refreshes the red dot.
            _share_content.SetActive(false);
            _option_bg.height = 332;
            _bottom_btns.transform.localPosition = new Vector3(0, 210, 0);
            _option_dlg.transform.localPosition = new Vector3(0.0f, -150.0f, 0.0f);
            if (Localization.language == "English")
            {
                RefreshShareRedDot();
            }
        }


	}

	// Update is called once per frame
	void Update () {
		
	}

	//显示设置菜单
	public void Show(){
		OnTouchOptionOpen();
	}

	//点击设置菜单开启
	public void OnTouchOptionOpen(){
		// The menu does not open while the battle view is active.
		if(BattleControl.Instance._battle_all.activeInHierarchy){
			return;
		}
		TouchControl.Instance.ShowMapMoveBtns(false);
		_option_dlg.SetActive(true);
	}
	//点击设置菜单关闭
	public void OnTouchOptionClose(){
		TouchControl.Instance.ShowMapMoveBtns(true);
		_option_dlg.SetActive(false);
	}
	//点击返回主页
	public void OnTouchHome(){
		MapBufferManager.GetInstance().ClearBuffer();
		// Clears the map buffer before loading the Start scene.
		Application.LoadLevel("Start");
	}
	//点击控制设置
	public void OnTouchControlSetting(){
		_option_dlg.SetActive(false);
		_control_choose_dlg.SetActive(true);
	}
	//点击控制设置关闭 
	public void OnTouchControlSettingClose(){
		TouchControl.Instance.ShowMapMoveBtns(true);
		_control_choose_dlg.SetActive(false);

		// Saves the current scheme only if none is stored yet, so closing the first-time chooser
		// without picking still records one.
		if(!DataControl.Instance.HasControlSetting()){
			DataControl.Instance.SetControlSetting(_controlsetting);
		}
	}

	//音效开关
	public IEnumerator OnChangeSound(){
		_sound_open=!_sound_open;
		_sound_inside.SetActive(_sound_open);
		if(_sound_open){
			// Sets NGUI's global sound volume to full or silent; music is handled separately
			// through SoundManager.
			NGUITools.soundVolume=1;
		}else{
			NGUITools.soundVolume=0;
		}
		DataControl.Instance.SetSoundOn(_sound_open);
		yield break;
	}
	//音乐开关
	public IEnumerator OnChangeMusic(){
		_music_open=!_music_open;
		_music_inside.SetActive(_music_open);
		if(_music_open){
			SoundManager.Instance.ResumeBackGround();
		}else{
			SoundManager.Instance.StopBackGround();
		}
		DataControl.Instance.SetMusicOn(_music_open);
		yield break;
	}
	//良心开关
	public IEnumerator OnChangeFreeDiamond(){
		_freediamond=!_freediamond;
		_freediamond_inside.SetActive(_freediamond);
		// The stored flag is the inverse of the switch: it saves "never show" as true when the
		// switch is off.
		DataControl.Instance.SetNeverShowFreeDiamond(!_freediamond);
		yield break;
	}
	//点击选择操作方式一
	public void OnChooseControl1(){
		OnChooseControl(0);
	}
	//点击选择操作方式2
	public void OnChooseControl2(){
		OnChooseControl(1);
	}
	//点击选择操作方式3
	public void OnChooseControl3(){
		OnChooseControl(2);
	}

	public void OnChooseControl4(){
		OnChooseControl(3);
	}

	/// <summary>
	/// Highlights only the chosen entry of the four, so index must be 0 to 3. Saving and applying
	/// happen only when the index changes, and load_or_set true skips the save for a value just
	/// loaded.
	/// </summary>
	private void OnChooseControl(int index, bool load_or_set=false){
		_control_selections[0].SetActive(false);
		_control_selections[1].SetActive(false);
		_control_selections[2].SetActive(false);
        _control_selections[3].SetActive(false);
		
		_control_selections[index].SetActive(true);
		if(_controlsetting!=index){
			_controlsetting= index;
			if(!load_or_set){ //do not save when load
				DataControl.Instance.SetControlSetting(_controlsetting);
			}
			EffectiveControlSetting();
		}
	}
	//设置实际起效的操作方式
	private void EffectiveControlSetting(){
		// Scheme 0 is a floating joystick that snaps to the finger at 300 by 300, and 1 is a fixed
		// joystick at 150 by 150. Schemes 2 and 3 hide the joystick; any other value changes
		// nothing.
		switch(_controlsetting){
		case 0:
			_joystick.transform.parent.gameObject.SetActive(true);
			_joystick.MoveBase= true;
			_joystick.SnapsToFinger= true;
			_joystick.GetComponent<RectTransform>().sizeDelta= new Vector2(300, 300);
			break;
		case 1:
			_joystick.transform.parent.gameObject.SetActive(true);
			_joystick.MoveBase= false;
			_joystick.SnapsToFinger= false;
			_joystick.GetComponent<RectTransform>().sizeDelta= new Vector2(150, 150);
			break;
			
		case 2:
			_joystick.transform.parent.gameObject.SetActive(false);
			break;
        case 3:
            _joystick.transform.parent.gameObject.SetActive(false);
	        break;
		}
	}

	public void OnTouchOptionWeixin()
	{
		GlobalUtils.ShareToWechat(false);
	}

	public void OnTouchOptionComment(){
		// Opens the store page for English or Chinese; other languages open nothing.
		if(Localization.language=="English"){
			Application.OpenURL("https://itunes.apple.com/us/app/morgul-the-endless-dungeon/idYOUR_APP_ID_EN?l=zh&ls=1&mt=8");
        }else if(Localization.language=="Chinese"){
			Application.OpenURL("https://itunes.apple.com/cn/app/mo-ku-wu-jin-de-de-xia-cheng/idYOUR_APP_ID_CN?l=zh&ls=1&mt=8");
		}
	}

    /// <summary>
    /// Shows the red dot only while GlobalUtils reports that a share reward can be claimed.
    /// </summary>
    public void RefreshShareRedDot()
    {
        //判断是否可分享
        _reddot.SetActive(GlobalUtils.CanGetDiamondByShare());
    }

    ///兑换码
    #region
    public void OnClickDuiHuan(){
		_option_dlg.SetActive(false);
		_duihuan_dlg.SetActive(true);
		// Focuses the input and clears any earlier code.
		_duihuan_input.isSelected=true;
		_duihuan_input.value=string.Empty;
	}

	public void OnClickDuiHuanClose(){
		_duihuan_dlg.SetActive(false);
		TouchControl.Instance.ShowMapMoveBtns(true);
	}

	public void ConfirmDuiHuan(){
		// Checks the label's text instead of the input value; an empty code does nothing.
		if(string.IsNullOrEmpty(_duihuan_input.label.text)){
			return;
		}
		StartCoroutine(StartDuiHuan());
	}

	private IEnumerator StartDuiHuan(){
		_duihuan_waiting.SetActive(true);
		GiftCardResult result= new GiftCardResult();
		string code= _duihuan_input.label.text;
		// Waits for the gift-code check to fill result before reading it.
		yield return StartCoroutine(Utils.Instance.CheckGiftCardCode(code, result));
		_duihuan_waiting.SetActive(false);
		// Only a successful result with a positive diamond count grants diamonds and closes the
		// dialog; otherwise the dialog stays open with no tip.
		if(result._success){
			if(result._diamond_count>0){
				Utils.Instance.ShowTip(Localization.Get("tip_giftcard_code_success")+"x"+ result._diamond_count);
				DataControl.Instance.AddDiamond(result._diamond_count);
				_duihuan_dlg.SetActive(false);
				TouchControl.Instance.ShowMapMoveBtns(true);

            }
		}
    }

	public void CancelDuiHuan(){
		// Hides the dialog without stopping a running check, which keeps running on this component
		// and can still grant diamonds when it finishes.
		_duihuan_waiting.SetActive(false);
		_duihuan_dlg.SetActive(false);
		TouchControl.Instance.ShowMapMoveBtns(true);
	}
    #endregion
}
