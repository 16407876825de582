/*
 * Loading screen with a progress bar, a percentage label and a tip. Its Start sets the static
 * Instance and attaches GameMgr to the object tagged "Game", so game startup begins here.
 */
using UnityEngine;

/// <summary>
/// Loading界面
/// </summary>
public class LoadingWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel progress_;			// 加载进度
	
	[SerializeField]
	private UITexture progressbar_;        // 加载进度条
	
    [SerializeField]
    private UILabel tip_;               // 加载提示

    public static LoadingWindow Instance;

    public bool Logined = false;

    /// <summary>
    /// 修改字体
    /// </summary>
    public void SetFont(UIFont font)
    {
        progress_.bitmapFont = font;
        tip_.bitmapFont = font;
    }

    void Start()
    {
        Instance = this;
		Utils.SetNGUIPanelDepth(gameObject, 8);
        SetProgress(0);

        GameObject goGame = GameObject.FindWithTag("Game");
        // FindWithTag returns null when no object carries the tag, so this line needs a
        // "Game"-tagged object in the scene.
        goGame.AddComponent<GameMgr>();
    }

    /// <summary>
    /// 开启Loading界面
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
    }
	
	/// <summary>
	/// Returns the bar fill from 0 to 1, not the percentage passed to SetProgress.
	/// </summary>
	public float progress {
		get {
			return this.progressbar_.fillAmount;
		}
	}
	
    /// <summary>
    /// 关闭Loading界面
    /// </summary>
    public void Close()
    {
		this.SetProgress(0);
        gameObject.SetActive(false);
    }
	
    //此字段用于标记已经弹出登陆后再次加载界面的时候出现弹出登陆弹框问题
    public void ShowLogin(bool show)
    {
        Logined = true;
        Close();
    }

    /// <summary>
    /// 设置提示
    /// </summary>
    public void SetTip(string tip)
    {
        tip_.text = tip;
    }

    public void SetProgress(int progress)
    {
        if(progressbar_ != null)
        {
            // progress is a percentage: 50 fills half the bar, and the label reads 52% because it
            // adds 2 and caps at 100.
            progressbar_.fillAmount = progress*0.01f;
        }
		
		if (progress_ != null)
		{
	        progress_.text = Mathf.Min(2+progress, 100) + "%";
		}
        
    }
	
	void OnLogin(GameObject go)
	{
        AudioManager.PlayBtnClickSnd();
	    ShowLogin(false);
        Close();
	}
}
