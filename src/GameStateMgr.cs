/*
 * Keeps one current game state and caches every state it creates by type name through reflection,
 * so switching back to a state reuses its instance. ChangeState exits the old state before
 * entering the new one, Update forwards to the current state, and Dispose exits it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
public class GameStateMgr : Singleton<GameStateMgr>
{
    private GameState  current_state_;

    private Dictionary<string, GameState>   states_ = new Dictionary<string,GameState>();

    public void Update()
    {
        if(current_state_ != null)
			current_state_.Update();
    }

    public void Dispose()
    {
        if(current_state_ != null)
        {
            current_state_.OnExit();
            current_state_ = null;
        }
    }

    public string CurrentStateName
    {
        get
        {
			return current_state_ == null ? string.Empty : current_state_.Name();
        }
    }

    public void ChangeState(string name)
    {
        // Created before the old state exits, so an unknown name throws here and leaves the
        // current state untouched.
        GameState s = CreateState(name);
        if(current_state_ != null)
        {
            current_state_.OnExit();
        }

        try
        {
            s.OnEnter();
        }
        catch (GameException ex)
        {
            Logger.Error("Change State Error - state: {0}, message: {1}\nStackTrack: {2}\n", name, ex.Message, ex.StackTrace);
        }

        // Set even when OnEnter threw a GameException, which is only logged.
        current_state_ = s;
    }

    private GameState CreateState(string name)
    {
        if(states_.ContainsKey(name))
            return states_[name];

        // Null when no type of that name is found or the type is not a GameState.
        GameState ret =  System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(name, true) as GameState;
        if(ret == null)
        {
            throw new GameException("Unknown State Type: " + name);
        }

        Logger.Debug("Create State: {0}", name);

        states_.Add(name, ret);
        return ret;
    }
}
