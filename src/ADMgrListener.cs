using System;

/// <summary>
/// Keeps the show attempt ADMgr registers. When a network reports a loaded ad through
/// ADMgr.OnADLoadOk, the attempt is made again with isShow true, until ADMgr clears it after a
/// successful show.
/// </summary>
public class ADMgrListener : SingletonComponent<ADMgrListener>
{
    private Action<bool> tryShow;

    protected override void Awake()
    {
        base.Awake();
        if (Instance == this)
        {
            SingletonComponent<ADMgr>.Instance.OnADLoadOk += (type, msg) =>
            {
                if (tryShow != null)
                {
                    tryShow(true);
                }
            };
        }
    }

    public void Register(Action<bool> showAttempt)
    {
        tryShow = showAttempt;
    }

    public void Clear()
    {
        tryShow = null;
    }
}
