/// <summary>
/// Runs tutorials by name and offers four prompt kinds, blocker, label, tap and drag, plus a shared
/// Param object.
/// </summary>
public interface ITutorialController {
    ITutorialPrompt BlockerOnly { get; }
    ITutorialPrompt LabelOnly { get; }
    ITutorialPrompt TapPrompt { get; }
    ITutorialPrompt DragPrompt { get; }
    object Param { get; set; }

    void StartAll();
    void StopAll();
    ITutorial GetTutorial(string tutorialName);
    void StartTutorial(string tutorialName);
    void EndTutorial(string tutorialName);
}
