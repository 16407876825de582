/*
 * Drives a menu character through two Animators. The root animator plays the enter, leave, stay
 * and move states, and the body animator on the first child plays run, born and idle states.
 * Animation events from the clips call inEnd, outEnd and the layer switches. Update polls the body
 * animator, and when the tracked idle clip has played through, ChangeOtherIdle picks the next idle
 * and turns on the matching effect set. Setting idle to empty pauses that cycle until a new idle
 * is chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//*******************玩家的动画控制****************************
public class CityPlayer : MonoBehaviour
{
    public int heroId;
    /// <summary>
    /// Full state paths, including the layer prefix, as passed to Animator.Play and matched by
    /// IsName.
    /// </summary>
    public static readonly string Born = "Base Layer.born";
    public static readonly string Idle = "Base Layer.idle_02";

    public static readonly string Run = "Base Layer.run";
    public static readonly string _1To2 = "Base Layer.1to2";
    public static readonly string _1To3 = "Base Layer.1to3";
    public static readonly string _2To1 = "Base Layer.2to1";
    public static readonly string _2To3 = "Base Layer.2to3";
    public static readonly string _3To1 = "Base Layer.3to1";
    public static readonly string _3To2 = "Base Layer.3to2";

    public static readonly string Stay1 = "Base Layer.stay1";
    public static readonly string Stay2 = "Base Layer.stay2";
    public static readonly string Stay3 = "Base Layer.stay3";

    public static readonly string In = "Base Layer.in";
    public static readonly string Out = "Base Layer.out";

    /// <summary>
    /// animator sits on this object and bodyAnimator on its first child; the two are played
    /// together but in different states.
    /// </summary>
    Animator animator;
    Animator bodyAnimator;

    /// <summary>
    /// Filled in Awake: index 0 is idle_02 and index 1 is idle_01. Choosing idles[0] shows
    /// idle01_effects, and any other entry shows idle02_effects.
    /// </summary>
    List<string> idles = new List<string>();
    /// <summary>
    /// Empty means no idle is tracked, so Update won't switch idles.
    /// </summary>
    string idle = string.Empty;
    public CityPlayer nextCityPlayer;
    public List<GameObject> idle01_effects = new List<GameObject>();
    public GameObject shadow;
    public List<GameObject> idle02_effects = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> other_effects = new List<GameObject>();
    public List<GameObject> skin_meshs = new List<GameObject>();
    public Animation idle02_animation = new Animation();
    public enum State
    {
        Idle,
        Wujing,
    }
    private string wujingIdle = "Base Layer.idle_02";
    /// <summary>
    /// Percent chance, out of 100, that a skill-mode cycle already on idles[0] moves to another
    /// idle. With 45, a rand of 0 to 54 keeps idles[0] (55%) and 55 to 99 switches (45%).
    /// </summary>
    public int SkillRandom = 45;
    /// <summary>
    /// When set, the next ChangeOtherIdle picks from index 1 upward and then clears it.
    /// </summary>
    private bool isStart;
    private bool isSkill;
    /// <summary>
    /// When set, skill mode ends after a single idle pick.
    /// </summary>
    private bool isSkillOnce;
    private Transform MainCityEff;
    void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
        // Requires a first child that holds the body Animator.
        bodyAnimator = gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
        idles.Add("Base Layer.idle_02");
        idles.Add("Base Layer.idle_01");

        // Looked up by name and may be absent. It is hidden here, shown only by PlaySkill, and
        // hidden again by HideAllEffect.
        MainCityEff = this.transform.Find("role_zhujiemianjuese_effect01");
        if (MainCityEff) {
            MainCityEff.gameObject.SetActive(false);
        }
    }
    void Update()
    {
        // Reacts once the tracked idle state has played past its end on the body animator.
        if (!idle.Equals(string.Empty) && IsPlayFinished(idle))
        {
            ChangeOtherIdle();
        }
    }
    #region 动画事件接收
    /// <summary>
    /// Animation event at the end of the in clip. Random.Range with int bounds excludes the upper
    /// bound, so with two idles it always picks index 1.
    /// </summary>
    void inEnd()
    {
        idle = idles[UnityEngine.Random.Range(1, idles.Count)];
        if (SingletonWindow<MainWindow>.Instance != null) {
            SingletonWindow<MainWindow>.Instance.player.LoadNum++;
        }
    }

    /// <summary>
    /// Animation event at the end of the out clip: activates the next player, moves it to local x
    /// 999, starts its in clip and then deactivates this one.
    /// </summary>
    void outEnd()
    {
        if (nextCityPlayer != null)
        {
            nextCityPlayer.gameObject.SetActive(true);
            nextCityPlayer.transform.localPosition = new Vector3(999, 0, 0);
            nextCityPlayer.PlayIn();
        }
        gameObject.SetActive(false);
    }

    void ChangeToModel3()
    {
        ChangeLayer("Model3");
    }

    void ChangeToModel2()
    {
        ChangeLayer("Model2");
    }
    #endregion

    #region 动画表现
    /// <summary>
    /// Passing true includes inactive children, so hidden effects also move to the layer.
    /// </summary>
    void ChangeLayer(string layerName)
    {
        int layer = LayerMask.NameToLayer(layerName);
        foreach (Transform g in this.GetComponentsInChildren<Transform>(true))
        {
            g.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// Both animators restart from time 0. Clearing idle stops idle switching until inEnd chooses
    /// one.
    /// </summary>
    public void PlayIn()
    {
        this.animator.Play(In, 0, 0f);
        this.bodyAnimator.Play(Run, 0, 0f);
        HideAllEffect();
        idle = string.Empty;
        
    }

    /// <summary>
    /// Clearing idle stops idle switching while the out clip plays.
    /// </summary>
    public void PlayOut()
    {
        this.animator.Play(Out, 0, 0f);
        this.bodyAnimator.Play(Run, 0, 0f);
        HideAllEffect();
        idle = string.Empty;
        

    }

    /// <summary>
    /// Index 1 plays stay1 on layer Model3, 2 plays stay2, and any other value plays stay3; every
    /// case other than 1 uses Model2. Skill mode ends, so ChangeOtherIdle starts idles[0] unless
    /// isStart is still set.
    /// </summary>
    public void PlayStay(int index)
    {
        this.animator.Play(index == 1 ? Stay1 : (index == 2 ? Stay2 : Stay3), 0, 0f);
        this.bodyAnimator.Play(Idle, 0, 0f);
        HideAllEffect();

        if (index == 1)
        {
            ChangeToModel3();
        }
        else
        {
            ChangeToModel2();
        }

        isSkill = false;
        ChangeOtherIdle();
    }

    public void PlayMove(int posStart, int posEnd)
    {
        // Any pair not matched, including equal positions, falls through to 3to2. For example,
        // (2,3) gives 2to3 and (1,1) gives 3to2.
        string stateName = (posStart == 1 && posEnd == 2) ? _1To2 : ((posStart == 1 && posEnd == 3) ? _1To3 : ((posStart == 2 && posEnd == 1) ? _2To1 : ((posStart == 2 && posEnd == 3) ? _2To3 : ((posStart == 3 && posEnd == 1) ? _3To1 : _3To2))));
        this.animator.speed = 1;
        this.animator.Play(stateName, 0, 0f);
        this.bodyAnimator.speed = 1;
        this.bodyAnimator.Play(CityPlayer.Idle, 0, 0f);
        
        HideAllEffect();
        idle = string.Empty;
    }

    /// <summary>
    /// Because isStart is set, the first pick comes from index 1 upward, and later cycles follow
    /// the SkillRandom rule. needEff is applied after ChangeOtherIdle, whose effect calls leave
    /// MainCityEff alone.
    /// </summary>
    public void PlaySkill(bool needEff = false, bool playOnce = false)
    {
        isStart = true;
        isSkill = true;
        isSkillOnce = playOnce;
        ChangeOtherIdle();
        if (MainCityEff != null) {
            MainCityEff.gameObject.SetActive(needEff);
        }
    }
    #endregion

    #region 动画检测
    bool IsPlaying(string stateName)
    {
        return this.bodyAnimator.GetCurrentAnimatorStateInfo(0).IsName(stateName);
    }

    /// <summary>
    /// True only while the named state is current and its normalizedTime is above 1, meaning it has
    /// played through once. It stays false if the animator has already left that state.
    /// </summary>
    bool IsPlayFinished(string stateName)
    {
        var current = this.bodyAnimator.GetCurrentAnimatorStateInfo(0);
        return current.IsName(stateName) && (current.normalizedTime > 1);
    }
    #endregion

    #region 随机待机动作
    /// <summary>
    /// Sets both speeds back to 1 before choosing. With isStart set, it picks from index 1 up; in
    /// skill mode it picks by SkillRandom; otherwise it uses idles[0].
    /// </summary>
    void ChangeOtherIdle()
    {
        this.animator.speed = 1;
        this.bodyAnimator.speed = 1;
        if (isStart)
        {
            idle = this.idles[UnityEngine.Random.Range(1, this.idles.Count)];
            isStart = false;
        }
        else if (isSkill)
        {
            // In skill mode, a cycle that ended on any other idle always returns to idles[0].
            if (!idle.Equals(idles[0]))
                idle = idles[0];
            else
            {
                int rand = UnityEngine.Random.Range(0, 100);
                if (rand < 100 - SkillRandom)
                {
                    idle = idles[0];
                }
                else
                {
                    idle = idles[UnityEngine.Random.Range(1, idles.Count)];
                }
            }

            // With playOnce set, the next cycle leaves skill mode and falls back to idles[0].
            if (isSkillOnce)
            {
                isSkill = false;
            }
        }
        else
        {
            idle = idles[0];
        }

        if (idle.Equals(idles[0]))
        {
            PlayIdle01Effect();
        }
        else
        {
            PlayIdle02Effect();
        }

        // Switches with zero fade at time 0, so IsPlayFinished tracks the new state from its
        // start.
        this.bodyAnimator.CrossFade(idle, 0, 0, 0);
    }

    /// <summary>
    /// Jumps the body animator straight to wujingIdle without changing idle, so Update keeps
    /// tracking the previous value.
    /// </summary>
    void ChangeOtherWujingIdle()
    {
        this.bodyAnimator.CrossFade(wujingIdle, 0, 0, 0);
    }

    /// <summary>
    /// Resets the local pose and plays born as the tracked idle. When born finishes, Update calls
    /// ChangeOtherIdle, and isStart makes that first pick come from index 1 upward.
    /// </summary>
    public void PlayerBorn()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        isStart = true;
        idle = Born;
        HideAllEffect();
        this.bodyAnimator.CrossFade(idle, 0, 0, 0);
    }


    #endregion



    #region 播放所有的待机特效
    /// <summary>
    /// Turns off both idle effect sets, stops idle02_animation, resets the body scale to one and
    /// hides MainCityEff.
    /// </summary>
    void HideAllEffect()
    {

        for (int i = 0; i < idle01_effects.Count; ++i)
        {
            idle01_effects[i].SetActive(false);
        }

        for (int i = 0; i < idle02_effects.Count; ++i)
        {
            if (idle02_effects[i] != null)
            {
                idle02_effects[i].SetActive(false);
            }
        }

        if (idle02_animation != null)
        {
            idle02_animation.Stop();
        }

        this.bodyAnimator.transform.localScale = Vector3.one;
        if (MainCityEff) {
            MainCityEff.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// HideAllEffect does not touch this list, so callers manage these effects on their own.
    /// </summary>
    public void ActiveOtherEffect(bool active)
    {
        for (int i = 0; i < other_effects.Count; i++)
        {
            other_effects[i].SetActive(active);
        }
    }

    /// <summary>
    /// 播放具体的待机特效
    /// </summary>
    private void PlayIdle01Effect()
    {

        // Activates every idle01 effect, then stops and replays its particles and animators, so it
        // restarts even if it was already showing.
        for (int i = 0; i < idle01_effects.Count; ++i)
        {
            idle01_effects[i].SetActive(true);
            ParticleSystem[] pss = idle01_effects[i].GetComponentsInChildren<ParticleSystem>();
            for (int j = 0; j < pss.Length; ++j)
            {
                pss[j].Stop();
                pss[j].Play();
            }

            Animator[] animators = idle01_effects[i].GetComponentsInChildren<Animator>();
            for (int j = 0; j < animators.Length; j++)
            {
                // Replays the child animator's current state from normalized time 0.
                animators[j].Play(animators[j].GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0f);
            }
        }

        for (int i = 0; i < idle02_effects.Count; ++i)
        {
            if (idle02_effects[i] != null)
            {
                idle02_effects[i].SetActive(false);
            }
        }

        if (idle02_animation != null)
        {
            idle02_animation.Stop();
        }

        this.bodyAnimator.transform.localScale = Vector3.one;
    }

    public void ShowShadow(bool show)
    {
        if (shadow != null)
        {
            shadow.SetActive(show);
        }
    }

    /// <summary>
    /// Mirrors PlayIdle01Effect: hides the idle01 effects, replays the idle02 effects and restarts
    /// idle02_animation from the beginning.
    /// </summary>
    private void PlayIdle02Effect()
    {
        for (int i = 0; i < idle01_effects.Count; ++i)
        {
            idle01_effects[i].SetActive(false);
        }

        for (int i = 0; i < idle02_effects.Count; ++i)
        {
            if (idle02_effects[i] != null)
            {
                idle02_effects[i].SetActive(true);
                ParticleSystem[] pss = idle02_effects[i].GetComponentsInChildren<ParticleSystem>();
                for (int j = 0; j < pss.Length; ++j)
                {
                    pss[j].Stop();
                    pss[j].Play();
                }

                Animator[] animators = idle02_effects[i].GetComponentsInChildren<Animator>();
                for (int j = 0; j < animators.Length; j++)
                {
                    animators[j].Play(animators[j].GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0f);
                }
            }
        }

        if (idle02_animation != null)
        {
            idle02_animation.Stop();
            idle02_animation.Play();
        }

        this.bodyAnimator.transform.localScale = Vector3.one;
    }

    #endregion

    #region 皮肤替换
    /// <summary>
    /// Shows only the mesh at index; an index outside the list hides every mesh.
    /// </summary>
    public void PlayWhichSkinMesh(int index)
    {
        for (int i = 0; i < skin_meshs.Count; ++i)
        {
            if (i == index)
                skin_meshs[i].SetActive(true);
            else
                skin_meshs[i].SetActive(false);
        }
    }
    #endregion
}
