/// <summary>
/// Components reset by a retry implement this; PathRecorder clears its recorded path.
/// </summary>
public interface IRestart
{
    void Restart();
}
