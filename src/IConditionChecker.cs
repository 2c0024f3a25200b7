/*
 * Tests a tutorial condition, given as an If, and returns whether it holds.
 */
using UnityEngine;

public interface IConditionChecker
{
    bool CheckCondition(If ifTutorial);
}
