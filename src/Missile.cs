/*
 * Drives one pooled missile through a start, attack and end animation while it stays pinned to a
 * followed transform, then reports the hit lane once and returns itself to the pool. Ready stores
 * the target, lane and callback and plays "start"; the next Update calls Attack, which plays
 * "attack". When that clip finishes, the end phase spawns an impact effect, invokes the callback,
 * plays "end" and recycles the object once that clip completes. Update does nothing while no
 * follow target is set.
 */
using UnityEngine;

/// <summary>
/// 导弹
/// </summary>
public class Missile : MonoBehaviour
{
    /// <summary>
    /// 导弹状态
    /// </summary>
    private enum EMissileState
    {
        eMS_None,
        eMS_Ready,
        eMS_Attack,
        eMS_End,
    }

    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private Animator _animator1;
    [SerializeField]
    private Animator _animator2;

    /// <summary>
    /// Refreshed by IsPlayingAnim and PlayAnim; the normalizedTime checks in Update read it right
    /// after one of those calls, so they see the current state of the first animator only.
    /// </summary>
    private AnimatorStateInfo _animStateInfo;

    private Transform _cachedTr;
    [SerializeField]
    private Transform _modelTr;
    private Transform _followTarget;
    private Vector3 _tmp;

    /// <summary>
    /// 速度
    /// </summary>
    public float speed = 20;

    /// <summary>
    /// 计时器
    /// </summary>
    private float _timer;
    /// <summary>
    /// 导弹的攻击赛道
    /// </summary>
    private int _track;
    /// <summary>
    /// 导弹状态
    /// </summary>
    private EMissileState _state;
    /// <summary>
    /// 导弹命中目标
    /// </summary>
    private System.Action<int> _onHitTarget;

    private void Awake()
    {
        _cachedTr = transform;
        _state = EMissileState.eMS_None;
        _timer = 0;
    }

    private void Update()
    {
        // A missile that has not been given a target by Ready stays idle, even in the Ready or
        // Attack state.
        if (_followTarget == null)
            return;

        _cachedTr.position = _followTarget.position;

        switch (_state)
        {
            case EMissileState.eMS_Ready:
                Attack();
                break;
            case EMissileState.eMS_Attack:
                // The && order matters: IsPlayingAnim refreshes _animStateInfo before
                // normalizedTime is read. A value of 1.0 means one full play of the clip.
                if (IsPlayingAnim("attack") && _animStateInfo.normalizedTime >= 1.0f)
                {
                    _state = EMissileState.eMS_End;
                }

                // This is applied after the position was copied from the target, so the offset on
                // each frame is speed times that frame's delta time, e.g. 20 × 0.016 = 0.32 units
                // toward -z.
                _tmp = _cachedTr.position;
                _tmp.z -= Time.deltaTime * speed;
                _cachedTr.position = _tmp;
                break;
            case EMissileState.eMS_End:
                // Nulling the callback afterwards makes the effect and the hit report happen once,
                // even though this branch runs on every frame while the end clip plays.
                if (_onHitTarget != null)
                {
                    Singleton<AssetMgr>.Instance.LoadEffect("role_daodankeng_effect01", prefab =>
                    {
                        var effect = ObjectPool.Spawn(prefab, LayerDefine.Instance.Effects);
                        var pos = _modelTr.position;
                        pos.y = 0;
                        // The effect lands on the ground at the lane's x and keeps the model's z:
                        // lane 2 with a track width of 3 gives x = 6.
                        pos.x = _track * Singleton<SceneHelper>.Instance.trackWidth;
                        effect.transform.position = pos;
                        Utils.SafeGetComponent<AutoRecycle>(effect).RecycleDelay(2);
                    }, true);
                    _onHitTarget(_track);
                    _onHitTarget = null;
                }

                if (!IsPlayingAnim("end"))
                {
                    PlayAnim("end");
                }
                else
                {
                    if (_animStateInfo.normalizedTime >= 1.0f)
                    {
                        _state = EMissileState.eMS_None;
                        // State goes to None before recycling, so a pooled instance does nothing
                        // until Ready is called again.
                        ObjectPool.Recycle(gameObject);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 开始发射
    /// </summary>
    public void Ready(Transform followTarget, int track, System.Action<int> onHitTarget)
    {
        _followTarget = followTarget;
        _track = track;

        if (!IsPlayingAnim("start"))
        {
            PlayAnim("start");
        }

        _onHitTarget = onHitTarget;
        _state = EMissileState.eMS_Ready;
        AudioManager.PlayAudio(98);
    }

    /// <summary>
    /// 攻击
    /// </summary>
    public void Attack()
    {
        if (!IsPlayingAnim("attack"))
        {
            PlayAnim("attack");
        }

        _state = EMissileState.eMS_Attack;
        AudioManager.PlayAudio(97);
    }

    public bool IsPlayingAnim(string stateName)
    {
        _animStateInfo = _animator.GetCurrentAnimatorStateInfo(0);
        return _animStateInfo.IsName(stateName);
    }

    void PlayAnim(string stateName)
    {
        if (string.IsNullOrEmpty(stateName))
            return;
        // Update(0) applies the Play at once, so the state info read next already names the new
        // clip. The other two animators only mirror the clip and are never queried.
        _animator.Play(stateName, -1, 0);
        _animator.Update(0);
        _animStateInfo = _animator.GetCurrentAnimatorStateInfo(0);

        _animator1.Play(stateName, -1, 0);
        _animator2.Play(stateName, -1, 0);
    }
}
