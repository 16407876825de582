/// <summary>
/// A game module: the same single instance as Singleton&lt;T&gt;, reset by Singleton.ClearAll().
/// </summary>
public class Module<T> : Singleton<T> where T : class, new()
{
}
