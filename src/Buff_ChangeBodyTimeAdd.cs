using UnityEngine;

/// <summary>
/// The run has no change of body to lengthen: only its effect, sound and camera state play.
/// </summary>
public class Buff_ChangeBodyTimeAdd : Buff
{
    public Buff_ChangeBodyTimeAdd(int buffId)
        : base(buffId)
    {
    }
}
