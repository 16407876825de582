/*
 * Login screen. Awake binds the four buttons and shows only the general login button, and Start
 * sets the static Instance and hides the window until something else activates it. The QQ and
 * WeiXin buttons call the platform plugin and are locked for 1.5 s behind BusyWindow by
 * ClickStateDelay. Both the login button and the note's confirm button enter either newbie play or
 * the main game state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginWindow : MonoBehaviour {
	[SerializeField]
    private GameObject btn_LoginQQ;
	
	[SerializeField]
    private GameObject btn_LoginWeiXin;
	
	[SerializeField]
    private GameObject btn_Login;
	
	[SerializeField]
    private GameObject btn_sure;
	
	[SerializeField]
    private GameObject note;
	
	/// <summary>
	/// Cleared by a QQ or WeiXin click and set again by ClickStateDelay, so repeat clicks within
	/// 1.5 s are ignored.
	/// </summary>
	private bool isCanClick = true;
	
	public static LoginWindow Instance;

    void Start()
    {
		
        Logger.Debug("BeginGameWindow === Start");
        Instance = this;

		Utils.SetNGUIPanelDepth(gameObject, 8);
        gameObject.SetActive(false);
    }

    void Awake()
    {
        UIEventListener.Get(btn_Login).onClick = OnClickLogin;
		UIEventListener.Get(btn_LoginQQ).onClick = OnClickQQLogin;
		UIEventListener.Get(btn_LoginWeiXin).onClick = OnClickWeiXinLogin;
		UIEventListener.Get(btn_sure).onClick = OnClickNote;
		
		btn_Login.SetActive(true);
		btn_LoginQQ.SetActive(false);
		btn_LoginWeiXin.SetActive(false);
    }
	
	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	
	void Update()
	{
		// Escape, which Unity also reports for the Android back button, exits through the plugin.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			PluginRequest.Instance.ExitGame();
		}
	}
	
	public void ExitGame()
	{
		
	}
	
	/// <summary>
	/// Shows the note and hides the third-party login buttons; the note's confirm button leads to
	/// OnClickNote.
	/// </summary>
	public void ShowTips()
	{
		note.SetActive(true);
		btn_LoginWeiXin.SetActive(false);
		btn_LoginQQ.SetActive(false);
		BusyWindow.Instance.Close();
	}
	
	IEnumerator ClickStateDelay()
	{
		yield return new WaitForSeconds(1.5f);
		isCanClick = true;
		BusyWindow.Instance.Close();
	}
	
	void OnClickLogin(GameObject go)
	{
		Logger.Debug("OnClickLogin()--------------");
        AudioManager.PlayBtnClickSnd();
        // 如果是新手切在游戏中的情况，直接切入游戏场景
        if (GuideWindow.IsTheFirstGuide())
        {
            MapWindow.IntoNewbiePlay();
        }
        else
        {
            Singleton<GameStateMgr>.Instance.ChangeState("GameState_Main");
        }
	}
	
	void OnClickQQLogin(GameObject go)
	{
		if (!isCanClick)
		{
			return ;
		}
		isCanClick = false;
		BusyWindow.Instance.Open();
		StartCoroutine(ClickStateDelay());
		Logger.Debug("OnClickQQLogin()--------------");
		PluginRequest.Instance.LoginQQ();
	}
	
	void OnClickWeiXinLogin(GameObject go)
	{
		if (!isCanClick)
		{
			return ;
		}
		isCanClick = false;
		BusyWindow.Instance.Open();
		StartCoroutine(ClickStateDelay());
		PluginRequest.Instance.LoginWeiXin();
		Logger.Debug("OnClickWeiXinLogin()--------------");
	}
	
	void OnClickNote(GameObject go)
	{
		AudioManager.PlayBtnClickSnd();
        note.SetActive(false);
        // 如果是新手切在游戏中的情况，直接切入游戏场景
        if (GuideWindow.IsTheFirstGuide())
        {
            MapWindow.IntoNewbiePlay();
        }
        else
        {
            Singleton<GameStateMgr>.Instance.ChangeState("GameState_Main");
        }
	}
}
