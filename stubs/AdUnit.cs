// Stand-in for the ad network: an ad unit loads at once and prints when shown; a rewarded one pays out
// at once through its callback. A shown ad must be loaded again.
using System;

public class AdUnit
{
    string id;
    Action onRewarded;
    bool loaded;

    public AdUnit(string id, Action onRewarded = null)
    {
        this.id = id;
        this.onRewarded = onRewarded;
    }

    public void Load() => loaded = true;

    public bool IsLoaded() => loaded;

    public void Show()
    {
        loaded = false;
        Console.WriteLine("Ad shown: " + id);
        onRewarded?.Invoke();
    }
}
