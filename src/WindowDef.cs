public static class WindowDef
{
    /// <summary>
    /// A window's layer is the depth added to its panels; layers are 10 apart so that the panels
    /// of one window (depths 0..9 in its view) stay between the layers.
    /// </summary>
    public enum LayerType
    {
        Menu1 = 10,
        Panel1 = 20,
        Panel2 = 30,
        Panel3 = 40,
        Panel4 = 50,
        Message1 = 60,
    }
}
