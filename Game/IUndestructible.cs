/// <summary>
/// Marker for objects meant to outlive scene loads (Log carries it); nothing tests for it.
/// </summary>
public interface IUndestructible
{
}
