/*
 * Offer outcome states, plus a serializable record of one purchase's transaction id and time.
 */
using System;
using UnityEngine;

public enum OFFER_STATE
{
    OFFER_SHOWN,
    OFFER_CLOSED_TAKEN,
    OFFER_CLOSED_IGNORED
}

[Serializable]
public struct IAPHistory{
    public string transactionId;
    public double purchaseTime;
}
