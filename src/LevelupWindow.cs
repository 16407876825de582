/*
 * Shows a hero level-up panel. ShowLevelUp stores the player id and a start and end level, then
 * opens the window, and activation starts the OnShowLevelUp coroutine with those stored values.
 * When both levels are nonzero, the attack and defense bars animate from the start level's stats
 * to the end level's, and then the skill and property comparison and the OK button appear.
 * Otherwise the bars are drawn once as a static view. isLevelUping blocks closing while the
 * animation runs, and the LevelResultWindow top panel is hidden while this window is open and
 * shown again when it closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelupWindow : SingletonWindow<LevelupWindow>
{
	private GameObject levelup;
	private GameObject levelupMask;
	private GameObject properties;
	private GameObject btn_ok;
	/// <summary>
	/// Start and end levels captured by ShowLevelUp; a zero in either one selects the static view
	/// instead of the animation.
	/// </summary>
	private int start;
	private int end;
	private int m_playerId;
	
	/// <summary>
	/// True only while the animated path runs; OnClickLevelupMask ignores clicks while it is set.
	/// </summary>
	private bool isLevelUping = false;
	
	public LevelupWindow():base(WindowDef.LayerType.Message1)
	{
		
	}
	
	public override string Bundle {
		get {
			return "LevelupWindow";
		}
	}
	
	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		if (active)
		{
			// Each activation replays the coroutine from the stored start and end, so ShowLevelUp
			// must set them before calling base.Open.
			Reflesh();
		}
	}
	
	public void Reflesh()
	{
		StartCoroutine(OnShowLevelUp(start, end));
	}
	
	public override void Close ()
	{
		base.Close ();
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		levelup = Find("AnchorC/levelup");
		levelupMask = Find("AnchorC/levelup/mask");
		this.properties = Find("AnchorC/levelup/properties");
		this.btn_ok = Find("AnchorC/levelup/BtnOk");
		this.Register(levelupMask).onClick = this.OnClickLevelupMask;
		this.Register(btn_ok).onClick = this.OnClickLevelupMask;
	}
	
	public void ShowLevelUp(int playerId, int start = 0, int end = 0)
	{
		m_playerId = playerId;
		this.start = start;
		this.end = end;
		// Open comes after the fields are set because activation runs Reflesh, which reads them.
		base.Open();
		if(SingletonWindow<LevelResultWindow>.Instance != null)
		{
			SingletonWindow<LevelResultWindow>.Instance.ShowTopPanel(false);
		}	
	}
	
	IEnumerator OnShowLevelUp(int start, int end)
	{
		// Resets to the initial state: the OK button and the property comparison stay hidden until
		// the animation ends.
		this.btn_ok.SetActive(false);
		levelup.SetActive(true);
		this.properties.SetActive(false);
		int startLevel = 0;
		// Static view: the start side of the bars uses the player's maximum level.
		if (start == 0 || end == 0)
		{
			isLevelUping = false;
			levelup.transform.Find("title/Label").gameObject.GetComponent<UILabel>().text = ConfigMultilingualDataMgr.Get(63).value;
			startLevel = ConfigPlayerLvDataMgr.GetMaxLv(this.m_playerId);
		}
		else
		{
			isLevelUping = true;
			levelup.transform.Find("title/Label").gameObject.GetComponent<UILabel>().text = ConfigMultilingualDataMgr.Get(62).value;
			startLevel = start;
		}
		
		ConfigPlayerLvData startLvdata = ConfigPlayerLvDataMgr.GetData(this.m_playerId, startLevel);
		ConfigPlayerLvData endLvData = ConfigPlayerLvDataMgr.GetData(this.m_playerId, end);
		// Each bar shows the start value over the end value; for example, attack 100 of 140 gives
		// a slider value of about 0.71.
		RefleshLevelup((float)startLvdata.attack / endLvData.attack, startLvdata.attack, (float)startLvdata.defense/endLvData.defense, startLvdata.defense);
		
		if (start == 0 || end == 0)
		{
			// The static view stops here with the OK button and properties still hidden; the mask
			// can still close it because isLevelUping is false.
			yield break;
		}
		else
		{
			// Twenty steps of 0.033 s, about 0.66 s in all. With attack going from 100 to 140,
			// attackInv is 2, so step 10 shows 120 and the last step (i = 19) shows 138.
			int step = 20;
			float attackInv = (endLvData.attack - startLvdata.attack)/20.0f;
			float defenseInv = (endLvData.defense - startLvdata.defense)/20.0f;
			for (int i = 0; i < step; ++i)
			{
				yield return new WaitForSeconds(0.033f);
				RefleshLevelup((startLvdata.attack + i*attackInv)  / endLvData.attack, (int)(startLvdata.attack + i*attackInv), (startLvdata.defense + i*defenseInv) / endLvData.defense, (int)(startLvdata.defense + i*defenseInv));
			}
		}
		
		yield return new WaitForSeconds(0.033f);
		// Snaps to the exact end values, because the loop stops one step short of them.
		RefleshLevelup(1, endLvData.attack, 1, endLvData.defense);
		yield return new WaitForSeconds(0.033f);
		this.properties.SetActive(true);
		this.RefreshProperties(start, end);
		
		yield return new WaitForSeconds(0.033f);
		this.btn_ok.SetActive(true);
		// Only from this point can the mask or OK button close the window.
		isLevelUping = false;
	}
	
	/// <summary>
	/// Fills two columns, the old level (skill_bg_*) and the new level (new_skill_bg_*). Each gets
	/// the skill icon, name and level from the skill table, plus change_pay and hp from the level
	/// table, each prefixed with a localized caption.
	/// </summary>
	private void RefreshProperties(int start, int end)
	{
		var startlv = ConfigPlayerLvDataMgr.GetData(m_playerId, start);
		var endlv = ConfigPlayerLvDataMgr.GetData(m_playerId, end);
		var s_startData = ConfigSkillDataMgr.GetByJob_Lv(m_playerId , start);
		var s_endData = ConfigSkillDataMgr.GetByJob_Lv(m_playerId, end);
		Utils.Find<UISprite>(properties, "skill_bg_3/icon").spriteName = s_startData.icon;
		Utils.Find<UILabel>(properties, "skill_bg_3/Label").text = s_startData.name;
		Utils.Find<UILabel>(properties, "skill_bg_2/Label").text = string.Format("{0}{1}",ConfigMultilingualDataMgr.GetByKey("HeroCard_Change_Engery").value , startlv.change_pay);
		Utils.Find<UILabel>(properties, "skill_bg_1/Label").text = string.Format("{0}{1}", ConfigMultilingualDataMgr.GetByKey("HeroCard_Change_Time").value, startlv.hp);
		Utils.Find<UISprite>(properties, "new_skill_bg_3/icon").spriteName = s_endData.icon;
		Utils.Find<UILabel>(properties, "new_skill_bg_3/Label").text = s_endData.name;
		Utils.Find<UILabel>(properties, "new_skill_bg_2/Label").text = string.Format("{0}{1}",ConfigMultilingualDataMgr.GetByKey("HeroCard_Change_Engery").value, endlv.change_pay);
		Utils.Find<UILabel>(properties, "new_skill_bg_1/Label").text = string.Format("{0}{1}", ConfigMultilingualDataMgr.GetByKey("HeroCard_Change_Time").value, endlv.hp);
		Utils.Find<UILabel>(properties, "skill_bg_3/lb_lv").text = string.Format("{0}级", s_startData.skill_lv);
		Utils.Find<UILabel>(properties, "new_skill_bg_3/lb_lv").text = string.Format("{0}级", s_endData.skill_lv);
	}
	
	private void RefleshLevelup(float attackSli, int curAttack, float defenseSli, int curDefense)
	{
		levelup.transform.Find("attack/curSlider").gameObject.GetComponent<UISlider>().value = attackSli;
		levelup.transform.Find("attack/cur").gameObject.GetComponent<UILabel>().text = "" + curAttack;
		levelup.transform.Find("defense/curSlider").gameObject.GetComponent<UISlider>().value = defenseSli;
		levelup.transform.Find("defense/cur").gameObject.GetComponent<UILabel>().text = "" + curDefense;
	}
	
	private void OnClickLevelupMask(GameObject go)
	{
		// The mask and the OK button share this handler; clicks that arrive during the animation
		// are dropped.
		if (this.isLevelUping)
		{
			return;
		}
		levelup.SetActive(false);
		base.Close();
		if(SingletonWindow<LevelResultWindow>.Instance != null)
		{
			SingletonWindow<LevelResultWindow>.Instance.ShowTopPanel(true);
		}	
	}
}
