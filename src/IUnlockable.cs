/*
 * Something with a lock status that can be set directly, locked or unlocked.
 */
using UnityEngine;

public interface IUnlockable
{
    UnlockableStatus Status {get;}

    void SetStatus(UnlockableStatus status);

    void Lock();

    void Unlock();
}
