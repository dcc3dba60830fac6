// Stand-in for the achievements service (Google Play Games / Game Center): it keeps the ids of the
// achievements unlocked in this process. EVENT.EventUnlockAchivement reaches it too.
using System.Collections.Generic;

public class GameServices : Singleton<GameServices>
{
    public static readonly List<string> unlocked = new List<string>();

    void OnEnable() => EVENT.OnUnlockAchivement += UnlockAchievedment;

    void OnDisable() => EVENT.OnUnlockAchivement -= UnlockAchievedment;

    public void UnlockAchievedment(string id)
    {
        if (!unlocked.Contains(id)) unlocked.Add(id);
    }
}
