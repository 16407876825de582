/// <summary>
/// The mode of the next or current run: infinite unless the dungeon map sets the task mode.
/// </summary>
public class KupaoModeMgr
{
    private KupaoModeInfinite m_mode = new KupaoModeInfinite();

    public bool infiniteMode { get { return m_mode.type == IKupaoMode.Types.Infinite; } }

    public bool taskMode { get { return m_mode.type == IKupaoMode.Types.Task; } }

    public IKupaoMode KupaoMode { get { return m_mode; } }

    public T To<T>() where T : IKupaoMode
    {
        return m_mode as T;
    }

    /// <summary>
    /// A fresh mode of that type; the task mode runs the dungeon MapWindow.curDungeonId.
    /// </summary>
    public void SetMode(IKupaoMode.Types type)
    {
        m_mode = type == IKupaoMode.Types.Task ? new KupaoModeTask() : new KupaoModeInfinite();
    }
}
