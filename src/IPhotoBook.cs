/*
 * Chain data for a photo entry: id, texts, icon and skin name.
 */
using UnityEngine;
using Fentaza.ChainEngine.Core;

public interface IPhotoBook : IChainData
{
    string Id { get; }
    string Name { get; }
    string Description { get; }
    Sprite Icon { get; }
    string SkinName { get; }
}
