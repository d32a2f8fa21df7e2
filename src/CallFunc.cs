using System;

/// <summary>
/// A callback kept for later: a plain delegate, or a method with the argument(s) to call it with.
/// </summary>
public class CallFunc
{
    public delegate void CallBack2();

    CallBack2 callback;

    public CallFunc(CallBack2 callback)
    {
        this.callback = callback;
    }

    public CallFunc(Action<object> callback, object arg)
    {
        this.callback = delegate { callback(arg); };
    }

    public CallFunc(Action<object, object> callback, object arg1, object arg2)
    {
        this.callback = delegate { callback(arg1, arg2); };
    }

    public void execute()
    {
        if (callback != null)
            callback();
    }
}
