/*
 * Social platform with a logged-in check and a login call that completes through a callback.
 */
using System;

public interface ISocialPlatform
{
    bool IsLoggedIn();
    void Login(Action callback);
}
