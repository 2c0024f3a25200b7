/*
 * An entry in a collection, with texts, small and big icons, and unlocked and viewed flags paired
 * with the Unlock and View methods.
 */
using UnityEngine;

public interface ICollectionBook
{
    // property
    string Id { get; }
    string GroupName { get; }
    string Name { get; }
    string Description { get; }
    Sprite Icon { get; }
    Sprite BigIcon { get; }
    string IconString { get; }
    string BigIconString { get; }
    bool IsUnlocked { get; }
    bool HasViewed { get; }

    // method
    void Unlock();
    void View();
}
