/// <summary>
/// Tweener calls Do with the frame's time step each frame until it returns true.
/// </summary>
public abstract class Tween
{
    protected float tweenTime;
    protected float currentProgress;
    protected bool haveEnded;
    protected System.Action onFinish;

    public abstract bool Do(float timeStep);
}
