/*
 * Takes a redemption code typed by the player and submits it through PluginRequest together with
 * the device's unique identifier, showing a busy window meanwhile. Closing the window also
 * destroys its GameObject. The static helpers build a request signature: fixed-order key=value
 * pairs with a key appended, hashed with MD5 into lowercase hex.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;


public class ExchangeWindow : SingletonWindow<ExchangeWindow> 
{

	private UIInput _input;
	private UILabel _lable;
	
	public ExchangeWindow()
		: base(WindowDef.LayerType.Panel2) 
	{
	}
	
	public override string Bundle { get { return "ExchangeWindow"; } }
	
	public override void Open() 
	{
		base.Open();
	}
	
	protected override void OnStart() 
	{
		base.OnStart();
		_input = Find<UIInput>("AnchorCenter/Input");
		_lable = Find<UILabel>("AnchorCenter/Input/Label");
		Register("AnchorCenter/BtnOk").onClick = onSubmitExchangeCode;
		Register("AnchorCenter/BG/btn_close").onClick = onBtnClose;
	}

	protected override void OnActive(bool active) 
	{
		base.OnActive(active);
		if (active)
		{
			// Resets the placeholder prompt text each time the window activates.
			_input.label.text = "请输入兑换码";
		}
	}

	private void onSubmitExchangeCode(GameObject go)
	{
		// Empty or whitespace-only input is ignored without playing the click sound.
		if(Utils.IsNullOrWhiteSpace(_input.value))
		{
			return;
		}
		AudioManager.PlayBtnClickSnd();
		Logger.Debug("_input.value = " + _input.value);
		PluginRequest.Instance.SumbitExchangeCode(_input.value, SystemInfo.deviceUniqueIdentifier);
		BusyWindow.Instance.Open();
	}

	private void onBtnClose(GameObject go)
	{
		Close();
		UnityEngine.Object.Destroy(this.Wnd);
	}

	/// <summary>
	/// The signature string keeps a fixed order. For example, code "ABC", appId "1" and imei "X"
	/// give "appId=1&amp;code=ABC&amp;imei=X&amp;" followed by the key.
	/// </summary>
	public static string MD5( string code, string appId, string imei )
	{
		string sign = string.Empty;
		string tmpStr = "appId=" + appId + "&code=" + code + "&imei=" + imei + "&" + "YOUR_SIGN_KEY";
		
		sign = Md5Sum(tmpStr);
		Logger.Debug("sign = " + sign);
		return sign;
	}

	public static string Md5Sum(string input)
	{
		System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();

				
		// Uses ASCII encoding, so any non-ASCII character is encoded as '?' before hashing.
		byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
		byte[] hash = md5.ComputeHash(inputBytes);
		
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			// "x2" writes two lowercase hex digits per byte, so the 16-byte digest becomes 32
			// characters.
			sb.Append(hash[i].ToString("x2"));
		}
		return sb.ToString();
	}

	private static string UserMd5(string str) {
		string cl = str;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
		byte[] data = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(cl));
		for (int i = 0; i < data.Length; i++) {
			sb.Append(data[i].ToString("x2"));
		}
 		return sb.ToString();
	}
}
