using System;

namespace BasicUtils.Interfaces
{
    /// <summary>
    /// A control that asks its host to close it.
    /// </summary>
    public interface ISignalClosing
    {
        event EventHandler ClosingSignal;
    }
}
