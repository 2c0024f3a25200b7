using System;
using System.Collections.Generic;
using System.Linq;
using Fentaza.Analytics;
using Fentaza.Auth;
using UniRx;
using UnityEngine;
using Xunit;

public class AnalyticsTests : SceneTest
{
    static TTAnalytics Analytics()
    {
        var analyticsPrefab = Inactive("UAnalytics");
        analyticsPrefab.AddComponent<UAnalytics>();
        var analyticsObject = Inactive("TTAnalytics");
        analyticsObject.AddComponent<TTAnalytics>().analyticsPrefabs = new[] { analyticsPrefab };
        analyticsObject.SetActive(true);
        return TTAnalytics.Instance;
    }

    [Fact]
    public void CustomEventReachesTheServiceOnceOnTheNextFrameWithThePlayersId()
    {
        Analytics().SendCustomEvent("level_up", new Dictionary<string, object> { { "level", 2 } });
        Assert.Equal(0, Count("Analytics: Custom event"));

        EngineHost.Play(0.1f);
        Assert.Equal(1, Count("Analytics: Custom event level_up {level: 2, playfabId: " + Environment.UserName + "}"));
        Assert.Equal(1, Count("Analytics: Custom event"));
    }

    [Fact]
    public void IAPEventIsSentOnlyWhenValidatedAndValidationWithoutTrackerPasses()
    {
        var analytics = Analytics();
        analytics.SendIAPEvent("fake", "gem01", 6m, "CNY", "t1", null, false);
        EngineHost.Play(0.1f);
        Assert.Equal(0, Count("Analytics: Transaction"));
        analytics.SendIAPEvent("fake", "gem01", 6m, "CNY", "t2");
        EngineHost.Play(0.1f);
        Assert.Equal(1, Count("Analytics: Transaction gem01 6 CNY t2"));

        bool? valid = null;
        string message = null;
        analytics.ValidateIAP("gem01", "t2", 6m, "¥6", "CNY", "receipt", null, (v, m) =>
        {
            valid = v;
            message = m;
        });
        Assert.True(valid);
        Assert.Equal("", message);
    }
}

public class AuthTests : SceneTest
{
    [Fact]
    public void LoginStreamSignsInAndLogoutClears()
    {
        var auth = new GameObject("TTAuth").AddComponent<TTAuth>();
        Assert.Null(auth.PrimaryUserId);
        Assert.False(auth.IsPrimaryLoggedIn);

        var results = new List<AuthResult>();
        auth.LoginStream().Subscribe(results.Add);
        Assert.True(results.Single().IsSuccess);
        Assert.Equal(Environment.UserName, auth.PrimaryUserId);
        Assert.True(auth.IsPrimaryLoggedIn);

        auth.LoginStream().Subscribe(results.Add);
        Assert.True(results[1].IsSuccess);
        Assert.Equal(1, Count("UAuthService: Logging in.."));

        auth.GetComponent<AuthBase>().Logout();
        Assert.Null(auth.PrimaryUserId);
        Assert.False(auth.IsPrimaryLoggedIn);
    }

    [Fact]
    public void RefusedSignInEmitsAFailure()
    {
        Social.localUser.refusal = "Sign-in cancelled";
        AuthResult result = null;
        TTAuth.Instance.LoginStream().Subscribe(r => result = r);
        Assert.False(result.IsSuccess);
        Assert.Equal("Sign-in cancelled", result.Error.Message);
        Assert.Null(TTAuth.Instance.PrimaryUserId);
    }
}
