/*
 * Currency a reward pays in: money, gem or candy.
 */
using UnityEngine;

public enum TypeReward
{
    money,
    gem,
    candy
}
