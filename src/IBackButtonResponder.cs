/// <summary>
/// Implemented by objects that react when the back button is pressed.
/// </summary>
public interface IBackButtonResponder
{
    void OnBackButtonPressed();
}
