/// <summary>
/// A saveable tutorial, started with a controller and ended explicitly, raising an event at each
/// point.
/// </summary>
public delegate void OnTutorialStarted();
public delegate void OnTutorialEnded();

public interface ITutorial {
    event OnTutorialStarted onStart;
    event OnTutorialEnded onEnd;
    string SaveKey { get; }
    bool IsStarted { get; }
    bool IsDone { get; }
    bool AutoStart { get; }

    void StartTutorial(ITutorialController controller);
    void EndTutorial();
}
