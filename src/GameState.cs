/*
 * Base for game states: entering registers each window name a subclass adds in AddWindowList with
 * the WindowManager, and exiting unregisters and destroys those same windows.
 */
using System.Collections.Generic;

public abstract class GameState
{
    public abstract string Name();

    public abstract bool IsState(string stateName);

    public abstract void Update();

    public virtual void OnEnter()
    {

        AddWindowList();
        for (int i = 0; i < window_list_.Count; ++i)
        {
            WindowManager.Instance.Register(window_list_[i]);
        }
    }

    public virtual void OnExit()
    {
        for (int i = 0; i < window_list_.Count; ++i)
        {
            WindowManager.Instance.UnregisterAndDestroy(window_list_[i]);
        }
    }

    protected abstract void AddWindowList();

	/// <summary>
	/// Filled by AddWindowList during OnEnter and read again by OnExit.
	/// </summary>
	protected List<string> window_list_ = new List<string>();
}
