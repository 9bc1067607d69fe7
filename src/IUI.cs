/// <summary>
/// Marks the controller that drives the game's screens.
/// </summary>
public interface IUI
{
}
