/// <summary>
/// Callback with no arguments: the end of a page animation, a message button, a finished effect.
/// </summary>
public delegate void PageCallBack();

/// <summary>
/// Callback with one argument (a loaded or captured Texture2D, or a text).
/// </summary>
public delegate void PageCallBackobj(object obj);
