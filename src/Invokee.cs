namespace com.almetor.core
{
    /// <summary>
    /// A call that DelayInvoke makes later.
    /// </summary>
    public delegate void Invokee();
}
