/*
 * Holds the save keys for player level, currencies, stage results, upgrades, unlocks,
 * achievements, recipe and photo collections and tutorials, plus the starting values for a new
 * save, and declares a callback type taking an Exception for game data initialization.
 */
using System;
using UnityEngine;
using Analytics;

public delegate void SweetGameDataInitCallback(Exception ex);

public static class SweetSaveConst
{
    public const string KEY_PLAYER_LEVEL = "key_player_level";
    public const string KEY_CASH = "key_cash";
    public const string KEY_GEM = "key_gem";
    public const string KEY_CANDY = "key_candy";

    public const string KEY_HALLOWEEN_PROGRESS = "key_halloween_progress";
    public const string KEY_STAGE_SCORE = "key_stage_score";
    public const string KEY_STAGE_STAR = "key_stage_star";

    public const string KEY_UPGRADABLE_LEVEL = "key_upgradable_level";

    public const string KEY_UNLOCKABLE_STATUS = "key_unlockable_status";

    public const string KEY_ACHIEVEMENT_PROGRESS = "key_achievement_progress";
    public const string KEY_ACHIEVEMENT_STATUS = "key_achievement_status";

    public const string KEY_RECIPE_UNLOCK = "key_recipe_unlock_status";
    public const string KEY_RECIPE_VIEWED = "key_recipe_viewed_status";

    public const string KEY_PHOTO_UNLOCK = "key_photo_unlock_status";
    public const string KEY_PHOTO_VIEWED = "key_photo_viewed_status";

    public const string KEY_TUTORIAL_STATUS = "key_tutorial_status";

    /// <summary>
    /// Unlike every other key here, this one has no key_ prefix.
    /// </summary>
    public const string KEY_0_7_1_CONVERSION = "pre_0.7.1_conversion";

    /// <summary>
    /// The starting level is a string id, not a number, unlike the zero values below.
    /// </summary>
    public const string INIT_LEVEL = "level_0";
    public const int INIT_EXP = 0;
    public const int INIT_MONEY = 0;
    public const int INIT_GEM = 0;
    public const int INIT_CANDY = 0;
}
