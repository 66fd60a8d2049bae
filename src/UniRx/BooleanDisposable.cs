using System;

namespace UniRx
{
  public sealed class BooleanDisposable : IDisposable, ICancelable
  {
    public BooleanDisposable()
    {
    }

    /// <summary>
    /// Lets internal code create an instance that is already disposed.
    /// </summary>
    internal BooleanDisposable(bool isDisposed)
    {
      this.IsDisposed = isDisposed;
    }

    /// <summary>
    /// Gets a value that indicates whether the object is disposed.
    /// </summary>
    public bool IsDisposed { get; private set; }

    /// <summary>
    /// Dispose only flips the flag, so calling it again has no effect.
    /// </summary>
    public void Dispose()
    {
      if (this.IsDisposed == false)
      {
        this.IsDisposed = true;
      }
    }
  }
}
