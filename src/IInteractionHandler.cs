/*
 * Receives a pointer interaction kind together with its Unity event data.
 */
using UnityEngine.EventSystems;

public interface IInteractionHandler
{
    void Handle(InteractionType interactionType, PointerEventData data);
}
