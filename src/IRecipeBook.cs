/*
 * Chain data for a recipe entry: id, chapter id, texts, small and big icons, and ingredient
 * sprites.
 */
using UnityEngine;
using Fentaza.ChainEngine.Core;

public interface IRecipeBook : IChainData
{
    string Name { get; }
    string Id { get; }
    string ChapterID { get; }
    Sprite IconSmall { get; }
    Sprite IconBig { get; }
    string Description { get; }
    Sprite[] Ingredients { get; }
}
