/*
 * Runs a settings screen with music and effects volume bars and a choice between swipe and button
 * controls. Start loads the saved bar widths and control mode from PlayerPrefs and finds the
 * StartUpSoundController_Script that OnGUI later messages, so Start must have run first. Each
 * OnGUI pass draws the layout at 768 by 1024 units, scaled to the real screen. The plus and minus
 * buttons step a bar by 30, save the new width and send a volume change to the sound controller by
 * message name.
 */
using UnityEngine;

public class settingSoundVolumeController_Script : MonoBehaviour {

// Variables
	private float originalWidth = 768f;
	private float originalHeight = 1024f;
	private Vector3 scale;
	public GUISkin skin;
	public StartUpSoundController_Script startUpSoundController;

	public Texture progressBarTexture;
	public Texture settingsTexture;
	public Texture progressBarBGTexture;
	
	public int progressBarWidth_Sound = 300;
	public int progressBarWidth_FX = 300;
	
	public GUIStyle bgLayerStyle;
	public GUIStyle plusButtonStyle;
	public GUIStyle minusButtonStyle;
	public GUIStyle backButtonStyle;
	public GUIStyle musicLabelStyle;
	public GUIStyle fxLabelStyle;
	
	public bool swipControl;
	public bool btnControl;
// Variables

	void Start () {
		// 音乐
		if (PlayerPrefs.HasKey("progressBarWidth_Sound")){
			progressBarWidth_Sound = PlayerPrefs.GetInt("progressBarWidth_Sound");
		}else{
			// With no saved value, the music bar starts at one step (30) while the effects bar
			// below starts full at 300.
			progressBarWidth_Sound = 30;
		}
		
		// 音效
		if (PlayerPrefs.HasKey("progressBarWidth_FX")){
			progressBarWidth_FX = PlayerPrefs.GetInt("progressBarWidth_FX");
		}else{
			progressBarWidth_FX = 300;
		}
		
		startUpSoundController = (StartUpSoundController_Script)FindObjectOfType(typeof(StartUpSoundController_Script));
		
		// GetInt returns 0 for a missing key, so button controls are the default until swipe has
		// been saved.
		if(PlayerPrefs.GetInt("swipControl") == 1){
			swipControl = true;
			btnControl = false;
		}else{
			swipControl = false;
			btnControl = true;
		}
	}
	
	void OnGUI () {
		// On a 1536 by 2048 screen both factors are 2, so Rect(100,450,...) lands at 200,900 in
		// real pixels.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // this is the scale vector
		scale.z = 1;
		// The matrix is saved here and restored at the end so that other GUI drawing keeps the
		// unscaled matrix.
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.skin = skin;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		// draw your GUI controls here:
		GUI.skin.label.fontSize = 30;
		GUI.Label(new Rect(100,450,300,100),"Control");
		
		// Toggle returns its displayed state, so this branch runs on every frame while swipe stays
		// selected, not only on the click; the two flags are always set as opposites.
		if(GUI.Toggle(new Rect(150,500,180,100),swipControl,new GUIContent("Swipe"))){
			swipControl = true;
			btnControl = false;
			
			PlayerPrefs.SetInt("swipControl",1);
			PlayerPrefs.SetInt("btnControl",0);
		}
		
		
		if(GUI.Toggle(new Rect(150,600,300,100),btnControl,new GUIContent("Buttons"))){
			swipControl = false;
			btnControl = true;
			
			PlayerPrefs.SetInt("swipControl",0);
			PlayerPrefs.SetInt("btnControl",1);
		}
		
		
		// 设置
		GUI.DrawTexture(new Rect(350,90,272,30), settingsTexture);
		

		
		// 后退到前一个,主菜单
		if(GUI.Button(new Rect(95, 946, 426, 60),string.Empty, backButtonStyle)){
			// SendMessage calls the method of that name on the controller found in Start, and then
			// the main menu scene is loaded.
			startUpSoundController.SendMessage("playButtonSound");
			Application.LoadLevel("mainMenu");
		}
		
		
		// 音乐音量
		// SOUND
		// 进度条背景
		GUI.DrawTexture(new Rect(250,220,300,27), progressBarBGTexture);
		// 进度条前导
		GUI.DrawTexture(new Rect(250,220,progressBarWidth_Sound,27), progressBarTexture);
		
		// 增，减按钮
		// PLUS
		if(GUI.Button(new Rect(560,202,52,60),string.Empty, plusButtonStyle)){
			startUpSoundController.SendMessage("playButtonSound");
			// The width is stepped first, so the value saved next is the new one, and only then is
			// the controller told to change the volume.
			soundProgressInc();
			
			PlayerPrefs.SetInt("progressBarWidth_Sound",progressBarWidth_Sound);
			
			startUpSoundController.SendMessage("soundVolumeInc");
		}
		
		// MINUS
		if(GUI.Button(new Rect(188,202,52,60),string.Empty, minusButtonStyle)){
			startUpSoundController.SendMessage("playButtonSound");
			soundProgressDec();
			
			PlayerPrefs.SetInt("progressBarWidth_Sound",progressBarWidth_Sound);
			
			startUpSoundController.SendMessage("soundVolumeDec");
		}
		

		
		
		// 游戏音效
		// 进度条背景
		GUI.DrawTexture(new Rect(250,335,300,27), progressBarBGTexture);
		// 进度条前导
		GUI.DrawTexture(new Rect(250,335,progressBarWidth_FX,27), progressBarTexture);
		
		// PLUS
		if(GUI.Button(new Rect(560,317,52,60),string.Empty, plusButtonStyle)){
			startUpSoundController.SendMessage("playButtonSound");
			FXProgressInc();
			
			PlayerPrefs.SetInt("progressBarWidth_FX",progressBarWidth_FX);
			
			startUpSoundController.SendMessage("FXVolumeInc");
		}
		
		// MINUS
		if(GUI.Button(new Rect(188,317,52,60),string.Empty, minusButtonStyle)){
			startUpSoundController.SendMessage("playButtonSound");
			FXProgressDec();
			
			PlayerPrefs.SetInt("progressBarWidth_FX",progressBarWidth_FX);
			
			startUpSoundController.SendMessage("FXVolumeDec");
		}
		
		// 音量
		GUI.Label(new Rect(350,170,200,200), "MUSIC", musicLabelStyle);
		// 音效
		GUI.Label(new Rect(295,285,200,200), "SOUNDS FX", fxLabelStyle);
		
		GUI.matrix = svMat; // restore matrix
	}
	
	
	// 音乐的递增和递减函数
	public virtual void soundProgressInc () {
		// Starting from a multiple of 30, the width stays between 0 and 300: 270 becomes 300, and
		// at 300 nothing changes.
		if(progressBarWidth_Sound < 300){
			progressBarWidth_Sound = progressBarWidth_Sound + 30;
		}
	}
	public virtual void soundProgressDec () {
		// For example, 30 becomes 0, and at 0 nothing changes.
		if(progressBarWidth_Sound > 0){
			progressBarWidth_Sound = progressBarWidth_Sound - 30;
		}
	}
	
	// 音效的递增和递减函数
	public virtual void FXProgressInc () {
		if(progressBarWidth_FX < 300){
			progressBarWidth_FX = progressBarWidth_FX + 30;
		}
	}
	public virtual void FXProgressDec () {
		if(progressBarWidth_FX > 0){
			progressBarWidth_FX = progressBarWidth_FX - 30;
		}
	}
}
