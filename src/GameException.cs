/*
 * An Exception subclass that only passes its message to the base.
 */
using System;

public class GameException : Exception
{
    public GameException(string message)
        : base(message)
    {
    }
}
