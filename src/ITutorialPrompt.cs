/*
 * A tutorial prompt with an object, a target and a label that can be positioned, styled as a
 * dialog, and shown, hidden or triggered, each raising its own event.
 */
using System;
using UnityEngine;

public interface ITutorialPrompt {
    event Action<ITutorialPrompt> onShow;
    event Action<ITutorialPrompt> onHide;
    event Action<ITutorialPrompt> onTriggered;

    PromptTarget PromptObject { get; set; }
    PromptTarget PromptTarget { get; set; }
    string PromptLabel { get; set; }

    void SetPosition(Vector3 pos, bool useLocal = false);
    void SetDialog(HazelMood mood, Vector2 size, Vector3 off, Vector3 arr_off, UseArrow arrow);

    void Show();
    void Hide();
    void Trigger();
}
