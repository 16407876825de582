/// <summary>
/// A callback with no arguments, as the Scheduler takes it.
/// </summary>
public delegate void FunctionPointer();
