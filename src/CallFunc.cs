using System;

/// <summary>
/// A callback kept for later: a plain delegate, or a method with the argument(s) to call it with.
/// </summary>
public class CallFunc
{
    public delegate void CallBack2();

    CallBack2 callback;
    Action<object> callback1;
    Action<object, object> callbackAB;
    object arg1;
    object arg2;

    public CallFunc(CallBack2 callback)
    {
        this.callback = callback;
    }

    public CallFunc(Action<object> callback, object arg)
    {
        this.callback1 = callback;
        this.arg1 = arg;
    }

    public CallFunc(Action<object, object> callback, object arg1, object arg2)
    {
        this.callbackAB = callback;
        this.arg1 = arg1;
        this.arg2 = arg2;
    }

    public void execute()
    {
        if (callback != null)
            callback();
        else if (callback1 != null)
            callback1(arg1);
        else if (callbackAB != null)
            callbackAB(arg1, arg2);
    }
}
