public static class GizmoManager
{
    /// <summary>
    /// Static, so the value lasts across scene rebuilds until something sets it again.
    /// </summary>
    public static bool Show = true;
}
