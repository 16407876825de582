/*
 * Top resource bar showing gold, diamond, the player's name and tili. It stays current through
 * GameAction item and tili events, which OnStart subscribes and OnDestroy removes. Once per second
 * of unscaled time, the heartbeat checks tasks and chests and regenerates tili from the
 * Unix-seconds timestamp GameData.globalData.lastAddTiliTime, which also drives the mm:ss
 * countdown. Every frame it also plays a pooled tap effect wherever a press is released without
 * moving. The three add buttons either show a randomly chosen default gift bag, which then opens
 * the shop, or go straight to the matching shop tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MainFrameTopWindow : SingletonWindow<MainFrameTopWindow>
{
	/// <summary>
	/// Pool of up to three tap effects, oldest first; CheckClick reuses index 0 once the pool is
	/// full, and OnActive hides them all.
	/// </summary>
	private List<GameObject> hiteffs = new List<GameObject>();
	
	private GameObject BtnStoneAdd;
	private GameObject BtnGoldAdd;
	private GameObject BtnTiliAdd;
	
	private UILabel LabGoldNum;
	private UILabel LabStoneNum;
	private UILabel LabName;
	private UISprite SprTili;
	private UILabel LabTiliCountdown;
	private UISlider tilislider;
	private UILabel LabTili;
	
	//left frame
	private GameObject gold;
	private GameObject stone;
	private GameObject tili;
	
	/// <summary>
	/// Unscaled time of the last heartbeat, so the once-per-second work keeps running when
	/// Time.timeScale is 0.
	/// </summary>
	private float lastRefleshTime;
	
	/// <summary>
	/// Seconds needed to regenerate one point of tili, and the cap regeneration fills up to; both
	/// come from config in OnStart.
	/// </summary>
	private int add_tili_per_second;
	private int tili_max;
	
	/// <summary>
	/// Screen position of the last press, compared with the release position in CheckClick.
	/// </summary>
	Vector2 lastpos = Vector2.zero;
	
	public MainFrameTopWindow() : base(WindowDef.LayerType.Panel4)
	{
		
	}

	public override string Bundle
	{
		get
		{
			return "MainFrameTopWindow";
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
        GameAction.itemChangeAction -= ItemChange;
        GameAction.tiliChangeAction -= TiliChange;
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		this.BtnStoneAdd = Find("AnchorTC/stone/icon");
		this.BtnGoldAdd = Find("AnchorTC/gold/icon");
		this.BtnTiliAdd = Find("AnchorTC/tili/icon");
		
		this.Register(BtnStoneAdd).onClick = this.OnClickFuhuoAdd;
		this.Register(BtnGoldAdd).onClick = this.OnClickGoldAdd;
		this.Register(BtnTiliAdd).onClick = this.OnClickTiliAdd;
		
        LabGoldNum = Find<UILabel>("AnchorTC/gold/num");
        LabStoneNum = Find<UILabel>("AnchorTC/stone/num");
        LabName = Find<UILabel>("AnchorTC/Name");
        LabTili = Find<UILabel>("AnchorTC/tili/num");
        SprTili = Find<UISprite>("AnchorTC/tili/icon");
        LabTiliCountdown = Find<UILabel>("AnchorTC/tili/countdown");
        tilislider = Find<UISlider>("AnchorTC/tili/slider/curSlider");
		
		gold = Find("AnchorTC/gold");
		stone = Find("AnchorTC/stone");
		tili = Find("AnchorTC/tili");
		
		add_tili_per_second = ConfigConstantDataMgr.GetInt("add_tili_per_second");
		tili_max = ConfigConstantDataMgr.GetInt("tili_max");
		// A zero or future timestamp, for example after the device clock moved back, restarts
		// regeneration from now so elapsed time starts at zero.
		if (GameData.globalData.lastAddTiliTime == 0 || GameData.globalData.lastAddTiliTime > GetNowSeconds())
		{
			GameData.globalData.lastAddTiliTime = GetNowSeconds();
		}
		// Subscribed here and removed in OnDestroy so events stop reaching a destroyed window.
		GameAction.itemChangeAction += ItemChange;
        GameAction.tiliChangeAction += TiliChange;
	}
	
	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		if (active)
		{
			Reflesh();
			// Each activation puts the bar back into the main layout and hides any tap effects
			// left from earlier.
			SwitchToMainStyle(true);
			
			for (int i = 0; i < hiteffs.Count; ++i)
			{
				hiteffs[i].SetActive(false);
			}
		}
	}
	
	protected override void OnUpdate()
	{
		base.OnUpdate();
		
		CheckClick();
		
		//是否要刷新
		if (Time.unscaledTime - lastRefleshTime < 1f) return;
		lastRefleshTime = Time.unscaledTime;
		HeartBeat();
	}
	
	/// <summary>
	/// Runs once per second from OnUpdate: the task data check, the chest marker refresh on
	/// MainWindow, then tili regeneration.
	/// </summary>
	void HeartBeat()
	{
		TaskWindow.CheckData();
        MainWindow.Instance.btns_tr.RefleshChestTanhao();
		AddTili();
	}
	
	void AddTili()
	{
		// Regenerates only while the countdown is shown, which means tili is finite and below max.
		// The strict > means that when exactly one interval has elapsed, the point waits for the
		// next heartbeat.
		if (this.LabTiliCountdown.gameObject.activeSelf && GetNowSeconds() > this.add_tili_per_second + GameData.globalData.lastAddTiliTime)
		{
			// Counts whole intervals elapsed; with 300 s per point and 700 s elapsed this gives 2
			// points, and the total is capped at tili_max.
			int addTili = Mathf.Clamp(GetNowSeconds() - GameData.globalData.lastAddTiliTime, 0, int.MaxValue)/this.add_tili_per_second;
			if (GameData.globalData.tili + addTili > this.tili_max)
			{
				addTili = this.tili_max - GameData.globalData.tili;
			}
			
			// Advances the timestamp by whole intervals only and keeps the remainder: in the
			// example 700 % 300 = 100, so lastAddTiliTime becomes now − 100 and the next point is
			// 200 s away.
			GameData.globalData.lastAddTiliTime = GetNowSeconds() - Mathf.Clamp(GetNowSeconds() - GameData.globalData.lastAddTiliTime, 0, int.MaxValue)%this.add_tili_per_second;
			GameData.globalData.tili += addTili;
		}
		
		if (this.LabTiliCountdown.gameObject.activeSelf)
		{
			// Seconds left until the next point, clamped to 0..add_tili_per_second; 200 is shown
			// as 03:20.
			int tiliLeft = this.add_tili_per_second - Mathf.Clamp(GetNowSeconds() - GameData.globalData.lastAddTiliTime, 0, this.add_tili_per_second);
			this.LabTiliCountdown.text = string.Format("{0}:{1}", (tiliLeft/60).ToString("00"), (tiliLeft%60).ToString("00"));
		}
	}
	
    /// <summary>
    /// Unix time in whole seconds, the unit used by every tili timestamp.
    /// </summary>
    public static int GetNowSeconds()
	{
		return Utils.UnixNowTicksInSecond();
	}
	
	void CheckClick()
	{
		// No tap effects while MapWindow or ShareWindow is open.
		if ((SingletonWindow<MapWindow>.Instance != null && SingletonWindow<MapWindow>.Instance.IsOpened)
			|| (SingletonWindow<ShareWindow>.Instance != null
			&& SingletonWindow<ShareWindow>.Instance.IsOpened))
		{
			return;
		}
		
		// The mouse is checked before touch, and only the first touch counts.
		if(Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
		{
			lastpos = Vector2.zero;
			if (Input.GetMouseButtonDown(0))
			{
				lastpos = Input.mousePosition;
			}
			else
			{
				lastpos = Input.touches[0].position;
			}
		}
		else if (Input.GetMouseButtonUp(0) || Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
		{
			Vector2 pos = Vector2.zero;
			if (Input.GetMouseButtonUp(0))
			{
				pos = Input.mousePosition;
			}
			else
			{
				pos = Input.touches[0].position;
			}
			
			// A release more than one pixel away from the press counts as a drag and gets no
			// effect.
			if ((lastpos - pos).magnitude > 1)
			{
				//不要乱点
				return;
			}
			
			// Converts screen pixels to viewport 0..1, the range ViewportToWorldPoint below
			// expects.
			pos.x = Mathf.Clamp01(pos.x/Screen.width);
			pos.y = Mathf.Clamp01(pos.y/Screen.height);
			
			//播放点击特效
            if (hiteffs.Count < 3)
            {
                Singleton<AssetMgr>.Instance.LoadEffect("ui_dianjitexiao_effect01", (prefab) =>
                {
                    GameObject eff = Utils.Instantiate(prefab, Wnd.transform, false);
                    eff.transform.position = UICamera.currentCamera.ViewportToWorldPoint(pos);
                    Utils.PlayEffect(eff, true);
				    hiteffs.Add(eff);
                }, false);
            }
            else
            {
                GameObject eff = hiteffs[0];
				hiteffs.RemoveAt(0);
                eff.transform.position = UICamera.currentCamera.ViewportToWorldPoint(pos);
                Utils.PlayEffect(eff, true);
				hiteffs.Add(eff);
            }
		}
	}
	
    void ItemChange(int itemId, int num)
    {
		// A null Wnd means there are no widgets to write to, so the event is ignored.
		if(Wnd == null)
			return;
        if (itemId == 1)//复活币
        {
            LabStoneNum.text = num.ToString();
        }
        else if (itemId == 2)//金币
        {
            LabGoldNum.text = num.ToString();
        }
        else if (itemId == 3)//体力
        {
			// Tili arrives as an item; the infinite flag comes from global data.
			TiliChange(num, GameData.globalData.tili_infinite);
        }
    }
	
    void TiliChange(int tili, int tili_infinite)
    {
		if(Wnd == null)
			return;
		if (tili_infinite == 0)
		{
            LabTili.text = "" + tili;
		}
		else 
		{
			LabTili.text = ConfigMultilingualDataMgr.Get(76).value;
		}
		
		// The countdown, and with it regeneration in AddTili, runs only when tili is finite and
		// below tili_max.
		this.LabTiliCountdown.gameObject.SetActive(tili_infinite == 0 && tili < this.tili_max);
		// Runs AddTili at once so the countdown text is correct without waiting for the next
		// heartbeat.
		AddTili();
    }
	
	/// <summary>
	/// Called on activation; it pulls every value from GameData instead of waiting for events.
	/// </summary>
	private void Reflesh()
	{
		RefleshGoldNum();
		RefleshResurrectionNum();
		RefleshName();
		RefleshTili();
		AddTili();
	}
	
	public void RefleshGoldNum()
	{
		LabGoldNum.text = GameData.gold + "";
	}
	
	public void RefleshResurrectionNum()
	{
		LabStoneNum.text = GameData.diamond + "";
	}
	
	public void RefleshName()
	{
		LabName.text = GameData.globalData.name;
	}
	
	public void RefleshTili()
	{
		TiliChange(GameData.globalData.tili, GameData.globalData.tili_infinite);
	}

	void OnClickGoldAdd(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
		// Gift path: copies the gold-scene default gifts, shuffles them with RandomSortList and
		// lets GetData pick one. If GiftBagWindow agrees to show it, the shop opens from its
		// callback; otherwise the shop opens right away. Without valid config or without entries,
		// the shop opens directly.
		if(ConfigGiftDefaultDataMgr.IsVaild() && ConfigGiftDefaultDataMgr.GoldSceneDefaultGiftDatas.Count > 0)
        {
            List<GiftBagWindow.GiftDefaultData> datas = new List<GiftBagWindow.GiftDefaultData>();
            for(int i =0;i < ConfigGiftDefaultDataMgr.GoldSceneDefaultGiftDatas.Count; i++)
            {
                datas.Add(ConfigGiftDefaultDataMgr.GoldSceneDefaultGiftDatas[i]);
            }
            GiftBagWindow.GiftDefaultData myData =  ConfigGiftDefaultDataMgr.GetData(ConfigGiftDefaultDataMgr.RandomSortList<GiftBagWindow.GiftDefaultData>(datas));
            if(SingletonWindow<GiftBagWindow>.Instance.CheckOpen(myData))
            {
                SingletonWindow<GiftBagWindow>.Instance.Open(()=>
                                                             {
                    // Opens the shop on the gold tab, or switches to that tab if the shop is
                    // already open; nothing happens when ShopWindow has no instance.
                    if (SingletonWindow<ShopWindow>.Instance != null && !SingletonWindow<ShopWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Gold);
                    }
                    else if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Gold);
                    }
                });
            }
            else
            {
                if (SingletonWindow<ShopWindow>.Instance != null && !SingletonWindow<ShopWindow>.Instance.IsOpened)
            	{
                    SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Gold);
            	}
            	else if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
            	{
                    SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Gold);
            	}
            }
        }
        else
        {
            if (SingletonWindow<ShopWindow>.Instance != null && !SingletonWindow<ShopWindow>.Instance.IsOpened)
            {
                SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Gold);
            }
            else if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
            {
                SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Gold);
            }   
        }
    }
	
	/// <summary>
	/// Bound to the stone icon; same flow as OnClickGoldAdd, but with the diamond gift list and the
	/// Diamond shop tab.
	/// </summary>
	void OnClickFuhuoAdd(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
		if(ConfigGiftDefaultDataMgr.IsVaild() && ConfigGiftDefaultDataMgr.DiamondSceneDefaultGiftDatas.Count > 0)
        {
            List<GiftBagWindow.GiftDefaultData> datas = new List<GiftBagWindow.GiftDefaultData>();
            for(int i =0;i < ConfigGiftDefaultDataMgr.DiamondSceneDefaultGiftDatas.Count; i++)
            {
                datas.Add(ConfigGiftDefaultDataMgr.DiamondSceneDefaultGiftDatas[i]);
            }
            GiftBagWindow.GiftDefaultData myData =  ConfigGiftDefaultDataMgr.GetData(ConfigGiftDefaultDataMgr.RandomSortList<GiftBagWindow.GiftDefaultData>(datas));
            if(SingletonWindow<GiftBagWindow>.Instance.CheckOpen(myData))
            {
                SingletonWindow<GiftBagWindow>.Instance.Open(()=>
                                                             {
                    if (SingletonWindow<ShopWindow>.Instance != null && !SingletonWindow<ShopWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Diamond);
                    }
                    else if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Diamond);
                    }
                });
            }
            else
            {
                if (SingletonWindow<ShopWindow>.Instance != null && !SingletonWindow<ShopWindow>.Instance.IsOpened)
            	{
                    SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Diamond);
            	}
            	else if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
            	{
                    SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Diamond);
            	}
            }
        }
        else
        {
            if (SingletonWindow<ShopWindow>.Instance != null && !SingletonWindow<ShopWindow>.Instance.IsOpened)
            {
                SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Diamond);
            }
            else if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
            {
                SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Diamond);
            }
        }
    }
	
	/// <summary>
	/// Same flow as OnClickGoldAdd, but with the tili gift list and the Tili shop tab.
	/// </summary>
	void OnClickTiliAdd(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
		if(ConfigGiftDefaultDataMgr.IsVaild() && ConfigGiftDefaultDataMgr.TiliSceneDefaultGiftDatas.Count > 0)
        {
            List<GiftBagWindow.GiftDefaultData> datas = new List<GiftBagWindow.GiftDefaultData>();
            for(int i =0;i < ConfigGiftDefaultDataMgr.TiliSceneDefaultGiftDatas.Count; i++)
            {
                datas.Add(ConfigGiftDefaultDataMgr.TiliSceneDefaultGiftDatas[i]);
            }
            GiftBagWindow.GiftDefaultData myData =  ConfigGiftDefaultDataMgr.GetData(ConfigGiftDefaultDataMgr.RandomSortList<GiftBagWindow.GiftDefaultData>(datas));
            if(SingletonWindow<GiftBagWindow>.Instance.CheckOpen(myData))
            {
                SingletonWindow<GiftBagWindow>.Instance.Open(()=>
                                                             {
                    if (SingletonWindow<ShopWindow>.Instance != null && !SingletonWindow<ShopWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Tili);
                    }
                    else if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Tili);
                    }
                });
            }
            else
            {
                if (SingletonWindow<ShopWindow>.Instance != null && !SingletonWindow<ShopWindow>.Instance.IsOpened)
            	{
                    SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Tili);
            	}
            	else if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
            	{
                    SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Tili);
            	}
            }
        }
        else
        {
            if (SingletonWindow<ShopWindow>.Instance != null && !SingletonWindow<ShopWindow>.Instance.IsOpened)
            {
                SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Tili);
            }
            else if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
            {
                SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Tili);
            }
        }
    }
	
	/// <summary>
	/// Reads at least six x positions from config: entries 0–2 place gold, stone and tili in the
	/// main layout, and entries 3–5 in the other layout. Only x changes; y and z are kept.
	/// </summary>
	public void SwitchToMainStyle(bool main)
	{
		List<int> posInt = ConfigConstantDataMgr.GetInts("mainframetopwindow_pos");
		if (main)
		{
			gold.transform.localPosition = new Vector3(posInt[0], gold.transform.localPosition.y, gold.transform.localPosition.z);
			stone.transform.localPosition = new Vector3(posInt[1], stone.transform.localPosition.y, stone.transform.localPosition.z);
			tili.transform.localPosition = new Vector3(posInt[2], tili.transform.localPosition.y, tili.transform.localPosition.z);
		}
		else
		{
			gold.transform.localPosition = new Vector3(posInt[3], gold.transform.localPosition.y, gold.transform.localPosition.z);
			stone.transform.localPosition = new Vector3(posInt[4], stone.transform.localPosition.y, stone.transform.localPosition.z);
			tili.transform.localPosition = new Vector3(posInt[5], tili.transform.localPosition.y, tili.transform.localPosition.z);
		}
	}
}
