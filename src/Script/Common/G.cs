/// <summary>
/// Shared references that the components fill in at runtime. Each stays null until its owner has
/// run.
/// </summary>
public static class G
{
    public static ScreenCapture screenCapture;
    public static UI ui;
    public static bool canShowUISelect = true;
    public static LevelManager levelManager;
    public static Record record;
    public static ShowPiece showPiece;
    public static Level level;
    public static Paint paint;
}
